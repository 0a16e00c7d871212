using VelveTia.Dal;

namespace VelveTia.Business
{
    public static class AdminsBLL
    {
        /// <summary>
        /// Tests the database: throws (OdbcException) when it cannot be reached.
        /// </summary>
        public static void SystemTest()
        {
            DbHelper.ExecuteScalar("SELECT 1");
        }
    }
}
