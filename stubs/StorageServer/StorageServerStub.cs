// Stand-in for a storage server as the master commands it (DllMstrSysMan's RequestToRemoting):
// it answers the master's CONNECT_STORAGE with its own storage, built from its settings, and
// keeps and prints every request it gets.
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Threading;
using CommonLib;
using CommonLib.Control;
using CommonLib.Units;
using DllMstrSysMan;

namespace StorageServerStub
{
    public class StorageServerStub
    {
        private Dictionary<string, string> m_dicSetting = new Dictionary<string, string>();
        private RemotingListener m_Listener;
        private uint m_nUID;

        /// <summary>The requests the master sent, in the order they came.</summary>
        public List<RequestObj> m_lstReceived = new List<RequestObj>();
        /// <summary>The master's answers to this storage's connect request and event.</summary>
        public List<int> m_lstMasterResult = new List<int>();

        /// <summary>Reads the [Storage] section of the settings file.</summary>
        public StorageServerStub(string strSettingFile)
        {
            string strSection = "";
            foreach (string line in File.ReadAllLines(strSettingFile))
            {
                string strLine = line.Trim();
                if (strLine.StartsWith("["))
                {
                    strSection = strLine;
                }
                else if (strSection == "[Storage]" && strLine.IndexOf('=') > 0)
                {
                    m_dicSetting[strLine.Substring(0, strLine.IndexOf('=')).Trim()] = strLine.Substring(strLine.IndexOf('=') + 1).Trim();
                }
            }
            m_nUID = Convert.ToUInt32(Setting("UID", "0"));
        }

        private string Setting(string strKey, string strDefault)
        {
            string strValue;
            return m_dicSetting.TryGetValue(strKey, out strValue) ? strValue : strDefault;
        }

        public void Start(bool bAnnounce)
        {
            m_Listener = new RemotingListener();
            m_Listener.Start(IPAddress.Parse(Setting("Address", "127.0.0.1")), Convert.ToInt32(Setting("RemotePort", "4508")), obj => (obj is RequestObj) ? OnRequest((RequestObj)obj) : -1);
            Print(String.Format("storage {0} listening on {1}:{2}", m_nUID, Setting("Address", "127.0.0.1"), Setting("RemotePort", "4508")));

            if (bAnnounce)
            {
                EventObj evtObj = new EventObj();
                evtObj.m_nEventType = EVENT_TYPE.STORAGE_CONNECTED;
                evtObj.m_lstData.Add(BuildStorage());
                SendToMaster(evtObj);
            }
        }

        public void Stop()
        {
            m_Listener.Stop();
        }

        /// <summary>This storage as its settings and its disks make it.</summary>
        public StorageServer BuildStorage()
        {
            StorageServer storage = new StorageServer();
            storage.m_nUID = m_nUID;
            storage.m_nType = UNIT_TYPE.STORAGE_SERVER;
            storage.m_strName = Setting("Name", "");
            storage.m_strModel = Setting("Model", "");
            storage.m_strVersion = Setting("Version", "");
            storage.m_lstPeerAddress.Add(Setting("Address", "127.0.0.1"));
            storage.m_NetworkInfo.m_nStorageRemotePort = Convert.ToInt32(Setting("RemotePort", "4508"));
            storage.m_NetworkInfo.m_nNicUseCount = 1;
            storage.m_NetworkInfo.m_lstNicInfo.Add(new NicInfo());
            storage.m_NetworkInfo.m_lstNicInfo.Add(new NicInfo());
            storage.m_NetworkInfo.m_lstNicInfo[0].m_strIPAddress = Setting("Address", "127.0.0.1");

            // Disks=D=/folder;E=/other: each letter names a disk measured at its folder.
            foreach (string strDisk in Setting("Disks", "").Split(new char[] { ';' }, StringSplitOptions.RemoveEmptyEntries))
            {
                string[] aPart = strDisk.Split(new char[] { '=' }, 2);
                DriveInfo drive = new DriveInfo(aPart[1].Trim());
                DiskInfo disk = new DiskInfo();
                disk.m_nType = UNIT_TYPE.DISK_INFO;
                disk.m_strName = aPart[0].Trim() + ":";
                disk.m_strVolumeName = aPart[1].Trim();
                disk.m_nDriveType = DRIVE_TYPE.FIXED;
                disk.m_nTotalSpace = (ulong)drive.TotalSize;
                disk.m_nFreeSpace = (ulong)drive.AvailableFreeSpace;
                disk.m_nUsedSpace = disk.m_nTotalSpace - disk.m_nFreeSpace;
                disk.m_nFormatStatus = FORMAT_STATUS.FORMATTED;
                disk.m_nStorageUID = m_nUID;
                disk.m_strDeviceID = drive.Name;
                storage.m_lstDiskInfo.Add(disk);
            }
            return storage;
        }

        private int OnRequest(RequestObj reqObj)
        {
            string strData = "";
            foreach (BaseObj obj in reqObj.m_lstData)
            {
                Unit unit = obj as Unit;
                DiskInfo disk = obj as DiskInfo;
                strData += (unit != null) ? String.Format(" [{0} {1} {2}]", unit.m_nType, unit.m_nUID, unit.m_strName)
                    : (disk != null) ? String.Format(" [{0} {1}]", disk.m_strName, disk.m_nDiskStatus) : " [" + obj.GetType().Name + "]";
            }
            Print(String.Format("from master: {0}/{1} seq {2} storage {3}:{4}", reqObj.m_nCommand, reqObj.m_nSubCommand, reqObj.m_nSeqID, reqObj.m_nStorageUID, strData));
            lock (m_lstReceived)
            {
                m_lstReceived.Add(reqObj);
            }

            if (reqObj.m_nCommand == REQ_TYPE.CONNECT_STORAGE)
            {
                // The master's numbering wins; the answer goes on its own connection, after this one.
                m_nUID = reqObj.m_nStorageUID;
                RequestObj reqConnect = new RequestObj();
                reqConnect.m_nCommand = REQ_TYPE.CONNECT_STORAGE;
                reqConnect.m_nSeqID = reqObj.m_nSeqID;
                reqConnect.m_nStorageUID = m_nUID;
                reqConnect.m_lstData.Add(BuildStorage());
                Thread thread = new Thread(() => SendToMaster(reqConnect));
                thread.IsBackground = true;
                thread.Start();
            }
            return 0;
        }

        private void SendToMaster(BaseObj obj)
        {
            string strAddress = Setting("MasterAddress", "127.0.0.1");
            int nPort = Convert.ToInt32(Setting("MasterRemotePort", "4509"));
            try
            {
                int nRet = RemotingLink.Send(strAddress, nPort, obj);
                lock (m_lstMasterResult)
                {
                    m_lstMasterResult.Add(nRet);
                }
                Print(String.Format("to master {0}:{1}: {2}, answer {3}", strAddress, nPort, obj.GetType().Name, nRet));
            }
            catch (Exception ex)
            {
                Print(String.Format("to master {0}:{1}: {2}", strAddress, nPort, ex.Message));
            }
        }

        private void Print(string strLine)
        {
            Console.WriteLine("[{0:HH:mm:ss.fff}] StorageServerStub: {1}", DateTime.Now, strLine);
        }
    }
}
