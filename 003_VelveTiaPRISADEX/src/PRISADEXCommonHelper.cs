using VelveTia.Business;
using VelveTia.Common;
using VelveTia.Entity;
using VelveTia.UserInfoImportDll;
using System;
using System.Data;
using System.Web;

namespace VelveTia.PRISADEX
{
    public class PRISADEXCommonHelper
    {

        /// <summary>
        /// Returns true when the record is skipped for lacking a login name, or after the save for
        /// I, M or U. It returns DeleteUser's result for D and false for any other type. A null
        /// OPERATE_TYPE throws at the ToUpper call before anything is logged.
        /// </summary>
        public static bool ImportUser(ESB_ESB_ESB_ImportEmpBasicInfoRouteSrvInputItem importUserInfo)
        {
            {
                // Upper-casing lets lower-case values such as "i" or "d" match the switch cases.
                var operType = importUserInfo.OPERATE_TYPE.ToUpper();
                UserInfoSt importUser = new UserInfoSt();

                if (!string.IsNullOrEmpty(importUserInfo.C_LOGINNAME))
                {
                    importUser.userName = importUserInfo.C_LOGINNAME;
                    // This deletes by C_CODE, but the D case deletes by login name. A user whose
                    // C_CODE equals the login name is left in place for the processing below.
                    if (!string.Equals(importUserInfo.C_CODE, importUserInfo.C_LOGINNAME, StringComparison.OrdinalIgnoreCase))
                    {
                        DeleteUser(importUserInfo.C_CODE);
                    }
                }
                else
                {
                    PRISADEXLogHelper.WriteWarnLog(string.Format("C_LOGINNAME is empty for user {0}, user is not imported and ignore.", importUserInfo.C_CODE));
                    // A missing login name counts as handled: true is returned, and nothing is
                    // saved or deleted.
                    return true;
                }

                if (!string.IsNullOrEmpty(importUserInfo.C_NAME))
                {
                    importUser.fullName = importUserInfo.C_NAME;
                }
                else
                {
                    // Only a log line; processing continues with fullName left unset.
                    PRISADEXLogHelper.WriteInfoLog(string.Format("C_NAME is empty for user {0}, user is not imported", importUserInfo.C_CODE));
                }

                if (!string.IsNullOrEmpty(importUserInfo.C_UNITNAME))
                {
                    importUser.groupName = importUserInfo.C_UNITNAME;
                }
                else
                {
                    PRISADEXLogHelper.WriteInfoLog(string.Format("C_UNITNAME is empty for user {0}", importUserInfo.C_CODE));
                }

                if (!string.IsNullOrEmpty(importUserInfo.CUCIMIDMumber))
                {
                    // Spaces are removed, so " 12 34 " becomes "1234" before the card check and
                    // the save.
                    importUser.cardID = importUserInfo.CUCIMIDMumber.Replace(" ", "");
                    // The card is not checked for D, so a delete never clears another user's card.
                    if (operType == "I" || operType == "M" || operType == "U")
                    {
                        CheckCardID(importUser.cardID, importUser.userName);
                    }
                }
                else
                {
                    PRISADEXLogHelper.WriteInfoLog(string.Format("CUCIMIDMumber is empty for user {0}", importUserInfo.C_CODE));
                }

                if (!string.IsNullOrEmpty(importUserInfo.C_EMAIL))
                {
                    importUser.emailAddr = importUserInfo.C_EMAIL;
                }
                else
                {
                    PRISADEXLogHelper.WriteInfoLog(string.Format("C_EMAIL is empty for user {0}", importUserInfo.C_CODE));
                }

                switch (operType)
                {
                    case "I":
                        // The lookup only picks the log message; both branches go on to the same
                        // save.
                        if (UsersBLL.GetUserByName(importUser.userName) != null)
                        {
                            PRISADEXLogHelper.WriteWarnLog(string.Format("Import error, user {0} is already existed, Update it.", importUserInfo.C_CODE));
                        }
                        else
                        {
                            PRISADEXLogHelper.WriteInfoLog(string.Format("Insert user {0}", importUser.userName));
                        }
                        InsertUser(importUser);
                        return true;
                    case "M":
                    case "U":
                        if (UsersBLL.GetUserByName(importUser.userName) == null)
                        {
                            PRISADEXLogHelper.WriteWarnLog(string.Format("Update error, user {0} is not existed, Insert it.", importUserInfo.C_CODE));
                        }
                        else
                        {
                            PRISADEXLogHelper.WriteInfoLog(string.Format("Modify user {0}", importUser.userName));
                        }
                        // The same save call runs whether or not the user exists, so InsertUser
                        // serves as both insert and update.
                        InsertUser(importUser);
                        return true;
                    case "D":
                        PRISADEXLogHelper.WriteInfoLog(string.Format("Delete user {0}", importUser.userName));
                        // Deletes by login name, so the result is false when no user has that
                        // name.
                        return DeleteUser(importUser.userName);
                    default:
                        PRISADEXLogHelper.WriteWarnLog(string.Format("ESB OPERATE_TYPE value {0} is invalid", importUserInfo.OPERATE_TYPE));
                        break;
                }
                return false;
            }
        }

        /// <summary>
        /// Looks the user up by name and deletes by its UserID. Returns true only when a user was
        /// found and deleted, and false when none exists or the store throws; the exception is
        /// logged, not rethrown.
        /// </summary>
        private static bool DeleteUser(string username)
        {
            {
                try
                {
                    var user = UsersBLL.GetUserByName(username);
                    if (user != null)
                    {
                        UsersBLL.DeleteUserByID(user.UserID);
                        PRISADEXLogHelper.WriteInfoLog(string.Format("Delete user {0}", username));
                        return true;
                    }
                    return false;
                }
                catch (Exception ex)
                {
                    PRISADEXLogHelper.WriteErrorLog(string.Format("Delete user {0} error", username), ex);
                    return false;
                }
            }
        }

        private static void InsertUser(UserInfoSt userInfo)
        {
            {
                try
                {
                    // The second store is written only when the feature is enabled and an OpenLdap
                    // address is configured.
                    bool IsSolvimex = (Utility.EnableSolvimex() && !string.IsNullOrEmpty(OptionBLL.GetOpenLdapAddress()));
                    int userID = -1;
                    // The ID returned here is not used further.
                    userID = UsersBLL.SaveUser_Solvimex(userInfo.groupName, userInfo.userName, userInfo.fullName, userInfo.emailAddr, userInfo.cardID, null, null, false, true, false, "", "");

                    if (IsSolvimex)
                    {
                        DataTable solvimexTable = new DataTable("DataSolvimex"); DataColumn column = null;
                        column = solvimexTable.Columns.Add("UserName", System.Type.GetType("System.String"));
                        column = solvimexTable.Columns.Add("CardID", System.Type.GetType("System.String"));
                        column = solvimexTable.Columns.Add("RoleBase", System.Type.GetType("System.String"));

                        DataRow drsolvimex = solvimexTable.NewRow();
                        drsolvimex["UserName"] = userInfo.userName;
                        // The role base is read from the user just saved, so this lookup must stay
                        // after SaveUser_Solvimex.
                        drsolvimex["RoleBase"] = ConfigsBLL.GetUserRoleBase(UsersBLL.GetUserByName(userInfo.userName));
                        drsolvimex["CardID"] = userInfo.cardID;
                        solvimexTable.Rows.Add(drsolvimex);
                        UsersBLL.SolvimexSaveUser(solvimexTable);

                    }
                }
                catch (Exception ex)
                {
                    // Errors stop here, so ImportUser still returns true for I, M and U after a
                    // failed save.
                    PRISADEXLogHelper.WriteErrorLog(string.Format("Insert user {0} error", userInfo.userName), ex);
                }
            }
        }


        /// <summary>
        /// Leaves the card with username by blanking it on any other user who holds it; the name
        /// comparison is case-sensitive. Exceptions from the lookup or the update are not caught
        /// and propagate out of ImportUser.
        /// </summary>
        private static void CheckCardID(string cardID, string username)
        {
            {
                var user = UsersBLL.GetUserByCardId(cardID);

                if (user != null && user.UserName != username)
                {
                    user.CardID = string.Empty;
                    UsersBLL.UpdateUser(user);
                    PRISADEXLogHelper.WriteInfoLog(string.Format("Update user{0}, set card ID {1} to empty.", user.UserName, cardID));
                }
            }
        }
    }
}
