/*
 * A two-field message: a message type and the user it concerns.
 */
namespace VelveTia.BO
{
    public class GetCardIdDetail
    {
        public string MsgType { get; set; }
        public string UserName { get; set; }
    }
}
