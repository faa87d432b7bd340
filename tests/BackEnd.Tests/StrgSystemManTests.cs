/*
 * Checks that requests sent to the storage hub reach a fresh database through the DB manager
 * joined to the hub's DB_MAN input. Each test opens a DBInstall, joins the hub with Hub(), sends
 * requests built by Req and expects return code 0. Results are then read back from the request's
 * own m_lstData, through All, or straight from tables with SQL. The hub comes from GetInstance,
 * and these tests sit in the Settings collection, so they run one at a time.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using CommonLib;
using CommonLib.Control;
using CommonLib.Units;
using DllDBMan;
using DllStrgSystemMan;
using Xunit;

namespace BackEnd.Tests
{
    /// <summary>The storage hub's requests reach the database through the DB manager's input.</summary>
    [Collection("Settings")]
    public class StrgSystemManTests
    {
        /// <summary>Joins the DB manager to the hub as the storage program does.</summary>
        private static StrgSystemMan Hub()
        {
            StrgSystemMan hub = StrgSystemMan.GetInstance();
            // Linking the hub's DB_MAN input sink to the DB manager must happen before any
            // request, since every request below reaches the database only by that path.
            Program.Join(hub, hub.GetInputSink(MAN_TYPE.DB_MAN), DBManager.GetInstance());
            return hub;
        }

        private static RequestObj Req(REQ_TYPE command, params BaseObj[] data)
        {
            // The hub writes its results back into the same request's m_lstData, which is why the
            // GET checks read the request they sent.
            RequestObj req = new RequestObj();
            req.m_nCommand = command;
            req.m_lstData.AddRange(data);
            return req;
        }

        private static List<T> All<T>(StrgSystemMan hub, REQ_TYPE command)
        {
            RequestObj req = Req(command);
            // ALL_OBJ_LIST asks for every object of the command; the cast to T throws
            // InvalidCastException if any returned item is of another type.
            req.m_nSubCommand = SUB_REQ_TYPE.ALL_OBJ_LIST;
            Assert.Equal(0, hub.Request(req));
            return req.m_lstData.Cast<T>().ToList();
        }

        [Fact]
        public void BookmarksAndArbRecords()
        {
            // db.Sql, db.m_strPath and db.m_strDB all come from this instance, and the using block
            // disposes it when the test ends.
            using (DBInstall db = new DBInstall())
            {
                StrgSystemMan hub = Hub();
                Bookmark b = new Bookmark { m_nCameraUID = 3, m_strCameraOID = "0102030405060708090A", m_nStartTime = 1000, m_nEndTime = 2000 };
                Assert.Equal(0, hub.Request(Req(REQ_TYPE.ADD_BOOKMARK, b)));
                b.m_strDescription = "kept";
                Assert.Equal(0, hub.Request(Req(REQ_TYPE.UPDATE_BOOKMARK, b)));
                RequestObj get = Req(REQ_TYPE.GET_BOOKMARK, new BookmarkQuery { m_strCameraOID = b.m_strCameraOID, m_nEndTime = 5000 });
                Assert.Equal(0, hub.Request(get));
                // Only one bookmark exists here, so Single holds, and the description "kept" shows
                // that UPDATE_BOOKMARK reached the stored row.
                Assert.Equal("kept", ((Bookmark)get.m_lstData.Single()).m_strDescription);
                // Two bookmarks, old and new: the camera's OID changed.
                Assert.Equal(0, hub.Request(Req(REQ_TYPE.UPDATE_BOOKMARK, b, new Bookmark { m_strCameraOID = "FFFFFFFFFFFFFFFFFFFF", m_nCameraUID = 9 })));
                // The two-item update leaves one row, and that row carries the OID of the second
                // item.
                Assert.Equal("FFFFFFFFFFFFFFFFFFFF", All<Bookmark>(hub, REQ_TYPE.GET_BOOKMARK).Single().m_strCameraOID);
                // b still holds the old OID, yet the list is empty afterwards, so this delete
                // still removed the row whose OID was changed.
                Assert.Equal(0, hub.Request(Req(REQ_TYPE.DELETE_BOOKMARK, b)));
                Assert.Empty(All<Bookmark>(hub, REQ_TYPE.GET_BOOKMARK));

                // Two records for the same UID 3, at 21:00 on one day and 01:00 on the next.
                ARBInfo a1 = new ARBInfo { m_nUID = 3, m_tDisConnTime = new DateTime(2024, 1, 5, 21, 0, 0) };
                ARBInfo a2 = new ARBInfo { m_nUID = 3, m_tDisConnTime = new DateTime(2024, 1, 6, 1, 0, 0) };
                Assert.Equal(0, hub.Request(Req(REQ_TYPE.ADD_ARB_DB, a1)));
                Assert.Equal(0, hub.Request(Req(REQ_TYPE.ADD_ARB_DB, a2)));
                a1.m_nProcStatus = 5;
                Assert.Equal(0, hub.Request(Req(REQ_TYPE.UPDATE_ARB_DB, a1)));
                // The check reads index 0, so it relies on a1, the record updated to status 5,
                // being listed first.
                Assert.Equal(5u, All<ARBInfo>(hub, REQ_TYPE.GET_ARB_DB)[0].m_nProcStatus);
                // Only the disconnect time is set, which removes a1 and leaves a2, as the ID check
                // on the next line shows.
                Assert.Equal(0, hub.Request(Req(REQ_TYPE.DELETE_ARB_DB, new ARBInfo { m_tDisConnTime = a1.m_tDisConnTime })));
                Assert.Equal(new[] { a2.m_nID }, All<ARBInfo>(hub, REQ_TYPE.GET_ARB_DB).Select(a => a.m_nID));
                RequestObj delAll = Req(REQ_TYPE.DELETE_ARB_DB, a2);
                // With ALL_OBJ_LIST the delete clears every ARB record, not just a2.
                delAll.m_nSubCommand = SUB_REQ_TYPE.ALL_OBJ_LIST;
                Assert.Equal(0, hub.Request(delAll));
                Assert.Empty(All<ARBInfo>(hub, REQ_TYPE.GET_ARB_DB));
            }
        }

        [Fact]
        public void StorageServersNetworkDisksAndRawRequests()
        {
            using (DBInstall db = new DBInstall())
            {
                StrgSystemMan hub = Hub();
                StorageServer s = new StorageServer { m_nType = UNIT_TYPE.STORAGE_SERVER, m_strName = "first" };
                s.m_NetworkInfo.m_lstNicInfo.Add(new NicInfo { m_strIPAddress = "127.0.0.1" });
                // The second NIC has no address set, so the add must also accept an empty NicInfo.
                s.m_NetworkInfo.m_lstNicInfo.Add(new NicInfo());
                // On an empty database nothing is replaced; adding the same UID again replaces its row.
                Assert.Equal(0, hub.Request(Req(REQ_TYPE.ADD_OBJECT, s)));
                s.m_strName = "second";
                Assert.Equal(0, hub.Request(Req(REQ_TYPE.ADD_OBJECT, s)));
                // Two adds with the same server leave one StorageServer row, and the Unit name is
                // "second".
                Assert.Equal(new object[] { 1L, "second" }, new object[] { db.Sql("SELECT COUNT(*) FROM StorageServer"), db.Sql("SELECT Name FROM Unit") });
                s.m_strName = "third";
                Assert.Equal(0, hub.Request(Req(REQ_TYPE.UPDATE_OBJECT, s)));
                Assert.Equal("third", db.Sql("SELECT Name FROM Unit"));

                // The disk points at s through its UID, and the raw query later finds it nested
                // under that server.
                NetworkDiskInfo nas = new NetworkDiskInfo { m_nStorageUID = s.m_nUID, m_strName = "N:", nas_path = "//127.0.0.1/a", m_nDiskStatus = DISK_STATUS.RECORD };
                Assert.Equal(0, hub.Request(Req(REQ_TYPE.ADD_OBJECT, nas)));
                nas.nas_path = "//127.0.0.1/b";
                Assert.Equal(0, hub.Request(Req(REQ_TYPE.UPDATE_OBJECT, nas)));
                // A raw DB request goes as it is and carries its rows back.
                RequestDBObj raw = new RequestDBObj { m_nCommand = REQ_TYPE.QUERY_DB, m_nQryMode = QUERY_MODE.QM_SELECT_STORAGE_SERVER_LIST };
                Assert.Equal(0, hub.Request(raw));
                StorageServer st = (StorageServer)raw.m_lstData.Single();
                // The nested path is "/b", so the raw select returns the updated disk, not the one
                // first added.
                Assert.Equal("//127.0.0.1/b", ((NetworkDiskInfo)st.m_lstDiskInfo.Single()).nas_path);
                Assert.Equal(0, hub.Request(Req(REQ_TYPE.DELETE_OBJECT, nas)));
                Assert.Equal(0L, db.Sql("SELECT COUNT(*) FROM NetworkDisk"));
                // The disk is removed before its server.
                Assert.Equal(0, hub.Request(Req(REQ_TYPE.DELETE_OBJECT, s)));
                Assert.Equal(0L, db.Sql("SELECT COUNT(*) FROM StorageServer"));
            }
        }

        [Fact]
        public void CompactionKeepsEveryRow_FailedCompactionFallsBackToRepair()
        {
            using (DBInstall db = new DBInstall())
            {
                StrgSystemMan hub = Hub();
                string strLive = db.m_strPath + "system/MS_STORAGE.mdb";
                File.Copy(db.m_strDB, strLive, true);
                string strBackup = db.m_strPath + "system/Backup/";
                Directory.CreateDirectory(strBackup);
                // Today's date in yyyyMMdd form names the newest backup copy of the live file.
                string strCopy = strBackup + "MS_STORAGE_" + DateTime.Now.ToString("yyyyMMdd") + ".mdb";
                File.Copy(strLive, strCopy);
                // UID 7 exists only in the backup, so finding it later shows that the backup was
                // restored.
                DBInstall.Sql(strCopy, "INSERT INTO Unit (UID, Name) VALUES (@p0, @p1)", 7, "backup");
                // Written after the backup, and a deleted row that leaves free pages behind.
                DBInstall.Sql(strLive, "INSERT INTO Unit (UID, Name) VALUES (@p0, @p1)", 8, "after");
                // 1 << 20 is 1,048,576 characters, and deleting this row leaves room that
                // compaction should reclaim.
                DBInstall.Sql(strLive, "INSERT INTO Unit (UID, Name) VALUES (@p0, @p1)", 9, new string('x', 1 << 20));
                DBInstall.Sql(strLive, "DELETE FROM Unit WHERE UID = @p0", 9);
                long lBefore = new FileInfo(strLive).Length;

                RequestDBObj compact = new RequestDBObj { m_nCommand = REQ_TYPE.QUERY_DB, m_nQryMode = QUERY_MODE.COMPACT_DB };
                Assert.Equal(0, hub.Request(compact));
                // UID 8 is kept and UID 7 is absent, so the compacted file came from the live data
                // and not from the backup.
                Assert.Equal(new object[] { "after", 0L }, new object[] { DBInstall.Sql(strLive, "SELECT Name FROM Unit WHERE UID = 8"), DBInstall.Sql(strLive, "SELECT COUNT(*) FROM Unit WHERE UID = 7") });
                Assert.True(new FileInfo(strLive).Length < lBefore);
                // No file named after the live path plus "Temp" may remain after compaction.
                Assert.False(File.Exists(strLive + "Temp"));

                // A file that does not open is not compacted: it is restored from its newest backup.
                File.WriteAllText(strLive, "not a database");
                Assert.Equal(0, hub.Request(compact));
                // The backup-only UID 7 is now present, so the unreadable file was replaced by the
                // copy.
                Assert.Equal("backup", DBInstall.Sql(strLive, "SELECT Name FROM Unit WHERE UID = 7"));
            }
        }
    }
}
