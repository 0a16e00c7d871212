/*
 * Seeds users whose quota was last reset at different times under each quota period, runs
 * Schedule.SetQuota once, and checks which users were reset to their config's quota value of 100.
 */
using System;
using System.Data;
using System.Linq;
using VelveTia.Tests;
using Xunit;

namespace VelveTia.Schedule.Tests
{
    /// <summary>
    /// The rules the jobs rest on, several cases each.
    /// </summary>
    public class ScheduleRuleTests
    {
        private static TestInstall Db
        {
            get { return TestInstall.Current; }
        }

        [Fact]
        public void QuotaPeriodRollsOverByDayWeekMonthQuarterYear()
        {
            // Emptying Users makes the final query see only the rows added here.
            Db.Sql("DELETE FROM Users");
            Db.Sql("DELETE FROM ConfigQuota WHERE ConfigID BETWEEN 41 AND 45");
            string[] types = { "D", "W", "M", "Q", "Y" };
            // Each rolled date is one period back from today: a day, eight days, a month, three
            // months and a year, paired with D, W, M, Q and Y.
            DateTime[] rolled = { DateTime.Today.AddDays(-1), DateTime.Today.AddDays(-8), DateTime.Today.AddMonths(-1), DateTime.Today.AddMonths(-3), DateTime.Today.AddYears(-1) };
            for (int i = 0; i < types.Length; i++)
            {
                Db.Sql("INSERT INTO ConfigQuota(ConfigID,QuotaType,QuotaValue) VALUES (?,?,100)", 41 + i, types[i]);
                Db.Sql("INSERT INTO Users(UserName,ConfigID,CurrentQuota,QuotaLastUpdate) VALUES (?,?,0,?)", types[i] + "-now", 41 + i, DateTime.Today);
                Db.Sql("INSERT INTO Users(UserName,ConfigID,CurrentQuota,QuotaLastUpdate) VALUES (?,?,0,?)", types[i] + "-rolled", 41 + i, rolled[i]);
            }
            // Without a quota of its own a user takes its group's; with neither it is left alone.
            Db.Sql("INSERT INTO `Groups`(GroupName,ConfigID) VALUES ('daily',41)");
            // MAX(GroupID) picks the daily group just added, which uses config 41; the user has no
            // config of its own.
            Db.Sql("INSERT INTO Users(UserName,ConfigID,GroupID,CurrentQuota,QuotaLastUpdate) SELECT 'group-rolled',0,MAX(GroupID),0,? FROM `Groups`", rolled[0]);
            Db.Sql("INSERT INTO Users(UserName,ConfigID,GroupID,CurrentQuota,QuotaLastUpdate) VALUES ('no-quota',99,0,0,?)", rolled[4]);

            new Schedule().SetQuota(null);

            // Ordering by UserID gives insertion order, so the expected list also shows that every
            // "-now" user and no-quota kept a quota of 0.
            var reset = Db.Query("SELECT UserName FROM Users WHERE CurrentQuota = 100 ORDER BY UserID").Rows.Cast<DataRow>().Select(r => (string)r[0]);
            Assert.Equal(new[] { "D-rolled", "W-rolled", "M-rolled", "Q-rolled", "Y-rolled", "group-rolled" }, reset);
        }
    }
}
