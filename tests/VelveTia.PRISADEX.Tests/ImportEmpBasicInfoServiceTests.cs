/*
 * Feeds one batch of employee records to ImportEmpBasicInfoService.process and checks both the
 * database and the response. The batch covers insert, update, delete, missing or unknown operation
 * types, a missing login name, and login names equal to employee codes, all against users seeded
 * first. A log4net MemoryAppender captures the skip message. Item builds one input record, and
 * User reads back a user's full name, e-mail, card and group name.
 */
using System.Data;
using System.Linq;
using log4net.Appender;
using log4net.Config;
using VelveTia.Tests;
using Xunit;

namespace VelveTia.PRISADEX.Tests
{
    public class ImportEmpBasicInfoServiceTests
    {
        private static ESB_ESB_ESB_ImportEmpBasicInfoRouteSrvInputItem Item(int key, string type, string login, string code, string name, string unit, string card, string email)
        {
            return new ESB_ESB_ESB_ImportEmpBasicInfoRouteSrvInputItem
            {
                PRI_KEY = key, OPERATE_TYPE = type, C_LOGINNAME = login, C_CODE = code, C_NAME = name, C_UNITNAME = unit, CUCIMIDMumber = card, C_EMAIL = email
            };
        }

        private static DataRow User(string name)
        {
            // The LEFT JOIN keeps a user whose group is missing, with a null group name. When no
            // user matches, User returns null, which is how deletions are checked.
            DataTable t = TestInstall.Current.Query("SELECT u.UserFullName, u.UserEmail, u.CardID, g.GroupName FROM Users u LEFT JOIN `Groups` g ON g.GroupID = u.GroupID WHERE u.UserName = ?", name);
            return t.Rows.Count == 0 ? null : t.Rows[0];
        }

        [Fact]
        public void ProcessAppliesEachRecordAndListsTheOutcome()
        {
            TestInstall install = TestInstall.Current;
            // bob holds card C200, which record 2 gives to dave, so bob's card must end up
            // cleared; carol exists only to be deleted.
            install.Sql("INSERT INTO Users(UserName, UserFullName, CardID, GroupID, ConfigID) VALUES ('bob', 'Bob', 'C200', 1, 1), ('dave', 'Dave', 'D1', 1, 1), ('carol', 'Carol', 'C300', 1, 1)");
            // E010 has 50 total pages, to show that an update keeps stored totals; E011 is deleted
            // through its code-equal login.
            install.Sql("INSERT INTO Users(UserName, UserFullName, TotalPages, GroupID, ConfigID) VALUES ('E010', 'Eve', 50, 1, 1), ('E011', 'Fay', 0, 1, 1)");
            var service = new ImportEmpBasicInfoService();
            var log = new MemoryAppender();
            // Routes log4net output into the memory appender that is read at the end.
            BasicConfigurator.Configure(log);

            var response = service.process(new ESB_ESB_ESB_ImportEmpBasicInfoRouteSrvRequest
            {
                ESB_ESB_ESB_ImportEmpBasicInfoRouteSrvInputCollection = new[]
                {
                    Item(0, null, "frank", "E000", "Frank", "Sales", null, null),
                    Item(1, "I", "alice", "E001", "Alice Liddell", "Sales", "A 100", "alice@example.org"),
                    Item(2, "u", "dave", "E002", "Dave Jones", "Support", "C200", null),
                    Item(3, "D", "carol", "E003", "Carol", null, null, null),
                    Item(4, "I", null, "E004", "Nobody", "Sales", "N1", null),
                    Item(5, "X", "erin", "E005", "Erin", "Sales", null, null),
                    Item(6, "D", "ghost", "E006", null, null, null, null),
                    Item(7, "U", "E010", "E010", "Eve Adams", "Sales", null, null),
                    Item(8, "D", "E011", "E011", null, null, null, null),
                }
            });

            // insert: login, full name, group (added), card without spaces, e-mail
            DataRow alice = User("alice");
            Assert.Equal(new object[] { "Alice Liddell", "alice@example.org", "A100", "Sales" }, alice.ItemArray);
            // update: the card moves from bob to dave
            Assert.Equal(new object[] { "Dave Jones", "C200", "Support" }, new[] { User("dave")["UserFullName"], User("dave")["CardID"], User("dave")["GroupName"] });
            Assert.Equal("", User("bob")["CardID"]);
            // delete, skip (no login name, logged), no or unknown operation, unknown user
            Assert.Null(User("carol"));
            Assert.Null(User("erin"));
            Assert.Null(User("frank"));
            // login name equal to the employee code: the update keeps the stored totals, the delete finds its user
            Assert.Equal(50m, install.Query("SELECT TotalPages FROM Users WHERE UserName = 'E010'").Rows[0][0]);
            Assert.Null(User("E011"));
            Assert.Equal(0, install.Query("SELECT * FROM Users WHERE UserFullName = 'Nobody'").Rows.Count);
            Assert.Contains(log.GetEvents(), e => e.RenderedMessage.Contains("C_LOGINNAME is empty for user E004"));

            // Responses list records 1, 2, 3, 4, 7 and 8, including the skipped record 4. Errors
            // list the null operation (E000), operation X (E005) and the delete of unknown user
            // ghost (E006). With these errors present the flag is expected to be FALSE.
            Assert.Equal(new[] { "1", "2", "3", "4", "7", "8" }, response.ResponseCollection.Select(r => r.PRI_KEY));
            Assert.Equal(new[] { "E000", "E005", "E006" }, response.ErrorCollection.Select(e => e.C_CODE));
            Assert.Equal("FALSE", response.SERVICE_FLAG);
        }
    }
}
