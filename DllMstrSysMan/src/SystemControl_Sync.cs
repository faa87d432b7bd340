/*
 * Brings storage servers and this master into step when a storage server connects.
 * ConnectToStorages sends a CONNECT_STORAGE request for each storage unit in the object list.
 * OnConnectStorage handles a connect request and OnEventConnectStorage handles a connect event,
 * and both run the same chain: first the disk states are reconciled with the database, then the
 * master's name, record and system settings are copied in while lockObjList is held, then the unit
 * is saved to the object list and the DB, and then SendUnitListInfoToStorage and ConnectToDevices
 * push configuration and device reconnects to the storage. The "DiskDefaultSetting" ini flag is
 * shared between the two handlers, and it is reset to "N" only once a storage's configuration push
 * succeeds.
 */
using System;
using System.Collections.Generic;
using CommonLib;
using CommonLib.Control;
using CommonLib.Units;
using CommonLib.IManager;

namespace DllMstrSysMan
{
    internal partial class SystemControl
    {

        /// <summary>
        /// Loops over every storage unit in the object list and sends each one a CONNECT_STORAGE
        /// request. The first failed request returns ERROR at once, so any storages left in the
        /// list are not contacted. The foreach casts every element to StorageServer, so a STORAGE
        /// entry of another type would throw.
        /// </summary>
        private RET_TYPE ConnectToStorages()
        {
            List<Unit> lstStorage = new List<Unit>();
            GetUnitListFromObjlist(ref lstStorage, UNIT_TYPE.STORAGE);
            foreach (StorageServer unit in lstStorage)
            {
                // The camera count from GetActivatedCameraInfo feeds GetMaxPreRecordTime below, so
                // it must be computed first.
                int nCameraCount = GetActivatedCameraInfo(unit);
                GetActivatedAlarmOutInfo(unit);

                // Get Max PreRec Time
                unit.m_RecordInfo.m_nMaxPreRec = GetMaxPreRecordTime(nCameraCount);
                // An empty reply leaves the unit's file size as it was. A value that is not
                // numeric makes Convert.ToInt32 throw out of this method.
                string reply = MSLib.MSInfo.MSInfoManager.IniReadValue(MSLib.MSInfo.MSInfoManager.CommonSession, "RecFileSize");
                if (reply != "")
                {
                    unit.m_RecordInfo.m_nFileSize = Convert.ToInt32(reply);
                }

                RequestObj reqObj = new RequestObj();
                reqObj.m_nSeqID = m_MstrSysManager.GetNextSeqID();
                reqObj.m_nCommand = REQ_TYPE.CONNECT_STORAGE;
                reqObj.m_nStorageUID = unit.m_nUID;
                // The request carries unit.Copy() rather than the object-list entry itself.
                reqObj.m_lstData.Add(unit.Copy());

                if (RequestToRemoting(reqObj) != RET_TYPE.RET_SUCCESS)
                {
                    return RET_TYPE.ERROR;
                }


            }
            return RET_TYPE.RET_SUCCESS;
        }
        /// <summary>
        /// Handles a CONNECT_STORAGE request whose first data item is the storage's own
        /// StorageServer object. The order matters: UpdateMasterIfChanged runs first, then the disk
        /// sync, then the locked settings copy and object-list update, then the DB write, the
        /// response event, the config push, and finally the device reconnects and broadcasts. Any
        /// failing step returns ERROR, and the steps after it are skipped.
        /// </summary>
        private RET_TYPE OnConnectStorage(RequestObj reqObj)
        {
            Unit unitReq = reqObj.m_lstData[0] as Unit;
            StorageServer storageReq = unitReq as StorageServer;
            // An item that is not a StorageServer makes storageReq null, so the request is
            // rejected before anything is changed.
            if (unitReq == null || storageReq == null)
            {
                return RET_TYPE.ERROR;
            }

            if (UpdateMasterIfChanged(storageReq, true) != RET_TYPE.RET_SUCCESS)
            {
                return RET_TYPE.ERROR;
            }

            OutputDebugStringStorageDisk("OnConnectStorage sync before");
            bool bDiff = false;
            // This runs outside the lock. It rewrites the disk statuses in
            // storageReq.m_lstDiskInfo and the removed-disk masks before the unit is stored.
            if (SyncStorageDiskInfoFromDB(ref storageReq, ref bDiff, true) != RET_TYPE.RET_SUCCESS)
            {
                return RET_TYPE.ERROR;
            }

            // The Sync* calls read the master's copy of this storage from the object list and
            // overwrite fields of the incoming object. Holding lockObjList keeps that read
            // consistent with the UpdateUnitToObjlist write at the end of the block.
            lock (lockObjList)
            {
                if (SyncStorageBasicInfo(storageReq) != RET_TYPE.RET_SUCCESS)
                {
                    return RET_TYPE.ERROR;
                }

                if (SyncStorageRecordInfo(storageReq) != RET_TYPE.RET_SUCCESS)
                {
                    return RET_TYPE.ERROR;
                }

                // Unlike the basic and record syncs, this step fails when the storage has no entry
                // in the object list, which aborts the whole connect.
                if (SyncStorageSystemCfg(storageReq) != RET_TYPE.RET_SUCCESS)
                {
                    return RET_TYPE.ERROR;
                }

                OutputDebugString(TRACE_LEVEL.ERROR, "GetActivatedCameraInfo-OnConnectStorage", "");
                int nCameraCount = GetActivatedCameraInfo(storageReq);
                GetActivatedAlarmOutInfo(storageReq);

                // Get Max PreRec Time
                storageReq.m_RecordInfo.m_nMaxPreRec = GetMaxPreRecordTime(nCameraCount);

                unitReq.AddUnitStatus(UNIT_STATUS.CONNECTED);

                // The comparison ignores case, so "y" also triggers the defaults. Setting bDiff
                // makes SendUnitListInfoToStorage push the disk list as well.
                string settingValue = MSLib.MSInfo.MSInfoManager.IniReadValue(MSLib.MSInfo.MSInfoManager.CommonSession, "DiskDefaultSetting");
                if (string.Equals(settingValue, "Y", StringComparison.OrdinalIgnoreCase))
                {
                    SetDefaultDiskSetting(ref storageReq);
                    bDiff = true;
                }

                if (UpdateUnitToObjlist(unitReq) != RET_TYPE.RET_SUCCESS)
                {
                    return RET_TYPE.ERROR;
                }
            }

            OutputDebugStringStorageDisk("OnConnectStorage sync after");
            UpdateCameraValidDisk();

            if (UpdateUnitToDB(unitReq) != RET_TYPE.RET_SUCCESS)
            {
                return RET_TYPE.ERROR;
            }

            // The response event goes out before the configuration push. A failure here means
            // SendUnitListInfoToStorage and the device reconnects never run.
            if (SendEventWithResponse(reqObj, reqObj.m_lstData[0], EVENT_TYPE.STORAGE_CONNECTED) != RET_TYPE.RET_SUCCESS)
            {
                return RET_TYPE.ERROR;
            }

            if (SendUnitListInfoToStorage(unitReq, bDiff) != RET_TYPE.RET_SUCCESS)
            {
                return RET_TYPE.ERROR;
            }

            // The flag is cleared only after SendUnitListInfoToStorage succeeds. If the push
            // fails, the method returns before this point, the ini value stays "Y", and the
            // defaults are applied again on the next connect.
            if (bDiff)
            {
                MSLib.MSInfo.MSInfoManager.IniWriteValue(MSLib.MSInfo.MSInfoManager.CommonSession, "DiskDefaultSetting", "N");

                NVRUtil.OutputDebugString(TRACE_LEVEL.SUCCESS, this, String.Format("#### MstrSysMan: - Set Default Disk setting on service first start"));
            }

            if (ConnectToDevices(unitReq.m_nUID) != RET_TYPE.RET_SUCCESS)
            {
                return RET_TYPE.ERROR;
            }

            // This rewrites the command on the caller's request object after the response event
            // has already been sent.
            if (reqObj.m_nSubCommand == SUB_REQ_TYPE.GET_LICENSE)
            {
                reqObj.m_nCommand = REQ_TYPE.MODIFY_DATA;
            }

            // Both notifications go to fixed units, the local storage UID and the default admin
            // UID, whatever storage just connected.
            Unit storage = GetUnitFromObjlist(DEF_NETWORK.LOCAL_STORAGE_UID);

            SendObjectEvent(storage, EVENT_TYPE.STORAGE_CONNECTED, 0, SUB_EVENT_TYPE.EVENT_APPLY_CFG);
            Unit user = GetUnitFromObjlist(DEF_NETWORK.DEFAULT_ADMIN_UID);
            SendObjectEvent(user, EVENT_TYPE.STORAGE_CONNECTED, 0, SUB_EVENT_TYPE.EVENT_CONNECTED_USER_ADMIN);

            return RET_TYPE.RET_SUCCESS;
        }
        private RET_TYPE UpdateCameraDiskWhenDiskRemoved(DRIVE_INDEX DiskIdx)
        {
            return RET_TYPE.ERROR;
        }
        private RET_TYPE UpdateCameraDiskWithAddedDisk(DRIVE_INDEX DiskIdx)
        {
            return RET_TYPE.ERROR;
        }

        /// <summary>
        /// Reconciles the disks that the storage reports with the disk records in the database.
        /// Each side is placed in a 26-slot array indexed by drive letter, and the slots are then
        /// compared. If both sides have a disk, the DB status overwrites the reported one. If only
        /// the DB has it, its letter is recorded in a removed mask. If only the storage has it, its
        /// letter is taken back out of those masks. The masks are DRIVE_INDEX bit flags kept on the
        /// storage object, so they carry over between calls on the same object. bDiff is not
        /// changed here.
        /// </summary>
        private RET_TYPE SyncStorageDiskInfoFromDB(ref StorageServer storage, ref bool bDiff, bool bCheckIscsi = true)
        {
            List<BaseObj> lstDiskInfo = new List<BaseObj>();

            DiskInfo[] diskFromDB = new DiskInfo[26];
            DiskInfo[] diskFromStorage = new DiskInfo[26];

            Array.Clear(diskFromDB, 0, 26);
            Array.Clear(diskFromStorage, 0, 26);

            // A failed DB read returns ERROR before either array is built.
            if (GetDiskInfoFromDB(ref lstDiskInfo, storage) != RET_TYPE.RET_SUCCESS)
            {
                return RET_TYPE.ERROR;
            }

            #region build db arry
            foreach (DiskInfo diskTmp in lstDiskInfo)
            {
                // The first character of the disk name is taken as its drive letter; for a name
                // like "E:\" the letter is "E". The two build loops sit outside the try block, so
                // an empty name or an index outside 0–25 throws to the caller instead of returning
                // ERROR_EXCEPTION.
                DRIVE_INDEX diskIdx = ConvertDiskNameToDriveIndex(diskTmp.m_strName.Substring(0, 1));
                int nIdx = ConvertDiskIndexToInt(diskIdx);

                // The database entries, keyed by drive letter.
                diskFromDB[nIdx] = diskTmp;
            }
            #endregion

            #region build storage arry
            foreach (DiskInfo diskTmp in storage.m_lstDiskInfo)
            {
                DRIVE_INDEX diskIdx = ConvertDiskNameToDriveIndex(diskTmp.m_strName.Substring(0, 1));
                int nIdx = ConvertDiskIndexToInt(diskIdx);

                // The disks the storage server reported, keyed the same way. The loop below
                // compares these two arrays slot by slot.
                diskFromStorage[nIdx] = diskTmp;
            }
            #endregion

            try
            {
                for (int dskCnt = 0; dskCnt < 26; dskCnt++)
                {
                    bool bReconnectCam = false;
                    if (diskFromDB[dskCnt] != null && diskFromStorage[dskCnt] != null)
                    {
                        // The database is authoritative for status. For example, if the DB says
                        // REMOVED and the storage reports another status for the same letter, the
                        // storage's entry becomes REMOVED.
                        if (diskFromDB[dskCnt].m_nDiskStatus != diskFromStorage[dskCnt].m_nDiskStatus)
                        {
                            diskFromStorage[dskCnt].m_nDiskStatus = diskFromDB[dskCnt].m_nDiskStatus;
                        }

                        DRIVE_INDEX addedDriveIdx = ConvertDiskNameToDriveIndex(diskFromStorage[dskCnt].m_strName.Substring(0, 1));
                        UpdateCameraDiskWithAddedDisk(addedDriveIdx);
                    }
                    else if (diskFromDB[dskCnt] != null)
                    {
                        DRIVE_INDEX removedDriveIdx = ConvertDiskNameToDriveIndex(diskFromDB[dskCnt].m_strName.Substring(0, 1));

                        // If a disk was in ADDING state in the DB and the storage no longer
                        // reports it, its letter is ORed into m_RemovedAllocateDisk. The third
                        // branch below uses that bit to restore ADDING when the letter shows up
                        // again.
                        if (diskFromDB[dskCnt].m_nDiskStatus == DISK_STATUS.ADDING)
                        {
                            storage.m_RemovedAllocateDisk |= removedDriveIdx;
                            NVRUtil.OutputDebugString(TRACE_LEVEL.SUCCESS, this, String.Format("#### SyncStorageDiskInfoFromDB - because of removed disk [{0}] / apply storage.m_RemovedAllocateDisk[{1}]", removedDriveIdx, storage.m_RemovedAllocateDisk));
                            bReconnectCam = true;
                        }

                        // A missing disk whose DB status is REMOVED goes into the separate
                        // m_RemovedRestoreDisk mask instead.
                        if (diskFromDB[dskCnt].m_nDiskStatus == DISK_STATUS.REMOVED)
                        {
                            storage.m_RemovedRestoreDisk |= removedDriveIdx;
                            NVRUtil.OutputDebugString(TRACE_LEVEL.SUCCESS, this, String.Format("#### SyncStorageDiskInfoFromDB - because of removed disk [{0}] / apply storage.m_RemovedRestoreDisk[{1}]", removedDriveIdx, storage.m_RemovedRestoreDisk));
                            bReconnectCam = true;
                        }


                        if (bReconnectCam == true)
                        {
                            UpdateCameraDiskWhenDiskRemoved(removedDriveIdx);
                        }
                    }
                    else if (diskFromStorage[dskCnt] != null)
                    {
                        // "m_removedAllocationDisk". Because this disk is already removed to the list of "m_removedAllocationDisk", it may be did not change the status as ADDING. 
                        // So, if found it, remove it, and change the status.
                        DRIVE_INDEX addedDriveIdx = ConvertDiskNameToDriveIndex(diskFromStorage[dskCnt].m_strName.Substring(0, 1));

                        // The test checks that every bit of this drive's flag is set in the mask.
                        // If so, the bit is cleared and the disk goes back to ADDING. For example,
                        // with a mask of D|E, a reappearing E leaves only D and sets E's status to
                        // ADDING.
                        if ((storage.m_RemovedAllocateDisk & addedDriveIdx) == addedDriveIdx)
                        {
                            storage.m_RemovedAllocateDisk &= ~addedDriveIdx;
                            NVRUtil.OutputDebugString(TRACE_LEVEL.SUCCESS, this, String.Format("#### SyncStorageDiskInfoFromDB - because of added disk [{0}] / apply storage.m_RemovedAllocateDisk[{1}]", addedDriveIdx, storage.m_RemovedAllocateDisk));
                            diskFromStorage[dskCnt].m_nDiskStatus = DISK_STATUS.ADDING;
                        }

                        // The restore mask is cleared the same way, but the disk's status is left
                        // as the storage reported it.
                        if ((storage.m_RemovedRestoreDisk & addedDriveIdx) == addedDriveIdx)
                        {
                            storage.m_RemovedRestoreDisk &= ~addedDriveIdx;
                            NVRUtil.OutputDebugString(TRACE_LEVEL.SUCCESS, this, String.Format("#### SyncStorageDiskInfoFromDB - because of added disk [{0}] / apply storage.m_RemovedRestoreDisk[{1}]", addedDriveIdx, storage.m_RemovedRestoreDisk));
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // Exceptions inside the comparison loop are logged and reported as
                // ERROR_EXCEPTION, not as ERROR.
                NVRUtil.OutputDebugString(TRACE_LEVEL.ERROR, "SyncStorageDiskInfoFromDB({0})", ex.ToString());
                return RET_TYPE.ERROR_EXCEPTION;
            }

            return RET_TYPE.RET_SUCCESS;
        }

        /// <summary>
        /// Copies the name, description and license key from the master's object-list entry into
        /// the incoming storage object, then normalises its model string. If the storage has no
        /// entry, nothing is copied and SUCCESS is still returned.
        /// </summary>
        private RET_TYPE SyncStorageBasicInfo(StorageServer storageRes)
        {
            StorageServer storageServer = GetUnitFromObjlist(storageRes.m_nUID) as StorageServer;
            if (storageServer != null)
            {
                storageRes.m_strName = storageServer.m_strName;
                storageRes.m_strDescription = storageServer.m_strDescription;
                storageRes.m_strLicenseKeyInfo = storageServer.m_strLicenseKeyInfo;

                SyncStorageModelName(storageRes);
            }

            return RET_TYPE.RET_SUCCESS;
        }

        /// <summary>
        /// Maps one suffixed model string to its base form and leaves every other model as it is.
        /// It always returns SUCCESS.
        /// </summary>
        private RET_TYPE SyncStorageModelName(StorageServer storageRes)
        {
            if (storageRes.m_strModel == "SNS-SF064_SE")
            {
                storageRes.m_strModel = "SNS-SF064";
            }
            return RET_TYPE.RET_SUCCESS;
        }

        /// <summary>
        /// Copies the minimum free space and the event discard duration from the master's entry. A
        /// missing entry leaves both fields unchanged and still counts as success.
        /// </summary>
        private RET_TYPE SyncStorageRecordInfo(StorageServer storageRes)
        {
            StorageServer storageServer = GetUnitFromObjlist(storageRes.m_nUID) as StorageServer;
            if (storageServer != null)
            {
                storageRes.m_RecordInfo.m_nMinFreeSpace = storageServer.m_RecordInfo.m_nMinFreeSpace;
                storageRes.m_RecordInfo.m_nFSEventDiscardDuration = storageServer.m_RecordInfo.m_nFSEventDiscardDuration;
            }

            return RET_TYPE.RET_SUCCESS;
        }

        /// <summary>
        /// Copies the restart schedule and the event discard duration from the master's entry, then
        /// calls AddAnyAddressToStorageSysNic on the incoming object. It returns ERROR when the
        /// storage is not in the object list.
        /// </summary>
        private RET_TYPE SyncStorageSystemCfg(CommonLib.Units.StorageServer storageRes)
        {
            StorageServer storageServer = GetUnitFromObjlist(storageRes.m_nUID) as StorageServer;
            if (storageServer == null)
            {
                return RET_TYPE.ERROR;
            }

            storageRes.m_SystemCfg.m_bUseSysRestart = storageServer.m_SystemCfg.m_bUseSysRestart;
            storageRes.m_SystemCfg.m_nSysRestartDuration = storageServer.m_SystemCfg.m_nSysRestartDuration;
            storageRes.m_SystemCfg.m_tSysRestartTime = storageServer.m_SystemCfg.m_tSysRestartTime;
            storageRes.m_SystemCfg.m_nEventDiscardDuration = storageServer.m_SystemCfg.m_nEventDiscardDuration;

            AddAnyAddressToStorageSysNic(storageRes);
            return RET_TYPE.RET_SUCCESS;
        }

        /// <summary>
        /// Handles a storage-connected event with the same sequence as OnConnectStorage, with these
        /// differences: it starts the client manager before syncing, tags the unit with
        /// STORAGE_CONNECTED instead of sending a response event, and finally sends the local
        /// storage an SSL configuration request.
        /// </summary>
        private RET_TYPE OnEventConnectStorage(EventObj eventObj)
        {
            Unit unitReq = eventObj.m_lstData[0] as Unit;
            StorageServer storageReq = unitReq as StorageServer;
            if (unitReq == null || storageReq == null)
            {
                return RET_TYPE.ERROR;
            }

            if (UpdateMasterIfChanged(storageReq, true) != RET_TYPE.RET_SUCCESS)
            {
                return RET_TYPE.ERROR;
            }

            // DoStartClientMan runs after UpdateMasterIfChanged succeeds and before the disk sync,
            // so it still runs even if a later step fails.
            DoStartClientMan();

            OutputDebugStringStorageDisk("OnEventConnectStorage sync before");
            bool bDiff = false;
            if (SyncStorageDiskInfoFromDB(ref storageReq, ref bDiff, true) != RET_TYPE.RET_SUCCESS)
            {
                return RET_TYPE.ERROR;
            }

            lock (lockObjList)
            {
                if (SyncStorageBasicInfo(storageReq) != RET_TYPE.RET_SUCCESS)
                {
                    return RET_TYPE.ERROR;
                }

                if (SyncStorageRecordInfo(storageReq) != RET_TYPE.RET_SUCCESS)
                {
                    return RET_TYPE.ERROR;
                }

                if (SyncStorageSystemCfg(storageReq) != RET_TYPE.RET_SUCCESS)
                {
                    return RET_TYPE.ERROR;
                }

                OutputDebugString(TRACE_LEVEL.ERROR, "GetActivatedCameraInfo-OnEventConnectStorage", "");
                int nCameraCount = GetActivatedCameraInfo(storageReq);
                GetActivatedAlarmOutInfo(storageReq);

                // Get Max PreRec Time
                storageReq.m_RecordInfo.m_nMaxPreRec = GetMaxPreRecordTime(nCameraCount);

                unitReq.AddUnitStatus(UNIT_STATUS.CONNECTED);

                string settingValue = MSLib.MSInfo.MSInfoManager.IniReadValue(MSLib.MSInfo.MSInfoManager.CommonSession, "DiskDefaultSetting");
                if (string.Equals(settingValue, "Y", StringComparison.OrdinalIgnoreCase))
                {
                    SetDefaultDiskSetting(ref storageReq);
                    bDiff = true;
                }

                if (UpdateUnitToObjlist(unitReq) != RET_TYPE.RET_SUCCESS)
                {
                    return RET_TYPE.ERROR;
                }
            }

            OutputDebugStringStorageDisk("OnEventConnectStorage sync after");
            UpdateCameraValidDisk();

            if (UpdateUnitToDB(unitReq) != RET_TYPE.RET_SUCCESS)
            {
                return RET_TYPE.ERROR;
            }

            // The event type is stamped on the unit before the config push, so every unit sent
            // afterwards carries STORAGE_CONNECTED.
            unitReq.m_nEventType = EVENT_TYPE.STORAGE_CONNECTED;

            // Send Storage's Info to Storage
            if (SendUnitListInfoToStorage(unitReq, bDiff) != RET_TYPE.RET_SUCCESS)
            {
                return RET_TYPE.ERROR;
            }


            if (bDiff)
            {
                MSLib.MSInfo.MSInfoManager.IniWriteValue(MSLib.MSInfo.MSInfoManager.CommonSession, "DiskDefaultSetting", "N");

                NVRUtil.OutputDebugString(TRACE_LEVEL.SUCCESS, this, String.Format("#### MstrSysMan: - Set Default Disk setting on service first start"));
            }

            RequestObj reqObj = new RequestObj();
            reqObj.m_nSeqID = m_MstrSysManager.GetNextSeqID();
            reqObj.m_lstData.Add(unitReq);

            if (ConnectToDevices(unitReq.m_nUID) != RET_TYPE.RET_SUCCESS)
            {
                return RET_TYPE.ERROR;
            }

            Unit storage = GetUnitFromObjlist(DEF_NETWORK.LOCAL_STORAGE_UID);
            SendObjectEvent(storage, EVENT_TYPE.STORAGE_CONNECTED, 0, SUB_EVENT_TYPE.EVENT_APPLY_CFG);
            Unit user = GetUnitFromObjlist(DEF_NETWORK.DEFAULT_ADMIN_UID);
            SendObjectEvent(user, EVENT_TYPE.STORAGE_CONNECTED, 0, SUB_EVENT_TYPE.EVENT_CONNECTED_USER_ADMIN);

            CommonLib.Units.SSLConfig sslReq = new CommonLib.Units.SSLConfig();
            // Only an exact "Y" enables SSL here. This check is case-sensitive, unlike the
            // DiskDefaultSetting check above, so "y" sends use_ssl = 0.
            string reply = MSLib.MSInfo.MSInfoManager.IniReadValue(MSLib.MSInfo.MSInfoManager.CommonSession, "SSLEnable");
            if (reply == "Y")
            {
                sslReq.use_ssl = 1;
            }
            else
            {
                sslReq.use_ssl = 0;
            }

            RequestObj reqsslObj = new RequestObj();
            reqsslObj.m_nCommand = REQ_TYPE.SSL_CONFIG;
            // The SSL request always targets the local storage UID, not the storage that raised
            // the event, and no sequence ID is set on it.
            reqsslObj.m_nStorageUID = DEF_NETWORK.LOCAL_STORAGE_UID;
            reqsslObj.m_lstData.Add(sslReq);

            if (RequestToRemoting(reqsslObj) != RET_TYPE.RET_SUCCESS)
            {
                return RET_TYPE.ERROR;
            }


            return RET_TYPE.RET_SUCCESS;
        }

        /// <summary>
        /// Pushes the master's configuration to one storage as a series of requests in a fixed
        /// order: users, user roles, disk info, the disk list when bDiskDiff is set, camera maps,
        /// and event actions. Each list is sent only if it is non-empty. The first failed request
        /// returns ERROR, and the requests after it are skipped.
        /// </summary>
        private RET_TYPE SendUnitListInfoToStorage(Unit unit, bool bDiskDiff)
        {
            List<Unit> lstUsers = new List<Unit>();
            GetUnitListFromObjlist(ref lstUsers, UNIT_TYPE.USER);
            if (lstUsers.Count > 0)
            {
                RequestObj reqObj = new RequestObj();
                reqObj.m_nSeqID = m_MstrSysManager.GetNextSeqID();
                reqObj.m_nCommand = REQ_TYPE.LOAD_CFG;
                reqObj.m_nSubCommand = SUB_REQ_TYPE.LOAD_CFG_USER_INFO;
                reqObj.m_nStorageUID = unit.m_nUID;
                foreach (Unit user in lstUsers)
                {
                    reqObj.m_lstData.Add(user);
                }

                if (RequestToRemoting(reqObj) != RET_TYPE.RET_SUCCESS)
                {
                    return RET_TYPE.ERROR;
                }
            }

            List<Unit> lstUserRoles = new List<Unit>();
            GetUnitListFromObjlist(ref lstUserRoles, UNIT_TYPE.USER_ROLE);
            if (lstUserRoles.Count > 0)
            {
                RequestObj reqObj = new RequestObj();
                reqObj.m_nSeqID = m_MstrSysManager.GetNextSeqID();
                reqObj.m_nCommand = REQ_TYPE.LOAD_CFG;
                reqObj.m_nSubCommand = SUB_REQ_TYPE.LOAD_CFG_USER_ROLE_INFO;
                reqObj.m_nStorageUID = unit.m_nUID;
                foreach (Unit userrole in lstUserRoles)
                {
                    reqObj.m_lstData.Add(userrole);
                }

                if (RequestToRemoting(reqObj) != RET_TYPE.RET_SUCCESS)
                {
                    return RET_TYPE.ERROR;
                }
            }

            List<Unit> lstDiskInfos = new List<Unit>();
            GetUnitListFromObjlist(ref lstDiskInfos, UNIT_TYPE.DISK_INFO);
            if (lstDiskInfos.Count > 0)
            {
                RequestObj reqObj = new RequestObj();
                reqObj.m_nSeqID = m_MstrSysManager.GetNextSeqID();
                reqObj.m_nCommand = REQ_TYPE.LOAD_CFG;
                reqObj.m_nSubCommand = SUB_REQ_TYPE.LOAD_CFG_DISK_INFO;
                reqObj.m_nStorageUID = unit.m_nUID;
                foreach (Unit diskInfo in lstDiskInfos)
                {
                    // Each disk entry is re-parented to the target storage's UID before it is
                    // added to the request.
                    diskInfo.m_nParentPID = unit.m_nUID;
                    reqObj.m_lstData.Add(diskInfo);
                }
                if (RequestToRemoting(reqObj) != RET_TYPE.RET_SUCCESS)
                {
                    return RET_TYPE.ERROR;
                }

            }

            // Send DisksystemInfo only if disk is changed
            if (bDiskDiff == true)
            {
                RequestObj reqObj = new RequestObj();
                reqObj.m_nSeqID = m_MstrSysManager.GetNextSeqID();
                reqObj.m_nCommand = REQ_TYPE.MODIFY_DATA;
                reqObj.m_nSubCommand = SUB_REQ_TYPE.SET_DISK_INFO_LIST;
                reqObj.m_nStorageUID = unit.m_nUID;
                StorageServer stServer = unit as StorageServer;
                if (stServer == null)
                {
                    return RET_TYPE.ERROR;
                }

                foreach (DiskInfo diskInfo in stServer.m_lstDiskInfo)
                {
                    reqObj.m_lstData.Add(diskInfo);
                }

                if (RequestToRemoting(reqObj) != RET_TYPE.RET_SUCCESS)
                {
                    return RET_TYPE.ERROR;
                }
            }

            List<Unit> lstCameraMaps = new List<Unit>();
            GetUnitListFromObjlist(ref lstCameraMaps, UNIT_TYPE.CAMERA_MAP);
            if (lstCameraMaps.Count > 0)
            {
                RequestObj reqObj = new RequestObj();
                reqObj.m_nSeqID = m_MstrSysManager.GetNextSeqID();
                reqObj.m_nCommand = REQ_TYPE.LOAD_CFG;
                // Camera maps and event actions use the LOAD_CFG command with SET_* sub-commands,
                // unlike the LOAD_CFG_* sub-commands used above.
                reqObj.m_nSubCommand = SUB_REQ_TYPE.SET_CAMERA_MAP_INFO_LIST;
                reqObj.m_nStorageUID = unit.m_nUID;
                foreach (Unit camMap in lstCameraMaps)
                {
                    reqObj.m_lstData.Add(camMap);
                }

                if (RequestToRemoting(reqObj) != RET_TYPE.RET_SUCCESS)
                {
                    return RET_TYPE.ERROR;
                }
            }

            List<Unit> lstEventActions = new List<Unit>();
            GetUnitListFromObjlist(ref lstEventActions, UNIT_TYPE.EVENT_ACTION);
            if (lstEventActions.Count > 0)
            {
                RequestObj reqObj = new RequestObj();
                reqObj.m_nSeqID = m_MstrSysManager.GetNextSeqID();
                reqObj.m_nCommand = REQ_TYPE.LOAD_CFG;
                reqObj.m_nSubCommand = SUB_REQ_TYPE.SET_EVENT_ACTION_INFO_LIST;
                reqObj.m_nStorageUID = unit.m_nUID;
                foreach (Unit eventAction in lstEventActions)
                {
                    reqObj.m_lstData.Add(eventAction);
                }

                if (RequestToRemoting(reqObj) != RET_TYPE.RET_SUCCESS)
                {
                    return RET_TYPE.ERROR;
                }
            }

            return RET_TYPE.RET_SUCCESS;
        }

        /// <summary>
        /// Collects PTZ, fixed, DIDO and sensor camera units into one list. For each device that
        /// belongs to this storage and has at least one activated camera, it marks the device for
        /// reconnect and sends a RECONNECT_DEVICE request. Results from each device do not affect
        /// the return value, which is always SUCCESS.
        /// </summary>
        private RET_TYPE ConnectToDevices(uint storageUID)
        {
            List<Unit> lstDevices = new List<Unit>();
            GetUnitListFromObjlist(ref lstDevices, UNIT_TYPE.PTZ_CAMERA);
            GetUnitListFromObjlist(ref lstDevices, UNIT_TYPE.FIXED_CAMERA);
            GetUnitListFromObjlist(ref lstDevices, UNIT_TYPE.DIDO);
            GetUnitListFromObjlist(ref lstDevices, UNIT_TYPE.SENSOR_CAMERA);

            foreach (Unit device in lstDevices)
            {
                // The cast to Device assumes that every unit of these four types derives from
                // Device; any other type would throw here.
                if (device.m_nParentPID == storageUID && ((Device)device).m_nActivateCameraCount > 0)
                {
                    ((Device)device).m_bReconnect = true;

                    RequestObj reqObj = new RequestObj();
                    reqObj.m_nSeqID = m_MstrSysManager.GetNextSeqID();
                    reqObj.m_nCommand = REQ_TYPE.GET_ACTIVE_DEVICE_STREAM_CNT;
                    reqObj.m_nSubCommand = SUB_REQ_TYPE.RECONNECT_DEVICE;

                    reqObj.m_lstData.Add(device);

                    ConnectToDevice(reqObj);
                }
            }
            return RET_TYPE.RET_SUCCESS;
        }
    }
}
