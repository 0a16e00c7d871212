namespace VelveTia.BO
{
    /// <summary>
    /// A user's account as the MFP plug-ins show it.
    /// </summary>
    public class AccountInfo
    {
        public int UserID { get; set; }
        public string UserName { get; set; }
        public string FullName { get; set; }
        public string CardID { get; set; }
        public decimal Balance { get; set; }
        public bool IsUnLimited { get; set; }
        public string RoleBase { get; set; }
    }
}
