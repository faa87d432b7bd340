using System;
using System.Collections.Generic;
using System.Net;
using CommonLib;
using CommonLib.Control;
using CommonLib.Units;
using CommonLib.IManager;

namespace DllMstrSysMan
{
    /// <summary>
    /// The master's system control: the object list (every unit of the system, loaded from the
    /// database on start), the database and storage requests made from it, and the link to the
    /// storage servers. The storage sync itself is in SystemControl_Sync.cs.
    /// </summary>
    internal partial class SystemControl
    {
        #region Fields
        /// <summary>The pre-record time each camera may buffer while a storage records up to PRE_RECORD_FULL_CAMERAS.</summary>
        private const int MAX_PRE_RECORD_TIME = 30;
        /// <summary>Past this many activated cameras the buffers share the memory, and the time shrinks in proportion.</summary>
        private const int PRE_RECORD_FULL_CAMERAS = 16;

        private MstrSysManager m_MstrSysManager;
        private List<Unit> m_lstObj = new List<Unit>();
        private object lockObjList = new object();
        private RemotingListener m_Listener;

        /// <summary>The unit lists the object list is loaded with, in order.</summary>
        private static readonly QUERY_MODE[] m_aSelectMode = new QUERY_MODE[]
        {
            QUERY_MODE.QM_SELECT_MASTER_SERVER_LIST,
            QUERY_MODE.QM_SELECT_STORAGE_SERVER_LIST,
            QUERY_MODE.QM_SELECT_DEVICE_LIST,
            QUERY_MODE.QM_SELECT_CAMERA_LIST,
            QUERY_MODE.QM_SELECT_ALARM_IN_LIST,
            QUERY_MODE.QM_SELECT_ALARM_OUT_LIST,
            QUERY_MODE.QM_SELECT_VIDEO_LIST,
            QUERY_MODE.QM_SELECT_SCHEDULE_LIST,
            QUERY_MODE.QM_SELECT_HOLIDAY_LIST,
            QUERY_MODE.QM_SELECT_USER_GROUP_AND_USER_LIST,
        };
        #endregion

        public SystemControl(MstrSysManager mstrSysManager)
        {
            m_MstrSysManager = mstrSysManager;
        }

        #region Service
        /// <summary>
        /// Loads the object list from the DB manager, listens for the storage servers on the
        /// master's remote port and connects to the storages in the list.
        /// </summary>
        public RET_TYPE StartService()
        {
            if (LoadObjList() != RET_TYPE.RET_SUCCESS)
            {
                return RET_TYPE.ERROR;
            }

            // The master listens where its unit says (peer address, remote port); without a master
            // unit, on this machine at the default remote port.
            NetworkInfo netInfo = new NetworkInfo();
            netInfo.m_lstNicInfo = new List<NicInfo>();
            netInfo.Initialize();
            IPAddress address = IPAddress.Loopback;
            int nPort = netInfo.m_nReservedPort;
            List<Unit> lstMaster = new List<Unit>();
            GetUnitListFromObjlist(ref lstMaster, UNIT_TYPE.MASTER_SERVER);
            MasterServer master = (lstMaster.Count > 0) ? lstMaster[0] as MasterServer : null;
            if (master != null)
            {
                if (master.m_lstPeerAddress.Count > 0 && !IPAddress.TryParse(master.m_lstPeerAddress[0], out address))
                {
                    address = IPAddress.Loopback;
                }
                if (master.m_NetworkInfo.m_nReservedPort != 0)
                {
                    nPort = master.m_NetworkInfo.m_nReservedPort;
                }
            }
            m_Listener = new RemotingListener();
            m_Listener.Start(address, nPort, OnRemoting);
            OutputDebugString(TRACE_LEVEL.SUCCESS, "StartService", String.Format("listening for storages on {0}:{1}", address, nPort));

            // A storage that cannot be reached now connects later by its own connect event.
            if (ConnectToStorages() != RET_TYPE.RET_SUCCESS)
            {
                OutputDebugString(TRACE_LEVEL.ERROR, "StartService", "ConnectToStorages failed");
            }
            return RET_TYPE.RET_SUCCESS;
        }

        public RET_TYPE StopService()
        {
            if (m_Listener != null)
            {
                m_Listener.Stop();
            }
            return RET_TYPE.RET_SUCCESS;
        }

        /// <summary>Requests to the hub: a storage's connect request.</summary>
        public int Request(RequestObj reqObj)
        {
            switch (reqObj.m_nCommand)
            {
                case REQ_TYPE.CONNECT_STORAGE:
                    return (int)OnConnectStorage(reqObj);
            }
            return (int)RET_TYPE.FAIL;
        }

        /// <summary>Events to the hub: a storage's connect event.</summary>
        public int OnEvent(EventObj evtObj)
        {
            switch (evtObj.m_nEventType)
            {
                case EVENT_TYPE.STORAGE_CONNECTED:
                    return (int)OnEventConnectStorage(evtObj);
            }
            return 0;
        }

        /// <summary>What a storage server sends over the link goes to the hub as a request or an event.</summary>
        private int OnRemoting(BaseObj obj)
        {
            RequestObj reqObj = obj as RequestObj;
            if (reqObj != null)
            {
                return Request(reqObj);
            }
            EventObj evtObj = obj as EventObj;
            if (evtObj != null)
            {
                return OnEvent(evtObj);
            }
            return (int)RET_TYPE.ERROR;
        }
        #endregion

        #region Object list
        /// <summary>Fills the object list with the unit lists of the database.</summary>
        private RET_TYPE LoadObjList()
        {
            List<Unit> lstObj = new List<Unit>();
            foreach (QUERY_MODE mode in m_aSelectMode)
            {
                RequestDBObj reqDBObj = new RequestDBObj();
                reqDBObj.m_nQryMode = mode;
                if (RequestToDB(reqDBObj) != RET_TYPE.RET_SUCCESS)
                {
                    OutputDebugString(TRACE_LEVEL.ERROR, "LoadObjList", mode.ToString());
                    return RET_TYPE.ERROR;
                }
                foreach (BaseObj obj in reqDBObj.m_lstData)
                {
                    Unit unit = obj as Unit;
                    if (unit != null)
                    {
                        lstObj.Add(unit);
                    }
                }
            }

            lock (lockObjList)
            {
                m_lstObj = lstObj;
            }
            OutputDebugString(TRACE_LEVEL.SUCCESS, "LoadObjList", String.Format("{0} units", lstObj.Count));
            return RET_TYPE.RET_SUCCESS;
        }

        /// <summary>Adds the units of one type to lstUnit, after what it holds already.</summary>
        private void GetUnitListFromObjlist(ref List<Unit> lstUnit, UNIT_TYPE nType)
        {
            lock (lockObjList)
            {
                foreach (Unit unit in m_lstObj)
                {
                    if (unit.m_nType == nType)
                    {
                        lstUnit.Add(unit);
                    }
                }
            }
        }

        /// <summary>The first unit with that UID, or null.</summary>
        private Unit GetUnitFromObjlist(uint nUID)
        {
            lock (lockObjList)
            {
                foreach (Unit unit in m_lstObj)
                {
                    if (unit.m_nUID == nUID)
                    {
                        return unit;
                    }
                }
            }
            return null;
        }

        /// <summary>Puts the unit in place of the one with its UID and type, or adds it.</summary>
        private RET_TYPE UpdateUnitToObjlist(Unit unitUpdate)
        {
            lock (lockObjList)
            {
                for (int i = 0; i < m_lstObj.Count; i++)
                {
                    if (m_lstObj[i].m_nUID == unitUpdate.m_nUID && m_lstObj[i].m_nType == unitUpdate.m_nType)
                    {
                        m_lstObj[i] = unitUpdate;
                        return RET_TYPE.RET_SUCCESS;
                    }
                }
                m_lstObj.Add(unitUpdate);
            }
            return RET_TYPE.RET_SUCCESS;
        }

        /// <summary>The storage server with that UID in the object list, or null.</summary>
        private StorageServer GetStorageFromObjlist(uint nUID)
        {
            return GetUnitFromObjlist(nUID) as StorageServer;
        }
        #endregion

        #region Database
        /// <summary>Hands the request to the DB manager joined to the hub.</summary>
        private RET_TYPE RequestToDB(RequestDBObj reqDBObj)
        {
            IManInput dbInput = m_MstrSysManager.GetInput(MAN_TYPE.DB_MAN);
            if (dbInput == null)
            {
                return RET_TYPE.ERROR;
            }
            reqDBObj.m_nCommand = REQ_TYPE.QUERY_DB;
            reqDBObj.m_nSeqID = m_MstrSysManager.GetNextSeqID();
            return (dbInput.Request(reqDBObj) == 0) ? RET_TYPE.RET_SUCCESS : RET_TYPE.ERROR;
        }

        /// <summary>The local disks the database holds for the storage.</summary>
        private RET_TYPE GetDiskInfoFromDB(ref List<BaseObj> lstDiskInfo, StorageServer storage)
        {
            RequestDBObj reqDBObj = new RequestDBObj();
            reqDBObj.m_nQryMode = QUERY_MODE.QM_SELECT_STORAGE_DISK_LIST_WITH_UID;
            reqDBObj.m_qryObj = storage;
            if (RequestToDB(reqDBObj) != RET_TYPE.RET_SUCCESS)
            {
                return RET_TYPE.ERROR;
            }
            lstDiskInfo.AddRange(reqDBObj.m_lstData);
            return RET_TYPE.RET_SUCCESS;
        }

        /// <summary>Writes a storage server with its disks to the database.</summary>
        private RET_TYPE UpdateUnitToDB(Unit unit)
        {
            if (!(unit is StorageServer))
            {
                return RET_TYPE.ERROR;
            }
            RequestDBObj reqDBObj = new RequestDBObj();
            reqDBObj.m_nQryMode = QUERY_MODE.QM_UPDATE_STORAGE_INFO;
            reqDBObj.m_qryObj = unit;
            return RequestToDB(reqDBObj);
        }
        #endregion

        #region Storage servers and clients
        /// <summary>
        /// Sends the request to the storage server m_nStorageUID names, at its first peer address
        /// and its remote port; success when the storage answers success.
        /// </summary>
        private RET_TYPE RequestToRemoting(RequestObj reqObj)
        {
            StorageServer storage = GetStorageFromObjlist(reqObj.m_nStorageUID);
            if (storage == null)
            {
                OutputDebugString(TRACE_LEVEL.ERROR, "RequestToRemoting", String.Format("no storage {0} for {1}", reqObj.m_nStorageUID, reqObj.m_nCommand));
                return RET_TYPE.ERROR;
            }

            string strAddress = "";
            foreach (string strPeer in storage.m_lstPeerAddress)
            {
                if (strPeer != "")
                {
                    strAddress = strPeer;
                    break;
                }
            }
            try
            {
                int nRet = RemotingLink.Send(strAddress, storage.m_NetworkInfo.m_nStorageRemotePort, reqObj);
                OutputDebugString(TRACE_LEVEL.SUCCESS, "RequestToRemoting", String.Format("{0}/{1} to storage {2}: {3}", reqObj.m_nCommand, reqObj.m_nSubCommand, storage.m_nUID, nRet));
                return (nRet == 0) ? RET_TYPE.RET_SUCCESS : RET_TYPE.ERROR;
            }
            catch (Exception ex)
            {
                OutputDebugString(TRACE_LEVEL.ERROR, "RequestToRemoting", String.Format("{0} to storage {1} at {2}:{3}: {4}", reqObj.m_nCommand, storage.m_nUID, strAddress, storage.m_NetworkInfo.m_nStorageRemotePort, ex.Message));
                return RET_TYPE.ERROR;
            }
        }

        /// <summary>
        /// Answers a request with the object (the remoting link returns the result to the sender
        /// when the request returns) and tells the clients with the event.
        /// </summary>
        private RET_TYPE SendEventWithResponse(RequestObj reqObj, BaseObj obj, EVENT_TYPE nEventType)
        {
            return SendObjectEvent(obj as Unit, nEventType, reqObj.m_nSeqID, SUB_EVENT_TYPE.NONE);
        }

        /// <summary>
        /// Tells the clients about the unit: the event with the unit, the sequence number of the
        /// request it answers (0 for none) and its subtype. The master has no client manager
        /// here, so the event goes to the log.
        /// </summary>
        private RET_TYPE SendObjectEvent(Unit unit, EVENT_TYPE nEventType, int nSeqID, SUB_EVENT_TYPE nSubEventType)
        {
            if (unit == null)
            {
                return RET_TYPE.ERROR;
            }
            EventObj evtObj = new EventObj();
            evtObj.m_nEventType = nEventType;
            evtObj.m_lstData.Add(unit);
            OutputDebugString(TRACE_LEVEL.SUCCESS, "SendObjectEvent", String.Format("{0}/{1} seq {2}: {3} {4} [{5}]", evtObj.m_nEventType, nSubEventType, nSeqID, unit.m_nType, unit.m_nUID, unit.m_strName));
            return RET_TYPE.RET_SUCCESS;
        }

        /// <summary>Sends a device request to the storage server the device belongs to.</summary>
        private RET_TYPE ConnectToDevice(RequestObj reqObj)
        {
            Device device = reqObj.m_lstData[0] as Device;
            if (device == null)
            {
                return RET_TYPE.ERROR;
            }
            reqObj.m_nStorageUID = device.m_nParentPID;
            return RequestToRemoting(reqObj);
        }

        /// <summary>Starts the client manager when one is joined to the hub.</summary>
        private RET_TYPE DoStartClientMan()
        {
            IManInput clientInput = m_MstrSysManager.GetInput(MAN_TYPE.CLIENT_MAN);
            if (clientInput == null)
            {
                OutputDebugString(TRACE_LEVEL.SUCCESS, "DoStartClientMan", "no client manager joined");
                return RET_TYPE.RET_SUCCESS;
            }
            RequestObj reqObj = new RequestObj();
            reqObj.m_nSeqID = m_MstrSysManager.GetNextSeqID();
            reqObj.m_nCommand = REQ_TYPE.SERVICE_START;
            return (clientInput.Request(reqObj) == 0) ? RET_TYPE.RET_SUCCESS : RET_TYPE.ERROR;
        }
        #endregion

        #region Storage settings
        /// <summary>
        /// Counts the activated cameras of each device of the storage into the device's
        /// m_nActivateCameraCount and returns the storage's total.
        /// </summary>
        private int GetActivatedCameraInfo(StorageServer storage)
        {
            int nTotal = 0;
            lock (lockObjList)
            {
                foreach (Unit unit in m_lstObj)
                {
                    Device device = unit as Device;
                    if (device == null || device.m_nParentPID != storage.m_nUID)
                    {
                        continue;
                    }
                    int nCount = 0;
                    foreach (Unit unitCam in m_lstObj)
                    {
                        Camera camera = unitCam as Camera;
                        if (camera != null && camera.m_nParentPID == device.m_nUID && camera.m_bActivated == 1)
                        {
                            nCount++;
                        }
                    }
                    device.m_nActivateCameraCount = nCount;
                    nTotal += nCount;
                }
            }
            return nTotal;
        }

        /// <summary>The number of activated alarm outputs on the devices of the storage.</summary>
        private int GetActivatedAlarmOutInfo(StorageServer storage)
        {
            int nCount = 0;
            lock (lockObjList)
            {
                foreach (Unit unit in m_lstObj)
                {
                    AlarmOut alarmOut = unit as AlarmOut;
                    if (alarmOut == null || alarmOut.m_bActivated != 1)
                    {
                        continue;
                    }
                    Device device = GetUnitFromObjlist(alarmOut.m_nParentPID) as Device;
                    if (device != null && device.m_nParentPID == storage.m_nUID)
                    {
                        nCount++;
                    }
                }
            }
            OutputDebugString(TRACE_LEVEL.SUCCESS, "GetActivatedAlarmOutInfo", String.Format("storage {0}: {1}", storage.m_nUID, nCount));
            return nCount;
        }

        /// <summary>
        /// The longest pre-record time (seconds) a storage with that many activated cameras may
        /// buffer per camera.
        /// </summary>
        private int GetMaxPreRecordTime(int nCameraCount)
        {
            if (nCameraCount <= PRE_RECORD_FULL_CAMERAS)
            {
                return MAX_PRE_RECORD_TIME;
            }
            return Math.Max(1, MAX_PRE_RECORD_TIME * PRE_RECORD_FULL_CAMERAS / nCameraCount);
        }

        /// <summary>
        /// Gives the storage this master's MAC address when the one it holds differs (the master
        /// was replaced or its card changed). Without a master unit there is nothing to compare.
        /// </summary>
        private RET_TYPE UpdateMasterIfChanged(StorageServer storage, bool bConnect)
        {
            List<Unit> lstMaster = new List<Unit>();
            GetUnitListFromObjlist(ref lstMaster, UNIT_TYPE.MASTER_SERVER);
            MasterServer master = (lstMaster.Count > 0) ? lstMaster[0] as MasterServer : null;
            if (master == null || master.m_NetworkInfo.m_lstNicInfo.Count == 0)
            {
                return RET_TYPE.RET_SUCCESS;
            }

            string strMasterMAC = master.m_NetworkInfo.m_lstNicInfo[0].m_strMACAddress;
            if (storage.m_strMasterMAC != strMasterMAC)
            {
                OutputDebugString(TRACE_LEVEL.SUCCESS, "UpdateMasterIfChanged", String.Format("storage {0} master [{1}] -> [{2}] (connect {3})", storage.m_nUID, storage.m_strMasterMAC, strMasterMAC, bConnect));
                storage.m_strMasterMAC = strMasterMAC;
            }
            return RET_TYPE.RET_SUCCESS;
        }

        /// <summary>
        /// The disk setting of a first start: every disk but the system disk records, and no disk
        /// counts as removed.
        /// </summary>
        private void SetDefaultDiskSetting(ref StorageServer storage)
        {
            foreach (DiskInfo disk in storage.m_lstDiskInfo)
            {
                if (disk.m_nDiskStatus != DISK_STATUS.SYSTEM)
                {
                    disk.m_nDiskStatus = DISK_STATUS.RECORD;
                }
            }
            storage.m_RemovedAllocateDisk = DRIVE_INDEX.NONE;
            storage.m_RemovedArchiveDisk = DRIVE_INDEX.NONE;
            storage.m_RemovedRestoreDisk = DRIVE_INDEX.NONE;
        }

        /// <summary>
        /// Keeps each camera's record disks to the recording disks of its storage: a record disk
        /// that is gone moves to the camera's removed record disks, and one of those that records
        /// again moves back.
        /// </summary>
        private void UpdateCameraValidDisk()
        {
            lock (lockObjList)
            {
                foreach (Unit unit in m_lstObj)
                {
                    Camera camera = unit as Camera;
                    if (camera == null)
                    {
                        continue;
                    }
                    Device device = GetUnitFromObjlist(camera.m_nParentPID) as Device;
                    StorageServer storage = (device != null) ? GetStorageFromObjlist(device.m_nParentPID) : null;
                    if (storage == null)
                    {
                        continue;
                    }

                    DRIVE_INDEX validDisk = DRIVE_INDEX.NONE;
                    foreach (DiskInfo disk in storage.m_lstDiskInfo)
                    {
                        if (disk.m_nDiskStatus == DISK_STATUS.RECORD && !String.IsNullOrEmpty(disk.m_strName))
                        {
                            validDisk |= ConvertDiskNameToDriveIndex(disk.m_strName.Substring(0, 1));
                        }
                    }

                    DRIVE_INDEX lostDisk = camera.m_Record.m_RecDisk & ~validDisk;
                    DRIVE_INDEX backDisk = camera.m_Record.m_RemovedRecDisk & validDisk;
                    camera.m_Record.m_RecDisk = (camera.m_Record.m_RecDisk & ~lostDisk) | backDisk;
                    camera.m_Record.m_RemovedRecDisk = (camera.m_Record.m_RemovedRecDisk & ~backDisk) | lostDisk;
                }
            }
        }

        /// <summary>Puts the "Any Address" card (0.0.0.0) first in the storage's system card list when it is missing.</summary>
        private void AddAnyAddressToStorageSysNic(StorageServer storage)
        {
            if (storage.m_SystemCfg.m_lstNicInfo == null)
            {
                storage.m_SystemCfg.m_lstNicInfo = new List<NicInfo>();
            }
            NicInfo anyNic = new NicInfo();
            foreach (NicInfo nic in storage.m_SystemCfg.m_lstNicInfo)
            {
                if (nic.m_strIPAddress == anyNic.m_strIPAddress)
                {
                    return;
                }
            }
            storage.m_SystemCfg.m_lstNicInfo.Insert(0, anyNic);
        }

        /// <summary>"C" (or "c") is DRIVE_INDEX.C; anything but a letter is NONE.</summary>
        private DRIVE_INDEX ConvertDiskNameToDriveIndex(string strDiskName)
        {
            if (String.IsNullOrEmpty(strDiskName))
            {
                return DRIVE_INDEX.NONE;
            }
            char chDrive = Char.ToUpperInvariant(strDiskName[0]);
            if (chDrive < 'A' || chDrive > 'Z')
            {
                return DRIVE_INDEX.NONE;
            }
            return (DRIVE_INDEX)(1 << (chDrive - 'A'));
        }

        /// <summary>The slot of a single drive, 0 for A to 25 for Z; -1 for NONE or several drives.</summary>
        private int ConvertDiskIndexToInt(DRIVE_INDEX diskIdx)
        {
            for (int i = 0; i < 26; i++)
            {
                if (diskIdx == (DRIVE_INDEX)(1 << i))
                {
                    return i;
                }
            }
            return -1;
        }
        #endregion

        #region Debug
        private void OutputDebugString(int nLevel, string strFunction, string strMessage)
        {
            NVRUtil.OutputDebugString(nLevel, this, String.Format("MstrSysMan::{0} {1}", strFunction, strMessage));
        }

        /// <summary>Writes each storage's disks with their status and the removed-disk masks.</summary>
        private void OutputDebugStringStorageDisk(string strTitle)
        {
            List<Unit> lstStorage = new List<Unit>();
            GetUnitListFromObjlist(ref lstStorage, UNIT_TYPE.STORAGE);
            foreach (StorageServer storage in lstStorage)
            {
                string strDisks = "";
                foreach (DiskInfo disk in storage.m_lstDiskInfo)
                {
                    strDisks += String.Format(" {0}{1}", disk.m_strName, disk.m_nDiskStatus);
                }
                OutputDebugString(TRACE_LEVEL.SUCCESS, strTitle, String.Format("storage {0}:{1} / removed allocate [{2}] restore [{3}]", storage.m_nUID, strDisks, storage.m_RemovedAllocateDisk, storage.m_RemovedRestoreDisk));
            }
        }
        #endregion
    }
}
