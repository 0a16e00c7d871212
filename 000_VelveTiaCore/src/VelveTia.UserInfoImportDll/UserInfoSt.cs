namespace VelveTia.UserInfoImportDll
{
    /// <summary>
    /// One user read from an import source (directory, database table, file or the ESB).
    /// </summary>
    public struct UserInfoSt
    {
        public string userName;
        public string fullName;
        public string groupName;
        public string cardID;
        public string emailAddr;
    }
}
