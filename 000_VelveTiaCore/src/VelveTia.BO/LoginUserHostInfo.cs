/*
 * A login message with a user's credentials and the client host's IP and name.
 */
namespace VelveTia.BO
{
    public class LoginUserHostInfo
    {
        public string MsgType { get; set; }
        public string UserName { get; set; }
        public string Password { get; set; }
        public string HostIP { get; set; }
        public string HostName { get; set; }
    }
}
