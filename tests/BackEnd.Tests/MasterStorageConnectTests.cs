/*
 * Tests how the master system manager, wired to the DB manager by Program.Join, connects storage 1
 * from a temporary MS_MASTER database, with StorageServerStub acting as the storage side. Each
 * test instance builds its own folder, free loopback ports, database rows and StorageServer.ini in
 * the constructor. Dispose stops the master, stops the stub only if it was started, and deletes
 * the folder. The assertions read the database back through Rows and read the requests the stub
 * recorded through Received. The stub's lists are locked while being read because the stub fills
 * them as it runs.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using CommonLib;
using CommonLib.Units;
using DllDBMan;
using DllMstrSysMan;
using MSLib.MSInfo;
using Xunit;

namespace BackEnd.Tests
{
    /// <summary>
    /// The master (MstrSysManager with the DB manager, as BackEnd master wires them) connects
    /// storage 1 of its database, here the storage-server stand-in. The database holds disk D (in
    /// use), F (ADDING) and G (REMOVED); the storage reports D and E.
    /// </summary>
    [Collection("Settings")]
    public class MasterStorageConnectTests : IDisposable
    {
        private string m_strDir;
        private string m_strDB;
        private MstrSysManager m_Master;
        private StorageServerStub.StorageServerStub m_Storage;
        /// <summary>
        /// Set by StartStorage so that Dispose stops only a stub that was started. The
        /// unknown-storage test never starts it.
        /// </summary>
        private bool m_bStorageStarted;

        public MasterStorageConnectTests()
        {
            m_strDir = Path.Combine(Path.GetTempPath(), "master_" + Guid.NewGuid().ToString("N")) + "/";
            Directory.CreateDirectory(m_strDir + "system");
            // MSInfoManager.Path is static, so INI reads and writes go to this test's folder until
            // another test changes it.
            MSInfoManager.Path = m_strDir;
            // SSLEnable=Y is the reason the SSL config sent to the storage later carries use_ssl
            // 1.
            File.WriteAllText(m_strDir + "MSInfo.ini", "[Common]\nDBVersion=MS_MASTER\nDiskDefaultSetting=N\nSSLEnable=Y\n");
            int nMasterPort = FreePort();
            int nStoragePort = FreePort();

            m_strDB = m_strDir + "system/MS_MASTER.mdb";
            DBManager db = DBManager.GetInstance();
            db.StartServiceEx(m_strDB);
            // Master 10, storage 1, device 11 with activated camera 12, device 15 with no camera,
            // and user 13 under role 14. The disks are D: RECORD, F: ADDING and G: REMOVED. @p0 to
            // @p4 take the trailing arguments in order.
            DBInstall.Sql(m_strDB,
                "INSERT INTO [Unit] ([UID],[Type],[ParentPID],[Name]) VALUES (10,15,0,'master'),(1,16,0,'storage'),(11,3,1,'device'),(12,4,11,'camera'),(15,3,1,'idle device'),(13,17,14,'admin'),(14,18,0,'admins');" +
                "INSERT INTO [MasterServer] ([UID],[MacAddress],[RemotePort],[PeerAddress]) VALUES (10,'AA:BB:CC:DD:EE:01',@p0,'127.0.0.1');" +
                "INSERT INTO [StorageServer] ([UID],[RemotePort],[PeerAddress01]) VALUES (1,@p1,'127.0.0.1');" +
                "INSERT INTO [StorageDisk] ([StorageUID],[Name],[DiskStatus]) VALUES (1,'D:',@p2),(1,'F:',@p3),(1,'G:',@p4);" +
                "INSERT INTO [Device] ([UID],[UnitCap]) VALUES (11,'0'),(15,'0');" +
                "INSERT INTO [Camera] ([UID],[UnitCap],[ResolutionCap],[FrameRateCap],[QualityCap],[IsActivation]) VALUES (12,'0','0','0','0',1);" +
                "INSERT INTO [User] ([UID],[Type]) VALUES (13,17),(14,18);",
                nMasterPort, nStoragePort, (int)DISK_STATUS.RECORD, (int)DISK_STATUS.ADDING, (int)DISK_STATUS.REMOVED);

            m_Master = new MstrSysManager();
            Program.Join(m_Master, m_Master.GetInputSink(), db);

            // The stub's disk list names D and E, both pointing at the temp folder, so E is new to
            // the database and F and G are missing from the report.
            File.WriteAllText(m_strDir + "StorageServer.ini", String.Format("[Storage]\nUID=1\nName=storage\nAddress=127.0.0.1\nRemotePort={0}\nMasterAddress=127.0.0.1\nMasterRemotePort={1}\nDisks=D={2};E={2}\n", nStoragePort, nMasterPort, m_strDir));
            m_Storage = new StorageServerStub.StorageServerStub(m_strDir + "StorageServer.ini");
        }

        public void Dispose()
        {
            m_Master.StopService();
            if (m_bStorageStarted)
            {
                m_Storage.Stop();
            }
            Directory.Delete(m_strDir, true);
        }

        [Theory]
        [InlineData("N")]
        [InlineData("Y")]
        public void ConnectRequestSyncsDisksWritesThemAndReconnectsTheDevices(string strDiskDefault)
        {
            MSInfoManager.IniWriteValue(MSInfoManager.CommonSession, "DiskDefaultSetting", strDiskDefault);
            // The storage starts with bAnnounce false before the master. The next test reverses
            // that order and passes true.
            StartStorage(false);
            m_Master.StartService();
            Assert.Equal(0, WaitMasterResult());

            // Each row joins the disk name and status, for example "D:" followed by the RECORD
            // value.
            List<string> lstDisk = Rows("SELECT [Name] || [DiskStatus] FROM [StorageDisk] WHERE [StorageUID] = 1 ORDER BY [Name]");
            // Gives "allocate mask,restore mask,connected bit", for example "0,0,1" when no
            // removed disk is recorded.
            List<string> lstStorage = Rows("SELECT [RemovedAllocateDisk] || ',' || [RemovedRestoreDisk] || ',' || ([Status] & 1) FROM [StorageServer] AS k INNER JOIN [Unit] AS u ON u.[UID] = k.[UID] WHERE k.[UID] = 1");
            List<RequestObj> lstDiskList = Received(REQ_TYPE.MODIFY_DATA);
            int nRecord = (int)DISK_STATUS.RECORD;
            if (strDiskDefault == "N")
            {
                // E is new; F gone while ADDING and G gone while REMOVED go to the removed masks.
                Assert.Equal(new List<string> { "D:" + nRecord, "E:0", "F:" + nRecord, "G:" + (int)DISK_STATUS.REMOVED }, lstDisk);
                // F and G are recorded by their drive index in the two removed masks, and the
                // status bit shows the storage is connected.
                Assert.Equal((int)DRIVE_INDEX.F + "," + (int)DRIVE_INDEX.G + ",1", lstStorage[0]);
                Assert.Empty(lstDiskList);
            }
            else
            {
                // With DiskDefaultSetting Y, E gets RECORD, the masks stay 0, and a single
                // SET_DISK_INFO_LIST carrying two disks is sent.
                Assert.Equal(new List<string> { "D:" + nRecord, "E:" + nRecord, "F:" + nRecord, "G:" + (int)DISK_STATUS.REMOVED }, lstDisk);
                Assert.Equal("0,0,1", lstStorage[0]);
                Assert.Single(lstDiskList);
                Assert.Equal(SUB_REQ_TYPE.SET_DISK_INFO_LIST, lstDiskList[0].m_nSubCommand);
                Assert.Equal(2, lstDiskList[0].m_lstData.Count);
            }
            Assert.Equal("N", MSInfoManager.IniReadValue(MSInfoManager.CommonSession, "DiskDefaultSetting"));

            // Only the device with an activated camera is asked to reconnect.
            List<RequestObj> lstReconnect = Received(REQ_TYPE.GET_ACTIVE_DEVICE_STREAM_CNT);
            // Device 15 has no camera, so only device 11 gets a RECONNECT_DEVICE request.
            Assert.Single(lstReconnect);
            Device device = (Device)lstReconnect[0].m_lstData[0];
            Assert.Equal(SUB_REQ_TYPE.RECONNECT_DEVICE, lstReconnect[0].m_nSubCommand);
            Assert.Equal(11u, device.m_nUID);
            Assert.True(device.m_bReconnect);
        }

        [Fact]
        public void ConnectEventSendsTheListsInOrderThenTheSslConfig()
        {
            m_Master.StartService();
            StartStorage(true);
            Assert.Equal(0, WaitMasterResult());

            List<string> lstSeen = new List<string>();
            lock (m_Storage.m_lstReceived)
            {
                foreach (RequestObj reqObj in m_Storage.m_lstReceived)
                {
                    // Each request is recorded as command/subcommand/UID of its first data item.
                    lstSeen.Add(reqObj.m_nCommand + "/" + reqObj.m_nSubCommand + "/" + ((Unit)reqObj.m_lstData[0]).m_nUID);
                }
            }
            // Expected order is user 13, role 14, reconnect of device 11, then the SSL config,
            // whose first item has UID 0.
            Assert.Equal(new List<string> { REQ_TYPE.LOAD_CFG + "/" + SUB_REQ_TYPE.LOAD_CFG_USER_INFO + "/13", REQ_TYPE.LOAD_CFG + "/" + SUB_REQ_TYPE.LOAD_CFG_USER_ROLE_INFO + "/14",
                REQ_TYPE.GET_ACTIVE_DEVICE_STREAM_CNT + "/" + SUB_REQ_TYPE.RECONNECT_DEVICE + "/11", REQ_TYPE.SSL_CONFIG + "/" + SUB_REQ_TYPE.NONE + "/0" }, lstSeen);
            Assert.Equal(1, ((SSLConfig)m_Storage.m_lstReceived[3].m_lstData[0]).use_ssl);
        }

        [Fact]
        public void StorageUnknownToTheObjectListStopsAtTheSystemConfig()
        {
            m_Master.StartService();
            StorageServer storage = m_Storage.BuildStorage();
            // UID 99 is not in the database.
            storage.m_nUID = 99;
            RequestObj reqObj = new RequestObj();
            reqObj.m_nCommand = REQ_TYPE.CONNECT_STORAGE;
            reqObj.m_lstData.Add(storage);

            // The request fails, no disk rows are written for 99, and the connected bit stays
            // clear.
            Assert.NotEqual(0, m_Master.Request(reqObj));
            Assert.Empty(Rows("SELECT [Name] FROM [StorageDisk] WHERE [StorageUID] = 99"));
            Assert.Equal(0, storage.m_nStatus & (int)UNIT_STATUS.CONNECTED);
        }

        private void StartStorage(bool bAnnounce)
        {
            m_Storage.Start(bAnnounce);
            m_bStorageStarted = true;
        }

        /// <summary>The master's answer to the storage's connect request or event.</summary>
        private int WaitMasterResult()
        {
            // Waits up to 15000 ms for a result, then returns the first one recorded.
            Assert.True(RecordLinkTests.Hub.Wait(() => { lock (m_Storage.m_lstMasterResult) return m_Storage.m_lstMasterResult.Count > 0; }, 15000));
            lock (m_Storage.m_lstMasterResult)
            {
                return m_Storage.m_lstMasterResult[0];
            }
        }

        private List<RequestObj> Received(REQ_TYPE nCommand)
        {
            lock (m_Storage.m_lstReceived)
            {
                // FindAll returns a new list, so callers can use it after the lock is released.
                return m_Storage.m_lstReceived.FindAll(r => r.m_nCommand == nCommand);
            }
        }

        private List<string> Rows(string strSql)
        {
            return DBInstall.Rows(m_strDB, strSql).Select(o => o.ToString()).ToList();
        }

        private static int FreePort()
        {
            // Binding port 0 lets the system pick a free loopback port. The port is read back,
            // then the listener is stopped so that the master or stub can bind it.
            TcpListener listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            int nPort = ((IPEndPoint)listener.LocalEndpoint).Port;
            listener.Stop();
            return nPort;
        }
    }
}
