/*
 * Tests the database manager's upkeep on a temporary install made by DBInstall. The three tests
 * cover the hourly dated backup with its seven-day prune, restoring a broken system database from
 * its newest backup that opens, and compaction shrinking the file. The tests reach the manager's
 * private static system-control object by reflection, move its compact time back and call its
 * timer handler directly, so they depend on those private member names. Backups are named
 * <name>_yyyyMMdd.mdb under system/Backup/, and Dated builds that same pattern for the assertions.
 */
using System;
using System.IO;
using System.Reflection;
using System.Threading;
using CommonLib;
using CommonLib.Units;
using DllDBMan;
using Xunit;

namespace BackEnd.Tests
{
    /// <summary>The hourly backup and prune, repair from a backup, compaction.</summary>
    [Collection("Settings")]
    public class DBUpkeepTests
    {
        private static object SystemControl()
        {
            // GetField returns null if the private field is renamed, and calling GetValue on that
            // null then throws.
            return typeof(DBManager).GetField("m_sysCtrl", BindingFlags.NonPublic | BindingFlags.Static).GetValue(null);
        }

        /// <summary>The manager's timer tick once an hour has passed since the last check.</summary>
        private static void HourPassed()
        {
            object sysCtrl = SystemControl();
            // Moving m_CompactTime two hours back makes the next OnTimer call see more than an
            // hour since the last check, so the hourly work runs now.
            sysCtrl.GetType().GetField("m_CompactTime", BindingFlags.NonPublic | BindingFlags.Instance).SetValue(sysCtrl, DateTime.Now.AddHours(-2));
            // OnTimer is called with null as its single argument.
            sysCtrl.GetType().GetMethod("OnTimer", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(sysCtrl, new object[] { null });
        }

        private static string Dated(string strBackup, string strName, int nDaysAgo)
        {
            // For example, Dated(strBackup, "MS_STORAGE", 8) gives strBackup + "MS_STORAGE_" + the
            // date eight days before today as yyyyMMdd + ".mdb".
            return strBackup + strName + "_" + DateTime.Now.AddDays(-nDaysAgo).ToString("yyyyMMdd") + ".mdb";
        }

        [Fact]
        public void HourlyCheckBacksUpOnceADayAndPrunesAfterSevenDays()
        {
            using (DBInstall db = new DBInstall())
            {
                // Both system databases are started so that the tick backs up both of them.
                Assert.Equal(0, DBManager.GetInstance().StartServiceEx(db.m_strPath + "system/MS_MASTER.mdb"));
                Assert.Equal(0, DBManager.GetInstance().StartServiceEx(db.m_strPath + "system/MS_STORAGE.mdb"));
                string strBackup = db.m_strPath + "system/Backup/";
                Directory.CreateDirectory(strBackup);
                // The 8-day-old file is past the seven-day limit and should be pruned; the
                // 6-day-old one should stay.
                File.WriteAllText(Dated(strBackup, "MS_STORAGE", 8), "old");
                File.WriteAllText(Dated(strBackup, "MS_STORAGE", 6), "recent");

                HourPassed();
                // The manager's own timer may have taken the tick: wait for it, bounded.
                Assert.True(RecordLinkTests.Hub.Wait(() => File.Exists(Dated(strBackup, "MS_MASTER", 0)) && File.Exists(Dated(strBackup, "MS_STORAGE", 0)) && !File.Exists(Dated(strBackup, "MS_STORAGE", 8))));
                Assert.True(File.Exists(Dated(strBackup, "MS_STORAGE", 6)));

                // Replaces today's backup with plain text. If the second tick made a new backup,
                // this text would be overwritten, so finding it unchanged shows one backup per
                // day.
                File.WriteAllText(Dated(strBackup, "MS_STORAGE", 0), "today's");
                HourPassed();
                Thread.Sleep(100);
                Assert.Equal("today's", File.ReadAllText(Dated(strBackup, "MS_STORAGE", 0)));
            }
        }

        [Fact]
        public void RepairRestoresTheNewestBackupThatOpens()
        {
            using (DBInstall db = new DBInstall())
            {
                // Reads the adapter's database type to learn which system database the repair
                // works on.
                object adapter = SystemControl().GetType().GetField("m_ADOMan", BindingFlags.NonPublic | BindingFlags.Static).GetValue(null);
                DB_TYPE type = (DB_TYPE)adapter.GetType().GetField("m_dbType", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(adapter);
                string strName = type == DB_TYPE.DB_TYPE_MASTER ? "MS_MASTER" : "MS_STORAGE";
                string strBackup = db.m_strPath + "system/Backup/";
                Directory.CreateDirectory(strBackup);
                // The backups from 3 and 2 days ago each get a row naming their day, so the
                // restored content shows which backup was used.
                foreach (int nDays in new[] { 3, 2 })
                {
                    File.Copy(db.m_strDB, Dated(strBackup, strName, nDays));
                    DBInstall.Sql(Dated(strBackup, strName, nDays), "INSERT INTO Unit (UID, Name) VALUES (1, @p0)", "day" + nDays);
                }
                File.WriteAllText(Dated(strBackup, strName, 1), "not a database");
                // A valid backup dated the same day but under the other database's name, which the
                // repair should not match.
                File.Copy(db.m_strDB, Dated(strBackup, strName == "MS_MASTER" ? "MS_STORAGE" : "MS_MASTER", 1));
                // Corrupts the live file so that the repair has something to restore.
                File.WriteAllText(db.m_strPath + "system/" + strName + ".mdb", "broken");

                Assert.Equal(0, DBInstall.Req(QUERY_MODE.QM_REPAIR_BACKUP_DB));
                Assert.False(File.Exists(Dated(strBackup, strName, 1)));
                // "day2" shows that the 2-day-old backup, the newest one that opens, was restored.
                Assert.Equal("day2", DBInstall.Sql(db.m_strPath + "system/" + strName + ".mdb", "SELECT Name FROM Unit"));
                // Later writes go to the restored file, not to the backup last tried.
                Assert.Equal(0, DBInstall.Req(QUERY_MODE.QM_CREATE_ALARM_IN, new AlarmIn { m_nType = UNIT_TYPE.ALARM_IN, m_strName = "after" }));
                Assert.Equal(1L, DBInstall.Sql(db.m_strPath + "system/" + strName + ".mdb", "SELECT COUNT(*) FROM Unit WHERE Name = 'after'"));
            }
        }

        [Fact]
        public void CompactRunsTheCompactor()
        {
            // The compactor runs in the DLL's folder and compacts the system databases below it.
            using (DBInstall db = new DBInstall(AppContext.BaseDirectory))
            {
                // Inserts 2000 random 1000-byte blobs, about 2 MB, then deletes them, leaving free
                // space in the file that compaction can give back.
                DBInstall.Sql(db.m_strDB, "CREATE TABLE Filler (x); WITH RECURSIVE n(i) AS (SELECT 1 UNION ALL SELECT i + 1 FROM n WHERE i < 2000) INSERT INTO Filler SELECT randomblob(1000) FROM n; DELETE FROM Filler;");
                long nBefore = new FileInfo(db.m_strDB).Length;
                Assert.Equal(0, DBManager.GetInstance().Compact());
                // Passes only if compaction reclaims more than half of the filled size.
                Assert.True(new FileInfo(db.m_strDB).Length < nBefore / 2);
            }
        }
    }
}
