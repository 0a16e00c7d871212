/*
 * Administrator checks against the database: a connectivity probe, a lookup by name and a password
 * comparison.
 */
using System.Linq;
using VelveTia.Entity;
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


        public static bool Validate(string adminName, string password)
        {
            AdminsEntity admin = GetAdminsByName(adminName);
            // Null passwords count as empty, so a stored null matches null or empty input; unknown
            // names fail.
            return admin != null && (admin.AdminPWD ?? "") == (password ?? "");
        }

        public static AdminsEntity GetAdminsByName(string adminName)
        {
            // Takes the first matching row, or null when there is none.
            return new CommonDal().GetEntities<AdminsEntity>("AdminName=?", adminName).FirstOrDefault();
        }
    }
}
