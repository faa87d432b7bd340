/*
 * Runs DBManager.Request against a real SQLite file made for each test. DBInstall points the
 * process-wide MSInfoManager.Path and the singleton DBManager at a fresh temporary folder. Its
 * helpers send a QUERY_MODE with a query object and return the result code or the result list. Raw
 * SQL through Microsoft.Data.Sqlite adds rows that no request mode writes and counts rows in link
 * tables. Each test creates data through create modes and reads it back through select modes. It
 * then applies updates and deletes to the same file and checks what remains.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using CommonLib;
using CommonLib.Control;
using CommonLib.Units;
using DllDBMan;
using Microsoft.Data.Sqlite;
using MSLib.MSInfo;
using Xunit;

namespace BackEnd.Tests
{
    /// <summary>
    /// A temp install folder (ini with the DB versions) and the DB manager on a fresh database made
    /// from the shipped schema. The first one in the process starts the manager as the storage
    /// program does; DBManager is a process-wide singleton, so each points it at its own file.
    /// </summary>
    internal sealed class DBInstall : IDisposable
    {
        /// <summary>
        /// The install folder, ending in a slash because MSInfoManager.Path and m_strDB are built
        /// from it by plain concatenation.
        /// </summary>
        public readonly string m_strPath;
        /// <summary>
        /// The path of this instance's database file, under the folder's system subfolder, with a
        /// new GUID as its name.
        /// </summary>
        public readonly string m_strDB;

        public DBInstall(string strRoot = null)
        {
            // A new GUID for each instance keeps two installs from sharing a folder.
            m_strPath = Path.Combine(strRoot ?? Path.GetTempPath(), "dbman-" + Guid.NewGuid().ToString("N")) + "/";
            Directory.CreateDirectory(m_strPath);
            MSInfoManager.Path = m_strPath;
            // These values go to the ini under the Path just assigned, so they must come after
            // that assignment.
            MSInfoManager.IniWriteValue(MSInfoManager.CommonSession, "DBVersion", "MS_MASTER");
            MSInfoManager.IniWriteValue(MSInfoManager.CommonSession, "SSDBVersion", "MS_STORAGE");
            MSInfoManager.IniWriteValue(MSInfoManager.CommonSession, "RECDBVersion", "MS_RECORD");
            // An empty DBName means StartService has not run yet in this process. It runs once,
            // and each later install only switches the file through StartServiceEx.
            if (DBManager.GetInstance().DBName == "")
            {
                DBManager.GetInstance().DBName = "MS_SS_DB";
                DBManager.GetInstance().StartService();
            }
            m_strDB = m_strPath + "system/" + Guid.NewGuid().ToString("N") + ".mdb";
            // A zero result means the manager now serves m_strDB. It keeps serving it until the
            // next install switches the file, so tests that use DBInstall must not overlap.
            Assert.Equal(0, DBManager.GetInstance().StartServiceEx(m_strDB));
        }

        /// <summary>A request as the managers send it; returns the manager's result code.</summary>
        public static int Req(QUERY_MODE mode, BaseObj qry, out RequestDBObj req)
        {
            req = new RequestDBObj();
            req.m_nQryMode = mode;
            req.m_qryObj = qry;
            // Request fills the same RequestDBObj with its results. Create modes also set the new
            // UID on the query object, which the tests read back as m_nUID.
            return DBManager.GetInstance().Request(req);
        }

        /// <summary>
        /// Returns only the result code and drops the request object.
        /// </summary>
        public static int Req(QUERY_MODE mode, BaseObj qry = null)
        {
            RequestDBObj req;
            return Req(mode, qry, out req);
        }

        public static List<T> Select<T>(QUERY_MODE mode, BaseObj qry = null)
        {
            RequestDBObj req;
            Assert.Equal(0, Req(mode, qry, out req));
            // Cast<T> throws if any result is not a T, so the mode must return the type asked for.
            return req.m_lstData.Cast<T>().ToList();
        }

        /// <summary>Runs SQL on a database file; the values bind to @p0, @p1, ... Returns each row's first column.</summary>
        public static List<object> Rows(string strFile, string strSQL, params object[] aValue)
        {
            List<object> lstRow = new List<object>();
            // With Pooling=False the file handle closes with the connection, so Dispose can delete
            // the folder afterwards.
            using (SqliteConnection conn = new SqliteConnection("Data Source=" + strFile + ";Pooling=False"))
            {
                conn.Open();
                SqliteCommand cmd = conn.CreateCommand();
                cmd.CommandText = strSQL;
                // Values bind by position: aValue[0] to @p0, aValue[1] to @p1, and so on.
                for (int i = 0; i < aValue.Length; i++)
                    cmd.Parameters.AddWithValue("@p" + i, aValue[i]);
                // The text may hold several statements, as the INSERT batches below do; such a
                // batch yields no rows, so its result is empty.
                using (SqliteDataReader reader = cmd.ExecuteReader())
                {
                    while (reader.Read())
                        lstRow.Add(reader.GetValue(0));
                }
            }
            return lstRow;
        }

        /// <summary>The first column of the first row, null when there is none.</summary>
        public static object Sql(string strFile, string strSQL, params object[] aValue)
        {
            // SQLite returns COUNT(*) as a long, which is why the tests compare it with 0L and 1L.
            return Rows(strFile, strSQL, aValue).FirstOrDefault();
        }

        public object Sql(string strSQL, params object[] aValue)
        {
            // Runs against this instance's database file.
            return Sql(m_strDB, strSQL, aValue);
        }

        public void Dispose()
        {
            // Deletes the folder together with the database and the ini. MSInfoManager.Path and
            // the manager still point there until the next install changes them.
            Directory.Delete(m_strPath, true);
        }
    }

    /// <summary>The configuration database through DBManager.Request.</summary>
    [Collection("Settings")]
    public class DBManagerTests
    {
        private static byte[] Oid(byte b)
        {
            // Returns ten consecutive bytes starting at b, so Oid(1) is 1 to 10 and Oid(2) is 2 to
            // 11.
            return Enumerable.Range(b, 10).Select(n => (byte)n).ToArray();
        }

        private static StorageServer NewStorage(string strName)
        {
            // Every nested part is filled (two NICs, one peer, one allowed IP, a record file
            // size), so a later select can check that each one is stored and read back.
            StorageServer s = new StorageServer { m_nType = UNIT_TYPE.STORAGE_SERVER, m_strName = strName, m_strUserID = "admin" };
            s.m_NetworkInfo.m_lstNicInfo.Add(new NicInfo { m_strIPAddress = "127.0.0.1" });
            s.m_NetworkInfo.m_lstNicInfo.Add(new NicInfo());
            s.m_lstPeerAddress.Add("127.0.0.1");
            s.m_SystemCfg.m_lstAllowedIP.Add("127.0.0.2");
            s.m_RecordInfo.m_nFileSize = 256;
            return s;
        }

        [Fact]
        public void CreateThenSelectEachKindAndUpdate()
        {
            using (DBInstall db = new DBInstall())
            {
                MasterServer m = new MasterServer { m_nType = UNIT_TYPE.MASTER_SERVER, m_strName = "master", m_byteOID = Oid(1) };
                m.m_NetworkInfo.m_lstNicInfo.Add(new NicInfo { m_strIPAddress = "127.0.0.1" });
                m.m_NetworkInfo.m_nMasterControlPort = 4505;
                m.m_lstPeerAddress.Add("127.0.0.1");
                // On a fresh database this first unit gets UID 1, which the select below checks.
                Assert.Equal(0, DBInstall.Req(QUERY_MODE.QM_CREATE_MASTER_SERVER, m));
                MasterServer m2 = DBInstall.Select<MasterServer>(QUERY_MODE.QM_SELECT_MASTER_SERVER_LIST).Single();
                Assert.Equal(1u, m2.m_nUID);
                Assert.Equal(new object[] { "master", 4505, "127.0.0.1", "127.0.0.1" }, new object[] { m2.m_strName, m2.m_NetworkInfo.m_nMasterControlPort, m2.m_NetworkInfo.m_lstNicInfo[0].m_strIPAddress, m2.m_lstPeerAddress[0] });
                Assert.Equal(Oid(1), m2.m_byteOID);

                // 0x100000000 is just past the 32-bit range, so UnitCap must be stored at full
                // 64-bit width to read back equal.
                Camera c = new Camera { m_nType = UNIT_TYPE.CAMERA, m_strName = "cam", m_byteOID = Oid(2), m_nUnitCap = (UNIT_CAP)0x100000000, m_nResolutionCap = 77, m_bActivated = 1 };
                c.m_Record.m_nScheduleUID = 5;
                c.m_Archive.m_ArchiveDisk = DRIVE_INDEX.D;
                Assert.Equal(0, DBInstall.Req(QUERY_MODE.QM_CREATE_CAMERA, c));
                AlarmIn ai = new AlarmIn { m_nType = UNIT_TYPE.ALARM_IN, m_strName = "in", m_nPreset = 3 };
                AlarmOut ao = new AlarmOut { m_nType = UNIT_TYPE.ALARM_OUT, m_strName = "out", m_nActivationIndex = 4 };
                // The range end has a time part, and its 06:30 must survive storage.
                Holiday h = new Holiday { m_nType = UNIT_TYPE.HOLIDAY, m_tDate = new DateTime(2024, 12, 25), m_tRangeEnd = new DateTime(2030, 1, 1, 6, 30, 0), m_strRule = "r" };
                Assert.Equal(0, DBInstall.Req(QUERY_MODE.QM_CREATE_ALARM_IN, ai));
                Assert.Equal(0, DBInstall.Req(QUERY_MODE.QM_CREATE_ALARM_OUT, ao));
                Assert.Equal(0, DBInstall.Req(QUERY_MODE.QM_CREATE_HOLIDAY_RECORD, h));
                Camera c2 = DBInstall.Select<Camera>(QUERY_MODE.QM_SELECT_CAMERA_LIST).Single();
                // UIDs follow creation order across unit kinds: the master got 1 and the camera 2.
                Assert.Equal(new object[] { 2u, "cam", (UNIT_CAP)0x100000000, 77u, 5u, DRIVE_INDEX.D }, new object[] { c2.m_nUID, c2.m_strName, c2.m_nUnitCap, c2.m_nResolutionCap, c2.m_Record.m_nScheduleUID, c2.m_Archive.m_ArchiveDisk });
                Assert.Equal(3, DBInstall.Select<AlarmIn>(QUERY_MODE.QM_SELECT_ALARM_IN_LIST).Single().m_nPreset);
                Assert.Equal(4, DBInstall.Select<AlarmOut>(QUERY_MODE.QM_SELECT_ALARM_OUT_LIST).Single().m_nActivationIndex);
                Holiday h2 = DBInstall.Select<Holiday>(QUERY_MODE.QM_SELECT_HOLIDAY_LIST).Single();
                Assert.Equal(new object[] { new DateTime(2024, 12, 25), new DateTime(2030, 1, 1, 6, 30, 0), "r" }, new object[] { h2.m_tDate, h2.m_tRangeEnd, h2.m_strRule });

                // No create mode exists for these kinds: rows as another writer leaves them.
                db.Sql("INSERT INTO Unit (UID, Type, Name) VALUES (40, 19, 'root'); INSERT INTO Unit (UID, Type, Name) VALUES (41, 24, 'dev');" +
                       "INSERT INTO Device (UID, OID, UnitCap, VendorName, IpAddress) VALUES (41, '0A0B0C0D0E0F10111213', '5', 'vendor', '127.0.0.1');" +
                       "INSERT INTO Unit (UID, Type, Name) VALUES (42, 5, 'vid'); INSERT INTO Video (UID, UnitCap, ResolutionCap, SensorResolutionWidth) VALUES (42, '0', 9, 1920);");
                Assert.Equal("root", DBInstall.Select<Unit>(QUERY_MODE.QM_SELECT_SYSTEMROOT).Single().m_strName);
                Device d = DBInstall.Select<Device>(QUERY_MODE.QM_SELECT_DEVICE_LIST).Single();
                // The text '5' comes back as UNIT_CAP 5, and the OID text is not part of this
                // check.
                Assert.Equal(new object[] { 41u, "vendor", "127.0.0.1", (UNIT_CAP)5 }, new object[] { d.m_nUID, d.m_strVendorName, d.m_strIPAddress, d.m_nUnitCap });
                Video v = DBInstall.Select<Video>(QUERY_MODE.QM_SELECT_VIDEO_LIST).Single();
                // SensorResolutionWidth from the Video row ends up in the first codec entry's
                // sensor resolution, so the select creates at least that entry.
                Assert.Equal(1920, v.m_VideoGetInfo.m_lstCodecInfo[0].m_SensorResolution.m_nWidth);

                // Updates write the unit row and the kind's row.
                v.m_strName = "vid2";
                v.m_nQualityCap = 6;
                // The update writes the new name to the Unit row and the quality to the Video row;
                // the width still reads back as 1920.
                Assert.Equal(0, DBInstall.Req(QUERY_MODE.QM_UPDATE_VIDEO, v));
                Video v2 = DBInstall.Select<Video>(QUERY_MODE.QM_SELECT_VIDEO_LIST).Single();
                Assert.Equal(new object[] { "vid2", 6, 1920 }, new object[] { v2.m_strName, v2.m_nQualityCap, v2.m_VideoGetInfo.m_lstCodecInfo[0].m_SensorResolution.m_nWidth });
                ai.m_nPreset = 8;
                // The update is sent with the same object that was used for the create.
                Assert.Equal(0, DBInstall.Req(QUERY_MODE.QM_UPDATE_ALARM_IN_INFO, ai));
                Assert.Equal(8, DBInstall.Select<AlarmIn>(QUERY_MODE.QM_SELECT_ALARM_IN_LIST).Single().m_nPreset);
            }
        }

        [Fact]
        public void TimeTableRoundTrips()
        {
            // A record time table, one byte a half-hour slot, written to its stored text and read back.
            object sysCtrl = typeof(DBManager).GetField("m_sysCtrl", BindingFlags.NonPublic | BindingFlags.Static).GetValue(null);
            object adapter = sysCtrl.GetType().GetField("m_ADOMan", BindingFlags.NonPublic | BindingFlags.Static).GetValue(null);
            // 336 bytes are 7 days of 48 half-hour slots; n % 16 cycles through every value from 0
            // to 15.
            byte[] table = Enumerable.Range(0, 336).Select(n => (byte)(n % 16)).ToArray();
            object[] write = { "", table };
            // Invoke writes by-reference arguments back into the array, so afterwards write[0]
            // holds the stored text that the read call takes.
            adapter.GetType().GetMethod("ConvertbyteTTableTostrTTable", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(adapter, write);
            // The read call fills this zeroed 336-byte table from the text in write[0].
            object[] read = { new byte[336], write[0] };
            adapter.GetType().GetMethod("ConvertstrTTableTobyteTTable", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(adapter, read);
            Assert.Equal(table, read[0]);
        }

        [Fact]
        public void CompositeLoads()
        {
            using (DBInstall db = new DBInstall())
            {
                // Camera with its linked alarm inputs (written by the camera update).
                Camera c = new Camera { m_nType = UNIT_TYPE.CAMERA, m_strName = "cam" };
                Assert.Equal(0, DBInstall.Req(QUERY_MODE.QM_CREATE_CAMERA, c));
                // The create stores no links; only the update writes 7 and 9, which need not be
                // existing alarm inputs.
                c.m_lstLinkedAlarmInUID.AddRange(new uint[] { 7, 9 });
                Assert.Equal(0, DBInstall.Req(QUERY_MODE.QM_UPDATE_CAMERA_INFO, c));
                // Sorting makes the check independent of the order in which the links come back.
                Assert.Equal(new uint[] { 7, 9 }, DBInstall.Select<Camera>(QUERY_MODE.QM_SELECT_CAMERA_LIST).Single().m_lstLinkedAlarmInUID.OrderBy(n => n));

                // Schedule with its day lines, replaced by the update.
                ScheduleRecord s = new ScheduleRecord { m_nType = UNIT_TYPE.SCHEDULE, m_strGUID = "g", m_nRevisionNumber = 2 };
                // m_aScheduleLineList holds eight lists. Each line goes in the list indexed by its
                // day of week, here 1 and 7.
                s.m_aScheduleLineList[1].Add(new ScheduleLine { m_nDayOfWeek = 1, m_nStartHour = 8, m_nEndHour = 18, m_ScheduleType = SCHEDULE_TYPE.MOTION });
                s.m_aScheduleLineList[7].Add(new ScheduleLine { m_nDayOfWeek = 7, m_nEndMin = 30, m_bUseHoliday = 1 });
                Assert.Equal(0, DBInstall.Req(QUERY_MODE.QM_CREATE_SCHEDULE_RECORD_BUNDLE, s));
                ScheduleRecord s2 = DBInstall.Select<ScheduleRecord>(QUERY_MODE.QM_SELECT_SCHEDULE_LIST).Single();
                // The counts are taken per list, so each line must come back under the same index
                // it was stored in.
                Assert.Equal(new[] { 0, 1, 0, 0, 0, 0, 0, 1 }, s2.m_aScheduleLineList.Select(l => l.Count));
                Assert.Equal(SCHEDULE_TYPE.MOTION, s2.m_aScheduleLineList[1][0].m_ScheduleType);
                Assert.Equal(new object[] { 30, 1, "g", 2 }, new object[] { s2.m_aScheduleLineList[7][0].m_nEndMin, s2.m_aScheduleLineList[7][0].m_bUseHoliday, s2.m_strGUID, s2.m_nRevisionNumber });
                s2.m_aScheduleLineList[1].Clear();
                s2.m_aScheduleLineList[7].Clear();
                s2.m_aScheduleLineList[3].Add(new ScheduleLine { m_nDayOfWeek = 3, m_nStartHour = 1 });
                // The update replaces the lines: days 1 and 7, now cleared, lose theirs, and the
                // single line for day 3 is stored.
                Assert.Equal(0, DBInstall.Req(QUERY_MODE.QM_UPDATE_SCHEDULE_INFO, s2));
                Assert.Equal(new[] { 0, 0, 0, 1, 0, 0, 0, 0 }, DBInstall.Select<ScheduleRecord>(QUERY_MODE.QM_SELECT_SCHEDULE_LIST).Single().m_aScheduleLineList.Select(l => l.Count));

                // A user takes its group's cameras; the group update keeps only cameras that exist.
                User g = new User { m_nType = UNIT_TYPE.USER_GROUP, m_strName = "group" };
                // c.m_nUID was set by the camera create above.
                g.m_lstAuthCameraUID.Add(c.m_nUID);
                Assert.Equal(0, DBInstall.Req(QUERY_MODE.QM_CREATE_USERGROUP, g));
                User u = new User { m_nType = UNIT_TYPE.USER, m_strName = "user", m_nParentLID = g.m_nUID, m_strPassword = "pw" };
                // Users and groups share one create mode: m_nType tells them apart, and
                // m_nParentLID ties the user to the group.
                Assert.Equal(0, DBInstall.Req(QUERY_MODE.QM_CREATE_USERGROUP, u));
                List<User> users = DBInstall.Select<User>(QUERY_MODE.QM_SELECT_USER_GROUP_AND_USER_LIST);
                // The user was created with no cameras, so the camera it lists comes from its
                // group.
                Assert.Equal(new[] { c.m_nUID }, users.Single(x => x.m_nType == UNIT_TYPE.USER).m_lstAuthCameraUID);
                g.m_lstAuthCameraUID.Add(999);
                Assert.Equal(0, DBInstall.Req(QUERY_MODE.QM_UPDATE_USERGROUP_INFO, g));
                // 999 names no camera, so after the update UserGroupCamera still holds one row,
                // for the existing camera.
                Assert.Equal(1L, db.Sql("SELECT COUNT(*) FROM UserGroupCamera"));

                // Storage server with a local and a network disk; recovered local disks go to the ini.
                StorageServer st = NewStorage("storage");
                Assert.Equal(0, DBInstall.Req(QUERY_MODE.QM_CREATE_STORAGE_SERVER, st));
                // A local disk marked as recovered makes the update write its drive letter,
                // without the colon, to the ini's RecoveryDrive key.
                st.m_lstDiskInfo.Add(new DiskInfo { m_strName = "C:", m_nDriveType = DRIVE_TYPE.LOCAL_DISK, m_nDiskStatus = DISK_STATUS.DS_RECOVERED, m_nFormatStatus = FORMAT_STATUS.FORMATTED });
                st.m_lstDiskInfo.Add(new NetworkDiskInfo { m_strName = "N:", nas_path = "//127.0.0.1/share", m_nDiskStatus = DISK_STATUS.RECORD, retry_count = 3 });
                Assert.Equal(0, DBInstall.Req(QUERY_MODE.QM_UPDATE_STORAGE_INFO, st));
                Assert.Equal("C", MSInfoManager.IniReadValue(MSInfoManager.RecordSession, "RecoveryDrive"));
                st.m_lstDiskInfo[0].m_nDiskStatus = DISK_STATUS.ARCHIVE;
                Assert.Equal(0, DBInstall.Req(QUERY_MODE.QM_UPDATE_STORAGE_INFO, st));
                StorageServer st2 = DBInstall.Select<StorageServer>(QUERY_MODE.QM_SELECT_STORAGE_SERVER_LIST).Single();
                Assert.Equal(new object[] { "storage", "admin", 256, "127.0.0.1", "127.0.0.2" }, new object[] { st2.m_strName, st2.m_strUserID, st2.m_RecordInfo.m_nFileSize, st2.m_lstPeerAddress.Single(), st2.m_SystemCfg.m_lstAllowedIP.Single() });
                // Two updates with two disks still leave exactly two disks, so the update rewrites
                // the disk rows instead of adding to them.
                Assert.Equal(2, st2.m_lstDiskInfo.Count);
                Assert.Equal(new object[] { "C:", DISK_STATUS.ARCHIVE }, new object[] { st2.m_lstDiskInfo[0].m_strName, st2.m_lstDiskInfo[0].m_nDiskStatus });
                // The network disk comes back as a NetworkDiskInfo, after the local disk, with its
                // NAS path and retry count.
                NetworkDiskInfo nas = Assert.IsType<NetworkDiskInfo>(st2.m_lstDiskInfo[1]);
                Assert.Equal(new object[] { "N:", "//127.0.0.1/share", 3 }, new object[] { nas.m_strName, nas.nas_path, nas.retry_count });
                // This mode returns only the local disk, so the network disk is left out.
                Assert.Equal("C:", DBInstall.Select<DiskInfo>(QUERY_MODE.QM_SELECT_STORAGE_DISK_LIST_WITH_UID, st2).Single().m_strName);
                // The network-disk delete finds its row by storage UID and name, so the storage
                // UID must be set first.
                nas.m_nStorageUID = st.m_nUID;
                Assert.Equal(0, DBInstall.Req(QUERY_MODE.QM_DELETE_NETWORK_DISK_WITH_UID_NAME, nas));
                Assert.Single(DBInstall.Select<StorageServer>(QUERY_MODE.QM_SELECT_STORAGE_SERVER_LIST).Single().m_lstDiskInfo);
            }
        }

        [Fact]
        public void DeletesAndAdminReset()
        {
            using (DBInstall db = new DBInstall())
            {
                // The second unit of a fresh database gets UID 2, the default admin's; only the admin is reset.
                User other = new User { m_nType = UNIT_TYPE.USER, m_strName = "operator", m_strPassword = "kept" };
                // On a fresh database this unit gets UID 1, so the admin created next gets 2.
                Assert.Equal(0, DBInstall.Req(QUERY_MODE.QM_CREATE_USERGROUP, other));
                User admin = new User { m_nType = UNIT_TYPE.USER, m_strName = "admin", m_strPassword = "changed" };
                Assert.Equal(0, DBInstall.Req(QUERY_MODE.QM_CREATE_USERGROUP, admin));
                Assert.Equal(DEF_NETWORK.DEFAULT_ADMIN_UID, admin.m_nUID);
                Assert.Equal(0, DBInstall.Req(QUERY_MODE.QM_DELETE_INIT_DB));
                List<User> users = DBInstall.Select<User>(QUERY_MODE.QM_SELECT_USER_GROUP_AND_USER_LIST);
                Assert.Equal(DEF_NETWORK.DEFAULT_PASSWORD, users.Single(u => u.m_nUID == DEF_NETWORK.DEFAULT_ADMIN_UID).m_strPassword);
                Assert.Equal("kept", users.Single(u => u.m_nUID != DEF_NETWORK.DEFAULT_ADMIN_UID).m_strPassword);

                // By UID: the camera, its rows and its links.
                Camera c = new Camera { m_nType = UNIT_TYPE.CAMERA, m_strName = "cam" };
                Assert.Equal(0, DBInstall.Req(QUERY_MODE.QM_CREATE_CAMERA, c));
                c.m_lstLinkedAlarmInUID.Add(5);
                Assert.Equal(0, DBInstall.Req(QUERY_MODE.QM_UPDATE_CAMERA_INFO, c));
                Assert.Equal(0, DBInstall.Req(QUERY_MODE.QM_DELETE_CAMERA, c));
                Assert.Empty(DBInstall.Select<Camera>(QUERY_MODE.QM_SELECT_CAMERA_LIST));
                // The link to alarm input 5 came from the update; deleting the camera removes it
                // too.
                Assert.Equal(0L, db.Sql("SELECT COUNT(*) FROM CameraAlarmIn"));

                // By status: a unit is stored online or offline.
                AlarmIn on = new AlarmIn { m_nType = UNIT_TYPE.ALARM_IN, m_strName = "on", m_nStatus = (int)(UNIT_STATUS.CONNECT | UNIT_STATUS.REC_MOTION) };
                AlarmIn off = new AlarmIn { m_nType = UNIT_TYPE.ALARM_IN, m_strName = "off", m_nStatus = (int)UNIT_STATUS.REC_MOTION };
                Assert.Equal(0, DBInstall.Req(QUERY_MODE.QM_CREATE_ALARM_IN, on));
                Assert.Equal(0, DBInstall.Req(QUERY_MODE.QM_CREATE_ALARM_IN, off));
                // Only m_nStatus matters here. The input with CONNECT among its flags is removed,
                // and the one with REC_MOTION alone stays.
                Assert.Equal(0, DBInstall.Req(QUERY_MODE.QM_DELETE_UNIT_WITH_STATUS, new Unit { m_nStatus = (int)UNIT_STATUS.US_ONLINE }));
                Assert.Equal("off", DBInstall.Select<AlarmIn>(QUERY_MODE.QM_SELECT_ALARM_IN_LIST).Single().m_strName);

                // By type: every storage server unit.
                Assert.Equal(0, DBInstall.Req(QUERY_MODE.QM_CREATE_STORAGE_SERVER, NewStorage("s1")));
                Assert.Equal(0, DBInstall.Req(QUERY_MODE.QM_CREATE_STORAGE_SERVER, NewStorage("s2")));
                Assert.Equal(2, DBInstall.Select<StorageServer>(QUERY_MODE.QM_SELECT_STORAGE_SERVER_LIST).Count);
                // A blank StorageServer with only the type set is enough to remove both s1 and s2.
                Assert.Equal(0, DBInstall.Req(QUERY_MODE.QM_DELETE_UNIT_WITH_TYPE, new StorageServer { m_nType = UNIT_TYPE.STORAGE_SERVER }));
                Assert.Empty(DBInstall.Select<StorageServer>(QUERY_MODE.QM_SELECT_STORAGE_SERVER_LIST));

                // An unapproved camera is not returned and goes with its device.
                db.Sql("INSERT INTO Unit (UID, Type, Name) VALUES (60, 24, 'dev'); INSERT INTO Device (UID, UnitCap) VALUES (60, '0');");
                Camera un = new Camera { m_nType = UNIT_TYPE.CAMERA, m_nParentPID = 60, m_bActivated = (int)ACTIVATION_STATE.ACTIVATION_STATE_UNAPPROVED };
                Camera ok = new Camera { m_nType = UNIT_TYPE.CAMERA, m_strName = "ok", m_bActivated = 1 };
                Assert.Equal(0, DBInstall.Req(QUERY_MODE.QM_CREATE_CAMERA, un));
                Assert.Equal(0, DBInstall.Req(QUERY_MODE.QM_CREATE_CAMERA, ok));
                // Only "ok" is listed. By the time the device list is read, device 60 is gone as
                // well.
                Assert.Equal("ok", DBInstall.Select<Camera>(QUERY_MODE.QM_SELECT_CAMERA_LIST).Single().m_strName);
                Assert.Empty(DBInstall.Select<Device>(QUERY_MODE.QM_SELECT_DEVICE_LIST));
                // un.m_nUID is the UID that the create gave it; neither that UID nor 60 is left in
                // Unit.
                Assert.Equal(0L, db.Sql("SELECT COUNT(*) FROM Unit WHERE UID IN (60, @p0)", (int)un.m_nUID));

                // Delete all empties the unit tables.
                Assert.Equal(0, DBInstall.Req(QUERY_MODE.QM_DELETE_ALL_DATA));
                Assert.Equal(0L, db.Sql("SELECT COUNT(*) FROM Unit"));
                // After the delete-all mode not even the default admin remains, so the user list
                // is empty.
                Assert.Empty(DBInstall.Select<User>(QUERY_MODE.QM_SELECT_USER_GROUP_AND_USER_LIST));
            }
        }

        [Fact]
        public void BookmarksArbAndArchiving()
        {
            using (DBInstall db = new DBInstall())
            {
                string strOID = "0102030405060708090A";
                Bookmark b1 = new Bookmark { m_nCameraUID = 3, m_strCameraOID = strOID, m_nStartTime = 1000, m_nEndTime = 2000, m_strDescription = "one" };
                Bookmark b2 = new Bookmark { m_nCameraUID = 3, m_strCameraOID = strOID, m_nStartTime = 3000, m_nEndTime = 4000, m_nOverlapTrackID = 1 };
                // Before any bookmark exists, selecting by b1's UID gives 0; once a bookmark with
                // that UID exists it gives a nonzero code.
                Assert.Equal(0, DBInstall.Req(QUERY_MODE.QM_SELECT_BOOKMARK_WITH_UID, b1));
                Assert.Equal(0, DBInstall.Req(QUERY_MODE.QM_CREATE_BOOKMARK, b1));
                Assert.Equal(0, DBInstall.Req(QUERY_MODE.QM_CREATE_BOOKMARK, b2));
                // The creates set UIDs 1 and 2, in creation order.
                Assert.Equal(new uint[] { 1, 2 }, new[] { b1.m_nUID, b2.m_nUID });
                Assert.NotEqual(0, DBInstall.Req(QUERY_MODE.QM_SELECT_BOOKMARK_WITH_UID, b1));
                BookmarkQuery q = new BookmarkQuery { m_strCameraOID = strOID, m_nStartTime = 0, m_nEndTime = 5000, m_nOverlapTrackID = 1 };
                // Both bookmarks lie within 0 to 5000 for this OID, but only b2 has overlap track
                // 1, so UID 2 is the only result.
                Assert.Equal(2u, DBInstall.Select<Bookmark>(QUERY_MODE.QM_SELECT_BOOKMARK, q).Single().m_nUID);
                b1.m_strDescription = "renamed";
                Assert.Equal(0, DBInstall.Req(QUERY_MODE.QM_UPDATE_BOOKMARK, b1));
                // The data list holds the current bookmark first and the new camera OID and UID
                // second. b2, which shares b1's camera OID, ends up with the new values.
                RequestObj oidChange = new RequestObj();
                oidChange.m_lstData.Add(b1);
                oidChange.m_lstData.Add(new Bookmark { m_strCameraOID = "FFFFFFFFFFFFFFFFFFFF", m_nCameraUID = 9 });
                Assert.Equal(0, DBInstall.Req(QUERY_MODE.QM_UPDATE_BOOKMARK_CAMERA_OID, oidChange));
                List<Bookmark> all = DBInstall.Select<Bookmark>(QUERY_MODE.QM_SELECT_BOOKMARK_ALL);
                // The list comes back in UID order: all[0] is b1 and all[1] is b2.
                Assert.Equal(new object[] { "renamed", "FFFFFFFFFFFFFFFFFFFF", 9u }, new object[] { all[0].m_strDescription, all[1].m_strCameraOID, all[1].m_nCameraUID });
                q.m_strCameraOID = "FFFFFFFFFFFFFFFFFFFF";
                q.m_nStartTime = 3000;
                // The automatic delete uses the query's OID and start time, now b2's new OID and
                // 3000; b1 then goes by its own delete.
                Assert.Equal(0, DBInstall.Req(QUERY_MODE.QM_DELETE_BOOKMARK_AUTO, q));
                Assert.Equal(0, DBInstall.Req(QUERY_MODE.QM_DELETE_BOOKMARK, b1));
                Assert.Empty(DBInstall.Select<Bookmark>(QUERY_MODE.QM_SELECT_BOOKMARK_ALL));

                // ARB records: the counter comes back as m_nID; delete by time includes the boundary.
                ARBInfo a1 = new ARBInfo { m_nUID = 3, m_tDisConnTime = new DateTime(2024, 1, 5, 21, 5, 0), m_tReConnTime = new DateTime(2024, 1, 5, 22, 0, 0), m_bIsDSTOn = true };
                ARBInfo a2 = new ARBInfo { m_nUID = 3, m_tDisConnTime = new DateTime(2024, 1, 6, 1, 0, 0) };
                ARBInfo a3 = new ARBInfo { m_nUID = 4, m_tDisConnTime = new DateTime(2024, 1, 7) };
                foreach (ARBInfo a in new[] { a1, a2, a3 })
                    Assert.Equal(0, DBInstall.Req(QUERY_MODE.QM_CREATE_ESB, a));
                // Each create sets m_nID to 1, 2 and 3 in order, while m_nUID (3, 3, 4) can
                // repeat.
                Assert.Equal(new[] { 1, 2, 3 }, new[] { a1.m_nID, a2.m_nID, a3.m_nID });
                a1.m_nProcStatus = 5;
                Assert.Equal(0, DBInstall.Req(QUERY_MODE.QM_UPDATE_ESB, a1));
                ARBInfo r1 = DBInstall.Select<ARBInfo>(QUERY_MODE.QM_SELECT_ARB_LIST)[0];
                // After the update the row has the new status and still keeps the DST flag, the
                // overlap flag's default of false, and the reconnect time.
                Assert.Equal(new object[] { 5u, true, false, a1.m_tReConnTime }, new object[] { r1.m_nProcStatus, r1.m_bIsDSTOn, r1.m_bIsDSTOverlap, r1.m_tReConnTime });
                // Only the disconnect time is set. The record whose time equals it exactly, a1, is
                // removed, leaving IDs 2 and 3.
                Assert.Equal(0, DBInstall.Req(QUERY_MODE.QM_DELETE_ARB, new ARBInfo { m_tDisConnTime = a1.m_tDisConnTime }));
                Assert.Equal(new[] { 2, 3 }, DBInstall.Select<ARBInfo>(QUERY_MODE.QM_SELECT_ARB_LIST).Select(a => a.m_nID));
                // Together, this delete and the next remove the two remaining records, so the list
                // ends up empty.
                Assert.Equal(0, DBInstall.Req(QUERY_MODE.QM_DELETE_ARB_TIMELINE, a2));
                Assert.Equal(0, DBInstall.Req(QUERY_MODE.QM_DELETE_ARB_ALL_TIMELINE, a3));
                Assert.Empty(DBInstall.Select<ARBInfo>(QUERY_MODE.QM_SELECT_ARB_LIST));

                // Archiving schedule with its cameras and (existing) task.
                db.Sql("INSERT INTO Unit (UID, Type, Name) VALUES (50, 36, 'task'); INSERT INTO ArchivingTask VALUES (50, 4, 1, 1, 7, 2);");
                ArchivingTask task = DBInstall.Select<ArchivingTask>(QUERY_MODE.QM_SELECT_ARCHIVING_TASK_LIST).Single();
                Assert.Equal(new object[] { DRIVE_INDEX.C, ARCHIVING_TASK_TYPE.COPY, true, 7, 2u }, new object[] { task.m_ArchivingTargetDisk, task.m_ArchivingType, task.m_EncryptEnable, task.m_ArchivingPeriod, task.m_Priority });
                ArchivingSchedule sch = new ArchivingSchedule { m_nType = UNIT_TYPE.ARCHIVING_SCHEDULE, m_strName = "arch", m_ArchivingOverWriteFlag = true };
                sch.m_ArchivingCameraUIDList.AddRange(new uint[] { 3, 4 });
                sch.m_ArchivingTaskList.Add(task);
                // Camera UIDs 3 and 4 and task 50 become links of the new schedule; no cameras
                // with those UIDs exist in this test.
                Assert.Equal(0, DBInstall.Req(QUERY_MODE.QM_CREATE_ARCHIVING_SHCEDULE, sch));
                ArchivingSchedule sch2 = DBInstall.Select<ArchivingSchedule>(QUERY_MODE.QM_SELECT_ARCHIVING_SCHEDULE).Single();
                Assert.Equal(new object[] { true, "3,4", 50u }, new object[] { sch2.m_ArchivingOverWriteFlag, string.Join(",", sch2.m_ArchivingCameraUIDList), sch2.m_ArchivingTaskList.Single().m_nUID });
                sch2.m_ArchivingOverWriteFlag = false;
                sch2.m_ArchivingCameraUIDList.Remove(3);
                // The update rewrites the camera links from the list, dropping 3, and keeps the
                // single task link.
                Assert.Equal(0, DBInstall.Req(QUERY_MODE.QM_UPDATE_ARCHIVING_SHCEDULE_INFO, sch2));
                ArchivingSchedule sch3 = DBInstall.Select<ArchivingSchedule>(QUERY_MODE.QM_SELECT_ARCHIVING_SCHEDULE).Single();
                Assert.Equal(new object[] { false, "4", 1 }, new object[] { sch3.m_ArchivingOverWriteFlag, string.Join(",", sch3.m_ArchivingCameraUIDList), sch3.m_ArchivingTaskList.Count });
                // A task deleted by UID takes its schedule link with it.
                Assert.Equal(0, DBInstall.Req(QUERY_MODE.QM_DELETE_SCHEDULE_RECORD, task));
                Assert.Equal(0L, db.Sql("SELECT COUNT(*) FROM ArchivingScheduleTask"));
            }
        }
    }
}
