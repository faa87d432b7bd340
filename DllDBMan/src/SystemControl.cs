/*
 * Runs database requests from callers through one shared ADO adapter, turning each request's query
 * mode into one or more adapter calls. Request takes lockDBMan and dispatches through a large
 * switch. Composite modes go to private helpers that first write or read the main row and then its
 * link rows: disks, schedule lines, camera alarm-ins, user-group cameras, and archiving cameras
 * and tasks. File-event modes open the database file named in the request, run one operation and
 * disconnect, which also clears the flag read by IsConnect. A timer started in the constructor
 * fires every five seconds and, once an hour has passed, calls IsDBFiles for the master and
 * storage types. Most helpers return RET_FATAL_ERROR at the first failing adapter call and leave
 * earlier writes in place.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using CommonLib;
using CommonLib.Control;
using CommonLib.Units;

using MSLib.MSInfo;
using System.Linq;

namespace DllDBMan
{
    /// <summary>
    /// Holds the adapter, the timer and the lock object. Only Request and the two Compact methods
    /// take the lock, so CreateDB, StartService, Connect, Disconnect and the timer callback run
    /// without it.
    /// </summary>
    class SystemControl
    {
        /// <summary>
        /// Static, so every SystemControl shares one adapter. Each constructor call replaces it
        /// with a new OLEDBAdapter, and all instances then use the newest one.
        /// </summary>
        private static ADOManager m_ADOMan;
        /// <summary>
        /// Time of the last hourly file check. It starts at construction, so the first check
        /// happens about an hour after the object is created.
        /// </summary>
        private DateTime m_CompactTime = DateTime.Now;

        /// <summary>
        /// Milliseconds in one hour, 1000 × 60 × 60 = 3,600,000, compared against elapsed
        /// milliseconds in OnTimer. The L suffix makes the product long.
        /// </summary>
        private static long i64HOUR = 1000L * 60 * 60;

        private DateTime m_RequestTime;
        /// <summary>
        /// Calls OnTimer on a thread-pool thread. StopService disposes it and sets it to null.
        /// </summary>
        private Timer m_Timer;

        /// <summary>
        /// Result of the last Connect or Disconnect made through this class, including the ones
        /// Request makes for file modes.
        /// </summary>
        private bool m_bConnect;

        // RequestDBObj를 Request하는 부분에서는 Locking을 걸어준다.
        private object lockDBMan = new object();

        /// <summary>
        /// Creates the adapter and starts the timer at once, so OnTimer runs even before
        /// StartService is called.
        /// </summary>
        public SystemControl()
        {
            m_ADOMan = new OLEDBAdapter();
            m_Timer = new Timer(new TimerCallback(OnTimer));
            // First callback after 1000 ms, then one every 5000 ms. The hourly threshold in
            // OnTimer decides whether a callback does any work.
            m_Timer.Change(1000, 1000 * 5);
        }

        /// <summary>
        /// On success the adapter's DBName is set to the fixed "MS_DB", whatever path was given.
        /// Any failure code from the adapter becomes RET_FATAL_ERROR.
        /// </summary>
        public RET_TYPE CreateDBWithFullPath(string strDBFullPath)
        {
            if (m_ADOMan.CreateDBWithFullPath(strDBFullPath).Equals(RET_TYPE.RET_SUCCESS))
            {
                m_ADOMan.DBName = "MS_DB";
                return RET_TYPE.RET_SUCCESS;
            }
            return RET_TYPE.RET_FATAL_ERROR;
        }

        /// <summary>
        /// Works like CreateDBWithFullPath, but DBName becomes the name passed in. DBName is left
        /// unchanged when creation fails.
        /// </summary>
        public RET_TYPE CreateDB(string strDBName)
        {
            if (m_ADOMan.CreateDB(strDBName).Equals(RET_TYPE.RET_SUCCESS))
            {
                m_ADOMan.DBName = strDBName;
                return RET_TYPE.RET_SUCCESS;
            }
            return RET_TYPE.RET_FATAL_ERROR;
        }

        public RET_TYPE isDBBackupCheck()
        {
            return RET_TYPE.RET_FATAL_ERROR;
        }

        /// <summary>
        /// The adapter's own result is not inspected, so this always reports RET_SUCCESS.
        /// </summary>
        public RET_TYPE StartService()
        {
            m_ADOMan.StartService();
            return RET_TYPE.RET_SUCCESS;
        }
        
        /// <summary>
        /// The null check and the reset let StopService run more than once without touching a
        /// disposed timer. Disposing the timer first stops new hourly checks from being scheduled
        /// before the adapter is stopped.
        /// </summary>
        public RET_TYPE StopService()
        {
            if (m_Timer != null)
            {
                m_Timer.Dispose();
            }
            m_Timer = null;
            m_ADOMan.StopService();
            return RET_TYPE.RET_SUCCESS;
        }

        /// <summary>
        /// Runs on every tick without taking lockDBMan. Elapsed ticks divided by 10,000 give
        /// milliseconds, since one tick is 100 ns. For example, 61 minutes give 3,660,000 ms, which
        /// is above i64HOUR, so both file checks run and the clock restarts.
        /// </summary>
        private void OnTimer(object stateInfo)
        {
            Int64 elapsedTime = (DateTime.Now - m_CompactTime).Ticks / 10000;
            if (elapsedTime > i64HOUR)
            {
                // Reset before the checks, so the next interval is measured from the start of this
                // one.
                m_CompactTime = DateTime.Now;
                m_ADOMan.IsDBFiles((int)DB_TYPE.DB_TYPE_MASTER);
                m_ADOMan.IsDBFiles((int)DB_TYPE.DB_TYPE_STORAGE);
            }
        }

        /// <summary>
        /// Reads the flag only; the database is not contacted. After any file-mode Request the flag
        /// is false, because those modes end with Disconnect.
        /// </summary>
        public bool IsConnect()
        {
            return m_bConnect;
        }

        /// <summary>
        /// The flag mirrors the adapter's result, so a failed connect also clears an earlier
        /// connected state.
        /// </summary>
        public RET_TYPE Connect()
        {
            RET_TYPE enRetType = m_ADOMan.Connect();

            if (enRetType == RET_TYPE.RET_SUCCESS)
                m_bConnect = true;
            else
                m_bConnect = false;

            return enRetType;
        }

        /// <summary>
        /// Same flag handling as Connect(), for a database file given by full path. Request uses
        /// this overload for file-event modes.
        /// </summary>
        public RET_TYPE Connect(string strFullPathDB)
        {
            RET_TYPE enRetType = m_ADOMan.Connect(strFullPathDB);

            if (enRetType == RET_TYPE.RET_SUCCESS)
                m_bConnect = true;
            else
                m_bConnect = false;

            return enRetType;
        }

        /// <summary>
        /// The flag is cleared before the adapter is called, so it reads false even when the
        /// adapter's disconnect fails.
        /// </summary>
        public RET_TYPE Disconnect()
        {
            m_bConnect = false;
            return m_ADOMan.Disconnect();
        }

        /// <summary>
        /// Holds lockDBMan so compaction cannot overlap a Request. The adapter's result is dropped
        /// and RET_SUCCESS is always returned.
        /// </summary>
        public RET_TYPE Compact()
        {
            lock (lockDBMan)
            {
                m_ADOMan.CompactDB();
            }  
            return RET_TYPE.RET_SUCCESS;
        }

        /// <summary>
        /// Same as Compact() for an explicit file path, again reporting RET_SUCCESS whatever the
        /// adapter returns.
        /// </summary>
        public RET_TYPE Compact(string strFullPathDB)
        {
            lock (lockDBMan)
            {
                m_ADOMan.CompactDB(strFullPathDB);
            }

            return RET_TYPE.RET_SUCCESS;
        }

        /// <summary>
        /// Single entry point for database work. The query mode in reqDBObj picks the adapter call,
        /// m_qryObj carries the input object, and m_lstData or other fields of reqDBObj receive
        /// results. The whole dispatch runs under lockDBMan, so requests from different threads run
        /// one at a time. A mode not listed in the switch falls through and returns RET_SUCCESS
        /// without touching the database.
        /// </summary>
        public RET_TYPE Request(ref RequestDBObj reqDBObj)
        {
            RET_TYPE enRetType = RET_TYPE.RET_SUCCESS;
            lock (lockDBMan)
            {
                // Local alias for the shared adapter. The private helpers called below use
                // m_ADOMan directly, which is the same object.
                ADOManager sqlMan = m_ADOMan;
                m_RequestTime = DateTime.Now;
                switch (reqDBObj.m_nQryMode)
                {
                    // File-event modes open the file named by m_strFullPathDB, run one operation
                    // and disconnect. Connect's return value is not passed back; only the
                    // operation's result is. Because Disconnect clears m_bConnect, IsConnect
                    // reports false after these modes.
                    case QUERY_MODE.QM_FILE_WRITE_HOUR:
                        Connect(reqDBObj.m_strFullPathDB);
                        enRetType = sqlMan.InsertRecordEvent(ref reqDBObj.m_qryObj);
                        Disconnect();
                        break;
                    case QUERY_MODE.QM_SELECT_FILE_OP_LIST:
                        Connect(reqDBObj.m_strFullPathDB);

                        // When m_lstQryObj has entries, the whole request goes to the adapter's
                        // overload. Otherwise the single m_qryObj is the filter and results go to
                        // m_lstData.
                        if (reqDBObj.m_lstQryObj.Count > 0)
                        {
                            enRetType = sqlMan.SelectRecordEvent(ref reqDBObj);
                        }
                        else
                        {
                            enRetType = sqlMan.SelectRecordEvent(ref reqDBObj.m_qryObj, ref reqDBObj.m_lstData);
                        }
                        Disconnect();
                        break;
                    case QUERY_MODE.QM_FILE_OP:
                        Connect(reqDBObj.m_strFullPathDB);
                        enRetType = sqlMan.UpdateRecordEvent(ref reqDBObj.m_qryObj, ref reqDBObj.m_nUpdateCount);
                        Disconnect();
                        break;
                    case QUERY_MODE.QM_DELETE_FILE_OP_ALL:
                        Connect(reqDBObj.m_strFullPathDB);
                        enRetType = sqlMan.DeleteRecordEvent(ref reqDBObj.m_qryObj);
                        Disconnect();
                        break;
                    // These four modes share one adapter call. The mode is passed along so the
                    // adapter can tell them apart.
                    case QUERY_MODE.QM_SELECT_SYSTEMROOT:
                    case QUERY_MODE.QM_SELECT_VMS_SERVER:
                    case QUERY_MODE.QM_SELECT_CONTROLLER:
                    case QUERY_MODE.QM_SELECT_GPS_SERVER:
                        enRetType = sqlMan.SelectSystemRoot(ref reqDBObj.m_lstData, reqDBObj.m_qryObj, reqDBObj.m_nQryMode);
                        break;
                    case QUERY_MODE.QM_SELECT_MASTER_SERVER_LIST:
                        enRetType = sqlMan.SelectMasterServerList(ref reqDBObj.m_lstData, reqDBObj.m_qryObj, reqDBObj.m_nQryMode);
                        break;
                    case QUERY_MODE.QM_SELECT_STORAGE_SERVER_LIST:
                        // Storage servers, cameras, schedules and user groups go through helpers
                        // that also load each row's linked records.
                        enRetType = SelectStorageServerList(ref reqDBObj);
                        break;
                    case QUERY_MODE.QM_SELECT_DEVICE_LIST:
                        enRetType = sqlMan.SelectDeviceList(ref reqDBObj.m_lstData, reqDBObj.m_qryObj, reqDBObj.m_nQryMode);
                        break;
                    case QUERY_MODE.QM_SELECT_CAMERA_LIST:
                        enRetType = SelectCameraList(ref reqDBObj);
                        break;
                    case QUERY_MODE.QM_SELECT_ALARM_IN_LIST:
                        enRetType = sqlMan.SelectAlarmInList(ref reqDBObj.m_lstData, reqDBObj.m_qryObj, reqDBObj.m_nQryMode);
                        break;
                    case QUERY_MODE.QM_SELECT_ALARM_OUT_LIST:
                        enRetType = sqlMan.SelectAlarmOutList(ref reqDBObj.m_lstData, reqDBObj.m_qryObj, reqDBObj.m_nQryMode);
                        break;
                    case QUERY_MODE.QM_SELECT_VIDEO_LIST:
                        enRetType = sqlMan.SelectVideoList(ref reqDBObj.m_lstData, reqDBObj.m_qryObj, reqDBObj.m_nQryMode);
                        break;
                    case QUERY_MODE.QM_SELECT_SCHEDULE_LIST:
                        enRetType = SelectScheduleList(ref reqDBObj);
                        break;
                    case QUERY_MODE.QM_SELECT_HOLIDAY_LIST:
                        enRetType = sqlMan.SelectHolidayList(ref reqDBObj.m_lstData, reqDBObj.m_qryObj, reqDBObj.m_nQryMode);
                        break;
                    case QUERY_MODE.QM_SELECT_USER_GROUP_AND_USER_LIST:
                        enRetType = SelectUserGroupAndUserList(ref reqDBObj);
                        break;
                    case QUERY_MODE.QM_SELECT_STORAGE_DISK_LIST_WITH_UID:
                        enRetType = sqlMan.SelectStorageDiskWithSUID(ref reqDBObj.m_lstData, reqDBObj.m_qryObj, reqDBObj.m_nQryMode);
                        break;
                    case QUERY_MODE.QM_SELECT_ARB_LIST:
                        enRetType = sqlMan.SelectARBList(ref reqDBObj.m_lstData, reqDBObj.m_qryObj, reqDBObj.m_nQryMode);
                        break;

                    // All these creates use the two-step insert in CreateUnit; the request mode
                    // selects the second, type-specific insert.
                    case QUERY_MODE.QM_CREATE_VMS_SERVER:
                    case QUERY_MODE.QM_CREATE_MASTER_SERVER:
                    case QUERY_MODE.QM_CREATE_STORAGE_SERVER:
                    case QUERY_MODE.QM_CREATE_CAMERA:
                    case QUERY_MODE.QM_CREATE_ALARM_IN:
                    case QUERY_MODE.QM_CREATE_ALARM_OUT:
                    case QUERY_MODE.QM_CREATE_SCHEDULE_RECORD:
                    case QUERY_MODE.QM_CREATE_HOLIDAY_RECORD:
                    case QUERY_MODE.QM_CREATE_CONTROLLER:
                    case QUERY_MODE.QM_CREATE_GPS_SERVER:
                        enRetType = CreateUnit(ref reqDBObj);
                        break;
                    case QUERY_MODE.QM_CREATE_SCHEDULE_RECORD_BUNDLE:
                        enRetType = CreateSchedule(ref reqDBObj);
                        break;
                    case QUERY_MODE.QM_CREATE_USERGROUP:
                        enRetType = CreateUserGroup(ref reqDBObj);
                        break;

                    case QUERY_MODE.QM_CREATE_ESB:
                        enRetType = InsertESB(ref reqDBObj);
                        break;

                    // Generic two-step update. Types with link rows (user groups, cameras, storage
                    // and schedules) use their own helpers below.
                    case QUERY_MODE.QM_UPDATE_VMS_SERVER_INFO:
                    case QUERY_MODE.QM_UPDATE_MASTER_SERVER_INFO:
                    case QUERY_MODE.QM_UPDATE_ALARM_IN_INFO:
                    case QUERY_MODE.QM_UPDATE_ALARM_OUT_INFO:
                    case QUERY_MODE.QM_UPDATE_HOLIDAY_INFO:
                    case QUERY_MODE.QM_UPDATE_CONTROLLER_INFO:
                    case QUERY_MODE.QM_UPDATE_USER:
                    case QUERY_MODE.QM_UPDATE_VIDEO:
                    case QUERY_MODE.QM_UPDATE_GPS:
                        enRetType = UpdateUnit(ref reqDBObj);
                        break;
                    case QUERY_MODE.QM_UPDATE_USERGROUP_INFO:
                        enRetType = UpdateUserGroup(ref reqDBObj);
                        break;
                    case QUERY_MODE.QM_UPDATE_CAMERA_INFO:
                        enRetType = UpdateCamera(ref reqDBObj);
                        break;
                    case QUERY_MODE.QM_UPDATE_STORAGE_INFO:
                        enRetType = UpdateStorage(ref reqDBObj);
                        break;
                    case QUERY_MODE.QM_UPDATE_SCHEDULE_INFO:
                        enRetType = UpdateSchedule(ref reqDBObj);
                        break;

                    case QUERY_MODE.QM_UPDATE_ESB:
                        enRetType = UpdateESB(ref reqDBObj);
                        break;

                    // Each of these deletes by the UID in m_qryObj through the same adapter call,
                    // whatever the unit type.
                    case QUERY_MODE.QM_DELETE_VMS_SERVER:
                    case QUERY_MODE.QM_DELETE_MASTER_SERVER_INFO:
                    case QUERY_MODE.QM_DELETE_STORAGE_SERVER:
                    case QUERY_MODE.QM_DELETE_CAMERA:
                    case QUERY_MODE.QM_DELETE_ALARM_IN:
                    case QUERY_MODE.QM_DELETE_ALARM_OUT:
                    case QUERY_MODE.QM_DELETE_SCHEDULE_RECORD:
                    case QUERY_MODE.QM_DELETE_HOLIDAY_RECORD:
                    case QUERY_MODE.QM_DELETE_CONTROLLER:
                    case QUERY_MODE.QM_DELETE_USER:
                    case QUERY_MODE.QM_DELETE_USERGROUP:
                    case QUERY_MODE.QM_DELETE_GPS_SERVER:
                        enRetType = sqlMan.DeleteUnitWithUID(reqDBObj.m_qryObj);
                        break;
                    case QUERY_MODE.QM_DELETE_UNIT_WITH_STATUS:
                        enRetType = sqlMan.DeleteUnitWithStatus(reqDBObj.m_qryObj);
                        break;
                    case QUERY_MODE.QM_DELETE_UNIT_WITH_TYPE:
                        enRetType = sqlMan.DeleteUnitWithType(reqDBObj.m_qryObj);
                        break;
                    // Both modes act on the whole database while the lock is held.
                    case QUERY_MODE.QM_DELETE_INIT_DB:
                        enRetType = sqlMan.Initialize();
                        break;
                    case QUERY_MODE.QM_DELETE_ALL_DATA:
                        enRetType = sqlMan.DeleteAll();
                        break;

                    // 해당 StorageServer의 LocalDisk 정보를 삭제
                    case QUERY_MODE.QM_DELETE_STORAGE_DISK_WITH_UID_NAME:
                        enRetType = sqlMan.DeleteStorageDiskWithSUIDName(reqDBObj.m_qryObj);
                        break;
                    // 해당 StorageServer의 NetworkDisk 정보를 삭제
                    case QUERY_MODE.QM_DELETE_NETWORK_DISK_WITH_UID_NAME:
                        enRetType = sqlMan.DeleteNetworkDiskWithSUIDName(reqDBObj.m_qryObj);
                        break;
                    // 해당 StorageServer의 NetworkDisk 정보를 추가, 변경
                    case QUERY_MODE.QM_INSERT_STORAGE_DISK_NETWORK_INFO:
                        // Unlike CreateUnit, these network-disk modes call the adapter once with
                        // the request mode and skip the common-index step.
                        enRetType = sqlMan.InsertUnit(ref reqDBObj.m_qryObj, reqDBObj.m_nQryMode);
                        break;
                    case QUERY_MODE.QM_UPDATE_STORAGE_DISK_NETWORK_INFO:
                        enRetType = sqlMan.UpdateUnit(reqDBObj.m_qryObj, reqDBObj.m_nQryMode);
                        break;

                    case QUERY_MODE.QM_DELETE_ARB:
                        enRetType = sqlMan.DeleteARB(reqDBObj.m_qryObj);
                        break;
                    case QUERY_MODE.QM_DELETE_ARB_TIMELINE:
                        enRetType = sqlMan.DeleteARBTimeline(reqDBObj.m_qryObj);
                        break;
                    case QUERY_MODE.QM_DELETE_ARB_ALL_TIMELINE:
                        enRetType = sqlMan.DeleteARBAllTimeline(reqDBObj.m_qryObj);
                        break;

                    case QUERY_MODE.QM_SELECT_BOOKMARK:
                        enRetType = sqlMan.SelectBookmark(ref reqDBObj.m_lstData, reqDBObj.m_qryObj);
                        break;
                    case QUERY_MODE.QM_SELECT_BOOKMARK_WITH_UID:
                        enRetType = sqlMan.SelectBookmarkWithCUID(reqDBObj.m_qryObj);
                        break;
                    case QUERY_MODE.QM_CREATE_BOOKMARK:
                        enRetType = sqlMan.InsertBookmark(ref reqDBObj.m_qryObj);
                        break;
                    case QUERY_MODE.QM_UPDATE_BOOKMARK:
                        // Bookmark updates also skip the common-index step and use a fixed mode
                        // rather than reqDBObj.m_nQryMode.
                        enRetType = sqlMan.UpdateUnit(reqDBObj.m_qryObj, QUERY_MODE.QM_UPDATE_BOOKMARK);
                        break;
                    case QUERY_MODE.QM_DELETE_BOOKMARK:
                        enRetType = sqlMan.DeleteBookmark(reqDBObj.m_qryObj);
                        break;
                    case QUERY_MODE.QM_DELETE_BOOKMARK_AUTO:
                        enRetType = sqlMan.AutoDeleteBookmark(reqDBObj.m_qryObj);
                        break;
                    case QUERY_MODE.QM_UPDATE_BOOKMARK_CAMERA_OID:
                        enRetType = sqlMan.UpdateBookmarkCameraOID(reqDBObj.m_qryObj);
                        break;
                    case QUERY_MODE.QM_SELECT_BOOKMARK_ALL:
                        enRetType = sqlMan.SelectAllBookmarkList(ref reqDBObj.m_lstData);
                        break;

                    // The path is MSInfoManager.Path plus a relative name with no separator added,
                    // so Path has to end with one. CompactDB is called on the adapter directly,
                    // inside the lock already held, and its result is returned, unlike in the
                    // public Compact methods.
                    case QUERY_MODE.QM_COMPACT_DB_MASTER:
                        String strCompactTarget = MSInfoManager.Path + "system/MS_MASTER.mdb";
                        NVRUtil.OutputDebugString(2, this, string.Format("Compact DB Target : [{0}]", strCompactTarget));
                        enRetType = sqlMan.CompactDB(strCompactTarget);
                        break;
                    case QUERY_MODE.QM_COMPACT_DB_STORAGE:
                        String strCompactTargetStorage = MSInfoManager.Path + "system/MS_STORAGE.mdb";
                        NVRUtil.OutputDebugString(2, this, string.Format("Compact DB Target : [{0}]", strCompactTargetStorage));
                        enRetType = sqlMan.CompactDB(strCompactTargetStorage);
                        break;

                    case QUERY_MODE.QM_SELECT_ARCHIVING_SCHEDULE:
                        enRetType = SelectArchivingScheduleList(ref reqDBObj);
                        break;
                    // Unlike the schedule mode, the task list goes straight into m_lstData with no
                    // link loading.
                    case QUERY_MODE.QM_SELECT_ARCHIVING_TASK_LIST:
                        enRetType = sqlMan.SelectAllArchivingTaskList(ref reqDBObj.m_lstData);
                        break;
                    case QUERY_MODE.QM_CREATE_ARCHIVING_SHCEDULE:
                        enRetType = CreateArchivingSchedule(ref reqDBObj);
                        break;
                    case QUERY_MODE.QM_UPDATE_ARCHIVING_SHCEDULE_INFO:
                        enRetType = UpdateArchivingSchedule(ref reqDBObj);
                        break;
                    // The repair result is dropped, so this mode returns the initial RET_SUCCESS.
                    case QUERY_MODE.QM_REPAIR_BACKUP_DB:
                        sqlMan.RepairBackupFile();
                        break;
                }
            }
            return enRetType;
        }

        /// <summary>
        /// Loads the server rows into m_lstData, then fills each storage server's disk list. A
        /// failed disk load for one server is ignored and the method still returns RET_SUCCESS;
        /// only a failed server-list query fails it.
        /// </summary>
        private RET_TYPE SelectStorageServerList(ref RequestDBObj reqDBObj)
        {
            // Get Server List
            if (m_ADOMan.SelectStorageServerList(ref reqDBObj.m_lstData, reqDBObj.m_qryObj, reqDBObj.m_nQryMode) != RET_TYPE.RET_SUCCESS)
            {
                return RET_TYPE.RET_FATAL_ERROR;
            }

            // Select StorageServer Disk
            for (int i = 0 ; i < reqDBObj.m_lstData.Count ; i++)
            {
                // Rows of other types are left as returned. A row typed as a storage server that
                // is not a StorageServer object reaches the helper as null through the as-cast.
                if (reqDBObj.m_lstData[i].m_nType == UNIT_TYPE.UT_STORAGE_SERVER)
                {
                    SelectStorageServerDiskList(reqDBObj.m_lstData[i] as StorageServer);
                }
            }

            return RET_TYPE.RET_SUCCESS;
        }
        
        /// <summary>
        /// Replaces one server's disk list with rows read from the database. A null server counts
        /// as success, so callers can pass the result of an as-cast directly.
        /// </summary>
        private RET_TYPE SelectStorageServerDiskList(StorageServer storage)
        {
            if (storage == null)
            {
                return RET_TYPE.RET_SUCCESS;
            }

            List<BaseObj> lstStorageDisk = new List<BaseObj>();
            List<BaseObj> lstNetworkDisk = new List<BaseObj>();

            if (m_ADOMan.SelectStorageDiskWithSUID(ref lstStorageDisk, storage, QUERY_MODE.QM_SELECT_STORAGE_DISK_LIST_WITH_UID) != RET_TYPE.RET_SUCCESS)
            {
                return RET_TYPE.RET_FATAL_ERROR;
            }

            if (m_ADOMan.SelectNetworkDiskWithSUID(ref lstStorageDisk, storage, QUERY_MODE.QM_SELECT_STORAGE_DISK_LIST_WITH_UID) != RET_TYPE.RET_SUCCESS)
            {
                return RET_TYPE.RET_FATAL_ERROR;
            }

            // The list is cleared only after both queries succeed, so after a failed query the
            // server keeps the disks it already had.
            storage.m_lstDiskInfo.Clear();
            for (int i = 0; i < lstStorageDisk.Count; i++)
            {
                storage.m_lstDiskInfo.Add(lstStorageDisk[i] as DiskInfo);
            }
            for (int i = 0; i < lstNetworkDisk.Count; i++)
            {
                storage.m_lstDiskInfo.Add((DiskInfo)(lstNetworkDisk[i] as NetworkDiskInfo));
            }

            return RET_TYPE.RET_SUCCESS;
        }
       
        /// <summary>
        /// Same shape as SelectStorageServerList. The record query decides the result, and each
        /// schedule's lines are then loaded with their result ignored.
        /// </summary>
        private RET_TYPE SelectScheduleList(ref RequestDBObj reqDBObj)
        {
            // Get Schedule List
            if (m_ADOMan.SelectScheduleRecordList(ref reqDBObj.m_lstData, reqDBObj.m_qryObj, reqDBObj.m_nQryMode) != RET_TYPE.RET_SUCCESS)
            {
                return RET_TYPE.RET_FATAL_ERROR;
            }

            // Select ScheduleLine
            for (int i = 0; i < reqDBObj.m_lstData.Count; i++)
            {
                if (reqDBObj.m_lstData[i].m_nType == UNIT_TYPE.UT_SCHEDULE_RECORD)
                {
                    SelectScheduleLineList(reqDBObj.m_lstData[i] as ScheduleRecord);
                }
            }

            return RET_TYPE.RET_SUCCESS;
        }

        /// <summary>
        /// Queries one day at a time. For each day index from 0 to SCHEDULE_DAY_COUNT − 1, a probe
        /// ScheduleLine carries the schedule UID as parent and the index as day of week. A failed
        /// query leaves that day's slot as it was, and the method still returns RET_SUCCESS; a null
        /// schedule also counts as success.
        /// </summary>
        private RET_TYPE SelectScheduleLineList(ScheduleRecord schedule)
        {
            if (schedule != null)
            {
                schedule.m_aScheduleLineList.Initialize();
                for (int nIndex = 0; nIndex < (int)UNIT_LEN.SCHEDULE_DAY_COUNT; nIndex++)
                {
                    List<BaseObj> lstScheduleLine = new List<BaseObj>();
                    ScheduleLine pObj = new ScheduleLine();

                    pObj.m_nParentLID = schedule.m_nUID;
                    pObj.m_nDayOfWeek = nIndex;
                    if (m_ADOMan.SelectScheduleLineWithSUIDAndWeek(ref lstScheduleLine, pObj, QUERY_MODE.QM_SELECT_SCHEDULE_RECORD_BUNDLE) == RET_TYPE.RET_SUCCESS)
                    {
                        // The foreach casts each returned BaseObj to ScheduleLine, so a row of
                        // another class would throw InvalidCastException.
                        foreach (ScheduleLine lstLine in lstScheduleLine)
                        {
                            schedule.m_aScheduleLineList[nIndex].Add(lstLine);
                        }
                    }
                    
                }
            }

            return RET_TYPE.RET_SUCCESS;
        }

        /// <summary>
        /// Loads cameras into m_lstData, then replaces each camera's m_lstLinkedAlarmInUID with the
        /// UIDs of its linked alarm-ins. The first failed link query returns RET_FATAL_ERROR, with
        /// earlier cameras already filled and later ones untouched.
        /// </summary>
        private RET_TYPE SelectCameraList(ref RequestDBObj reqDBObj)
        {
            if (m_ADOMan.SelectCameraList(ref reqDBObj.m_lstData, reqDBObj.m_qryObj, reqDBObj.m_nQryMode) == RET_TYPE.RET_SUCCESS)
            {
                for (int i = 0; i < reqDBObj.m_lstData.Count; i++)
                {
                    if (reqDBObj.m_lstData[i].m_nType == UNIT_TYPE.UT_CAMERA)
                    {
                        Camera objCamera = reqDBObj.m_lstData[i] as Camera;
                        if (objCamera != null)
                        {
                            // Cleared before the query, so repeated loads into the same Camera
                            // object do not accumulate duplicates.
                            objCamera.m_lstLinkedAlarmInUID.Clear();
                            List<BaseObj> lstLinkedAlarmIn = new List<BaseObj>();
                            if (m_ADOMan.SelectCameraAlarmInWithCUID(ref lstLinkedAlarmIn, objCamera, QUERY_MODE.QM_CAMERA_ALARM_IN_WITH_CUID) == RET_TYPE.RET_SUCCESS)
                            {
                                foreach (AlarmIn lstAlarmIn in lstLinkedAlarmIn)
                                {
                                    objCamera.m_lstLinkedAlarmInUID.Add(lstAlarmIn.m_nUID);
                                }
                            }
                            else
                            {
                                return RET_TYPE.RET_FATAL_ERROR;
                            }
                        }
                    }
                }
                return RET_TYPE.RET_SUCCESS;
            }
            return RET_TYPE.RET_FATAL_ERROR;
        }
        
        /// <summary>
        /// Makes two passes over m_lstData. The first fills each user group's authorised camera
        /// UIDs from the link table. The second gives each user the list of the row whose UID
        /// equals the user's m_nParentLID. For example, group UID 3 with cameras {10, 11} and a
        /// user whose parent is 3 leave the user holding {10, 11}. The passes are separate because
        /// a user may appear before its group.
        /// </summary>
        private RET_TYPE SelectUserGroupAndUserList(ref RequestDBObj reqDBObj)
        {
            if (m_ADOMan.SelectUserList(ref reqDBObj.m_lstData, reqDBObj.m_qryObj, reqDBObj.m_nQryMode) == RET_TYPE.RET_SUCCESS)
            {
                for (int i = 0; i < reqDBObj.m_lstData.Count; i++)
                {
                    if (reqDBObj.m_lstData[i].m_nType == UNIT_TYPE.UT_USER_GROUP)
                    {
                        User objUserGroup = reqDBObj.m_lstData[i] as User;
                        if (objUserGroup != null)
                        {
                            objUserGroup.m_lstAuthCameraUID.Clear();
                            List<BaseObj> lstUserGroupCamera = new List<BaseObj>();
                            if (m_ADOMan.SelectUserGroupCameraWithUGUID(ref lstUserGroupCamera, objUserGroup, QUERY_MODE.QM_USERGROUPCAMERA_WITH_UG_UID) == RET_TYPE.RET_SUCCESS)
                            {
                                foreach (Unit lstUserGroupCameraObj in lstUserGroupCamera)
                                {
                                    objUserGroup.m_lstAuthCameraUID.Add(lstUserGroupCameraObj.m_nUID);
                                }
                            }
                            else
                            {
                                return RET_TYPE.RET_FATAL_ERROR;
                            }
                        }
                    }
                }

                for (int i = 0; i < reqDBObj.m_lstData.Count; i++)
                {
                    if (reqDBObj.m_lstData[i].m_nType == UNIT_TYPE.UT_USER)
                    {
                        User objUser = reqDBObj.m_lstData[i] as User;
                        if (objUser != null)
                        {
                            for (int j = 0; j < reqDBObj.m_lstData.Count; j++)
                            {
                                if (reqDBObj.m_lstData[j].m_nUID == objUser.m_nParentLID)
                                {
                                    User objParentUserGroup = reqDBObj.m_lstData[j] as User;
                                    if (objParentUserGroup != null)
                                    {
                                        // Assigns the same List instance, not a copy, so the user
                                        // and its group share it, and a change through either is
                                        // seen by both. A user with no matching row keeps its own
                                        // list; with several matches, the last one wins.
                                        objUser.m_lstAuthCameraUID = objParentUserGroup.m_lstAuthCameraUID;
                                    }
                                }
                            }
                        }
                    }
                }
                return RET_TYPE.RET_SUCCESS;
            }
            return RET_TYPE.RET_FATAL_ERROR;
        }
        
        /// <summary>
        /// Reads all archiving schedules into a local list and appends each fully loaded schedule
        /// to m_lstData, which is not cleared first. For each schedule it loads the camera UIDs and
        /// task UIDs, then resolves task UIDs to task objects. Any failed query returns
        /// RET_FATAL_ERROR, with earlier schedules already appended.
        /// </summary>
        private RET_TYPE SelectArchivingScheduleList(ref RequestDBObj reqDBObj)
        {
            List<BaseObj> lstBaseObj = new List<BaseObj>();

            if (m_ADOMan.SelectAllArchivingSchedule(ref lstBaseObj) == RET_TYPE.RET_SUCCESS)
            {
                // The foreach casts every returned row to Unit, so a row of another class would
                // throw InvalidCastException.
                foreach (Unit lstUnit in lstBaseObj)
                {
                    if (lstUnit.m_nType == UNIT_TYPE.UT_ARCHIVING_SCHEDULE)
                    {
                        ArchivingSchedule pObjSchedule = lstUnit as ArchivingSchedule;
                        if (pObjSchedule != null)
                        {
                            pObjSchedule.m_ArchivingCameraUIDList.Clear();
                            pObjSchedule.m_ArchivingTaskList.Clear();
                            List<uint> lstCameraUID = new List<uint>();
                            List<BaseObj> lstTaskUnit = new List<BaseObj>();
                            List<uint> lstTaskUID = new List<uint>();
                            if (m_ADOMan.SelectArchivingScheduleCamera(ref lstCameraUID, pObjSchedule.m_nUID) == RET_TYPE.RET_SUCCESS)
                            {
                                foreach (uint lstCameraObj in lstCameraUID)
                                {
                                    pObjSchedule.m_ArchivingCameraUIDList.Add(lstCameraObj);
                                }
                            }
                            else
                            {
                                return RET_TYPE.RET_FATAL_ERROR;
                            }
                            // The full task list is queried again for every schedule, so each
                            // schedule gets its own ArchivingTask instances.
                            if (m_ADOMan.SelectAllArchivingTaskList(ref lstTaskUnit) == RET_TYPE.RET_SUCCESS)
                            {
                                if (m_ADOMan.SelectArchivingScheduleTask(ref lstTaskUID, pObjSchedule.m_nUID) == RET_TYPE.RET_SUCCESS)
                                {
                                    // Tasks are matched by UID in the order of the schedule's task
                                    // UIDs. For example, UIDs [5, 2] against tasks [2, 5, 7] give
                                    // [task 5, task 2]. A UID with no task is skipped; if two
                                    // tasks share a UID, both are added.
                                    foreach (uint lstTaskUIDObj in lstTaskUID)
                                    {
                                        foreach (BaseObj lstTskUnit in lstTaskUnit)
                                        {
                                            ArchivingTask pObjTask = lstTskUnit as ArchivingTask;
                                            if (pObjTask != null)
                                            {
                                                if (pObjTask.m_nUID == lstTaskUIDObj)
                                                {
                                                    pObjSchedule.m_ArchivingTaskList.Add(pObjTask);
                                                }
                                            }
                                        }
                                    }
                                }
                                else
                                {
                                    return RET_TYPE.RET_FATAL_ERROR;
                                }
                            }
                            else
                            {
                                return RET_TYPE.RET_FATAL_ERROR;
                            }
                            // Appended only after its cameras and tasks are in place.
                            reqDBObj.m_lstData.Add(pObjSchedule);
                        }
                    }
                }
                return RET_TYPE.RET_SUCCESS;
            }
            return RET_TYPE.RET_FATAL_ERROR;
        }
        
        /// <summary>
        /// Inserts a unit in two steps: first the common-index row with QM_INSERT_COMMON_IDX, then
        /// the type-specific row chosen by the request mode. m_qryObj is passed by ref both times,
        /// so the second insert sees whatever the first left in it. If the second insert fails,
        /// nothing here undoes the first.
        /// </summary>
        private RET_TYPE CreateUnit(ref RequestDBObj reqDBObj)
        {
            if (m_ADOMan.InsertUnit(ref reqDBObj.m_qryObj, QUERY_MODE.QM_INSERT_COMMON_IDX) == RET_TYPE.RET_SUCCESS)
            {
                // The log line casts m_qryObj to Unit, so a query object that is not a Unit throws
                // here. The UID printed is the one present after the common-index insert.
                NVRUtil.OutputDebugString(5, this,
                   string.Format("[CreateUnit] Create Unit Name[{0}] UID[{1}] Type[{2}] QueryMode[{3}]",
                                 ((Unit)reqDBObj.m_qryObj).m_strName,
                                 ((Unit)reqDBObj.m_qryObj).m_nUID,
                                 ((Unit)reqDBObj.m_qryObj).m_nType,
                                 reqDBObj.m_nQryMode)
                   );
                if (m_ADOMan.InsertUnit(ref reqDBObj.m_qryObj, reqDBObj.m_nQryMode) == RET_TYPE.RET_SUCCESS)
                {
                    return RET_TYPE.RET_SUCCESS;
                }
            }
            return RET_TYPE.RET_FATAL_ERROR;
        }

        /// <summary>
        /// Does the same two-step insert as CreateUnit, then inserts every schedule line in each
        /// day slot with its parent set to the schedule's UID. A query object that is not a
        /// ScheduleRecord still returns RET_SUCCESS after the two inserts.
        /// </summary>
        private RET_TYPE CreateSchedule(ref RequestDBObj reqDBObj)
        {
            if (m_ADOMan.InsertUnit(ref reqDBObj.m_qryObj, QUERY_MODE.QM_INSERT_COMMON_IDX) == RET_TYPE.RET_SUCCESS &&
                m_ADOMan.InsertUnit(ref reqDBObj.m_qryObj, reqDBObj.m_nQryMode) == RET_TYPE.RET_SUCCESS)
            {
                ScheduleRecord schedule = reqDBObj.m_qryObj as ScheduleRecord;
                if (schedule != null)
                {
                    for (int Index = 0; Index < (int)UNIT_LEN.SCHEDULE_DAY_COUNT; Index++)
                    {
                        List<ScheduleLine> lstScheduleLine = schedule.m_aScheduleLineList[Index];
                        for (int nSLIndex = 0; nSLIndex < lstScheduleLine.Count; nSLIndex++)
                        {
                            BaseObj lstBaseObj = lstScheduleLine[nSLIndex];
                            // The parent UID is read after both inserts, so each line takes
                            // whatever UID the inserts left on the schedule.
                            lstBaseObj.m_nParentLID = schedule.m_nUID;
                            if (m_ADOMan.InsertUnit(ref lstBaseObj, QUERY_MODE.QM_SCHDULE_BUNDLE) != RET_TYPE.RET_SUCCESS)
                            {
                                return RET_TYPE.RET_FATAL_ERROR;
                            }
                        }
                    }
                }
                return RET_TYPE.RET_SUCCESS;
            }
            return RET_TYPE.RET_FATAL_ERROR;
        }
        
        /// <summary>
        /// The group is inserted in two steps, then one link row is added per authorised camera
        /// UID. The first failed link insert stops the loop and fails the method.
        /// </summary>
        private RET_TYPE CreateUserGroup(ref RequestDBObj reqDBObj)
        {
            if (m_ADOMan.InsertUnit(ref reqDBObj.m_qryObj, QUERY_MODE.QM_INSERT_COMMON_IDX) == RET_TYPE.RET_SUCCESS &&
                m_ADOMan.InsertUnit(ref reqDBObj.m_qryObj, reqDBObj.m_nQryMode) == RET_TYPE.RET_SUCCESS)
            {
                User objUserGroup = reqDBObj.m_qryObj as User;
                if (objUserGroup != null)
                {
                    for (int i = 0; i < objUserGroup.m_lstAuthCameraUID.Count; i++)
                    {
                        // A link row is a plain Unit whose parent is the group UID and whose
                        // m_nUID carries the camera UID.
                        BaseObj objUserGroupCamera = new Unit();
                        objUserGroupCamera.m_nParentLID = objUserGroup.m_nUID;
                        objUserGroupCamera.m_nUID = objUserGroup.m_lstAuthCameraUID[i];
                        if (m_ADOMan.InsertUnit(ref objUserGroupCamera, QUERY_MODE.QM_INSERT_USERGROUP_CAMERA) != RET_TYPE.RET_SUCCESS)
                        {
                            return RET_TYPE.RET_FATAL_ERROR;
                        }
                    }
                }
                return RET_TYPE.RET_SUCCESS;
            }
            return RET_TYPE.RET_FATAL_ERROR;
        }

        /// <summary>
        /// Does the same two-step insert, then adds one link row per camera UID and one per task.
        /// The link inserts' results are not checked, so this returns RET_SUCCESS once the two main
        /// inserts succeed, unlike UpdateArchivingSchedule.
        /// </summary>
        private RET_TYPE CreateArchivingSchedule(ref RequestDBObj reqDBObj)
        {
            if (m_ADOMan.InsertUnit(ref reqDBObj.m_qryObj, QUERY_MODE.QM_INSERT_COMMON_IDX) == RET_TYPE.RET_SUCCESS &&
                m_ADOMan.InsertUnit(ref reqDBObj.m_qryObj, reqDBObj.m_nQryMode) == RET_TYPE.RET_SUCCESS)
            {
                ArchivingSchedule pObjSchedule = reqDBObj.m_qryObj as ArchivingSchedule;
                if (pObjSchedule != null)
                {
                    foreach (uint lstCameraUID in pObjSchedule.m_ArchivingCameraUIDList)
                    {
                        m_ADOMan.InsertArchivingScheduleCamera(pObjSchedule.m_nUID, lstCameraUID);
                    }

                    foreach (ArchivingTask lstTaskUID in pObjSchedule.m_ArchivingTaskList)
                    {
                        m_ADOMan.InsertArchivingScheduleTask(pObjSchedule.m_nUID, lstTaskUID.m_nUID);
                    }
                }

                return RET_TYPE.RET_SUCCESS;
            }
            return RET_TYPE.RET_FATAL_ERROR;
        }
        
        /// <summary>
        /// Updates the common-index row first and the type-specific row second. The second update
        /// runs only if the first succeeds, and either failure gives RET_FATAL_ERROR.
        /// </summary>
        private RET_TYPE UpdateUnit(ref RequestDBObj reqDBObj)
        {
            if (m_ADOMan.UpdateUnit(reqDBObj.m_qryObj, QUERY_MODE.QM_UPDATE_COMMON_IDX) == RET_TYPE.RET_SUCCESS)
            {
                if (m_ADOMan.UpdateUnit(reqDBObj.m_qryObj, reqDBObj.m_nQryMode) == RET_TYPE.RET_SUCCESS)
                {
                    return RET_TYPE.RET_SUCCESS;
                }
            }

            return RET_TYPE.RET_FATAL_ERROR;
        }
        /// <summary>
        /// After the two-step update, writes each disk of the storage server as an upsert. A select
        /// by server UID and name decides between an update (one row found) and an insert (none
        /// found). More than one match, or a failed select, writes nothing for that disk and moves
        /// on. reqDBObj.m_qryObj and m_lstData are reused as scratch, so on return m_qryObj refers
        /// to the last disk handled, not the server.
        /// </summary>
        private RET_TYPE UpdateStorage(ref RequestDBObj reqDBObj)
        {
            if (m_ADOMan.UpdateUnit(reqDBObj.m_qryObj, QUERY_MODE.QM_UPDATE_COMMON_IDX) == RET_TYPE.RET_SUCCESS)
            {
                if (m_ADOMan.UpdateUnit(reqDBObj.m_qryObj, reqDBObj.m_nQryMode) == RET_TYPE.RET_SUCCESS)
                {
                    StorageServer storage = reqDBObj.m_qryObj as StorageServer;
                    string strDrives = "";

                    // A query object that is not a StorageServer skips the disk loop and the ini
                    // write but still returns RET_SUCCESS.
                    if (storage != null)
                    {
                        for (int i = 0; i < storage.m_lstDiskInfo.Count; i++)
                        {
                            DiskInfo objDisk = storage.m_lstDiskInfo[i];
                            if (objDisk.m_nDriveType == DRIVE_TYPE.DT_NETWORK)
                            {
                                NetworkDiskInfo objNetwork = storage.m_lstDiskInfo[i] as NetworkDiskInfo;
                                // The storage UID is set before the select, so the lookup by name
                                // is limited to this server's disks.
                                objNetwork.m_nStorageUID = storage.m_nUID;
                                reqDBObj.m_qryObj = objNetwork;
                                reqDBObj.m_lstData.Clear();
                                if (m_ADOMan.SelectNetworkDiskWithSUIDName(ref reqDBObj.m_lstData, reqDBObj.m_qryObj, QUERY_MODE.QM_SELECT_NETWORK_DISK_WITH_UID_NAME) == RET_TYPE.RET_SUCCESS)
                                {
                                    // A count of 1 means the disk row exists and is updated in
                                    // place; a count of 0 means the disk is new and is inserted.
                                    if (reqDBObj.m_lstData.Count == 1)
                                    {
                                        if (m_ADOMan.UpdateUnit(reqDBObj.m_qryObj, QUERY_MODE.QM_UPDATE_STORAGE_DISK_NETWORK_INFO) != RET_TYPE.RET_SUCCESS)
                                        {
                                            return RET_TYPE.RET_FATAL_ERROR;
                                        }
                                    }
                                    else if (reqDBObj.m_lstData.Count == 0)
                                    {
                                        if (m_ADOMan.InsertUnit(ref reqDBObj.m_qryObj, QUERY_MODE.QM_INSERT_STORAGE_DISK_NETWORK_INFO) != RET_TYPE.RET_SUCCESS)
                                        {
                                            return RET_TYPE.RET_FATAL_ERROR;
                                        }
                                    }
                                }
                            }
                            else
                            {
                                objDisk.m_nStorageUID = storage.m_nUID;
                                reqDBObj.m_qryObj = objDisk;
                                reqDBObj.m_lstData.Clear();
                                // Recovered local disks are collected as a comma list with the
                                // colon removed. For example, disks "D:" and "E:" both recovered
                                // give "D,E".
                                if (objDisk.m_nDiskStatus == DISK_STATUS.DS_RECOVERED)
                                {
                                    if (strDrives == "")
                                    {
                                        strDrives = objDisk.m_strName.Replace(":", "");
                                    }
                                    else
                                    {
                                        strDrives = strDrives + "," + objDisk.m_strName.Replace(":", "");
                                    }
                                }
                                if (m_ADOMan.SelectStorageDiskWithSUIDName(ref reqDBObj.m_lstData, reqDBObj.m_qryObj, QUERY_MODE.QM_SELECT_STORAGE_DISK_WITH_UID_NAME) == RET_TYPE.RET_SUCCESS)
                                {
                                    if (reqDBObj.m_lstData.Count == 1)
                                    {
                                        if (m_ADOMan.UpdateUnit(reqDBObj.m_qryObj, QUERY_MODE.QM_UPDATE_STORAGE_DISK_INFO) != RET_TYPE.RET_SUCCESS)
                                        {
                                            return RET_TYPE.RET_FATAL_ERROR;
                                        }
                                    }
                                    else if (reqDBObj.m_lstData.Count == 0)
                                    {
                                        if (m_ADOMan.InsertUnit(ref reqDBObj.m_qryObj, QUERY_MODE.QM_INSERT_STORAGE_DISK_INFO) != RET_TYPE.RET_SUCCESS)
                                        {
                                            return RET_TYPE.RET_FATAL_ERROR;
                                        }
                                    }
                                }
                            }
                        }
                        // Written only after every disk succeeded. With no recovered disk an empty
                        // string is written, which replaces any earlier value under the
                        // RecoveryDrive key of RecordSession.
                        MSInfoManager.IniWriteValue(MSInfoManager.RecordSession, "RecoveryDrive", strDrives);
                    }
                    return RET_TYPE.RET_SUCCESS;
                }
            }

            return RET_TYPE.RET_FATAL_ERROR;
        }
        
        /// <summary>
        /// Inserts through InsertARB with m_qryObj passed by ref; any non-success result becomes
        /// RET_FATAL_ERROR.
        /// </summary>
        private RET_TYPE InsertESB(ref RequestDBObj reqDBObj)
        {
            if (m_ADOMan.InsertARB(ref reqDBObj.m_qryObj) != RET_TYPE.RET_SUCCESS)
            {
                return RET_TYPE.RET_FATAL_ERROR;
            }

            return RET_TYPE.RET_SUCCESS;
        }

        /// <summary>
        /// Single-step update with the fixed mode QM_UPDATE_ESB; there is no common-index update.
        /// </summary>
        private RET_TYPE UpdateESB(ref RequestDBObj reqDBObj)
        {
            if (m_ADOMan.UpdateUnit(reqDBObj.m_qryObj, QUERY_MODE.QM_UPDATE_ESB) != RET_TYPE.RET_SUCCESS)
            {
                return RET_TYPE.RET_FATAL_ERROR;
            }

            return RET_TYPE.RET_SUCCESS;
        }

        /// <summary>
        /// Linked alarm-ins are replaced by deleting all of the camera's links and re-inserting
        /// them from m_lstLinkedAlarmInUID. If the mode-specific update or the delete fails, no
        /// links are written and the method fails.
        /// </summary>
        private RET_TYPE UpdateCamera(ref RequestDBObj reqDBObj)
        {
            if (m_ADOMan.UpdateUnit(reqDBObj.m_qryObj, QUERY_MODE.QM_UPDATE_COMMON_IDX) == RET_TYPE.RET_SUCCESS)
            {
                // Because && short-circuits, the link delete runs only after the mode-specific
                // update succeeds.
                if (m_ADOMan.UpdateUnit(reqDBObj.m_qryObj, reqDBObj.m_nQryMode) == RET_TYPE.RET_SUCCESS &&
                    m_ADOMan.DeleteCameraAlarmInWithCUID(reqDBObj.m_qryObj) == RET_TYPE.RET_SUCCESS)
                {
                    Camera objCamera = reqDBObj.m_qryObj as Camera;
                    if (objCamera != null)
                    {
                        for (int i = 0; i < objCamera.m_lstLinkedAlarmInUID.Count; i++)
                        {
                            uint objCameraLinkedAlarm = objCamera.m_lstLinkedAlarmInUID[i];
                            // Each link row is an AlarmIn whose parent is the camera UID and whose
                            // m_nUID carries the linked alarm-in UID.
                            AlarmIn objCameraAlarmIn = new AlarmIn();
                            objCameraAlarmIn.m_nParentLID = objCamera.m_nUID;
                            objCameraAlarmIn.m_nUID = objCameraLinkedAlarm;
                            BaseObj objLinkCameraAlarmIn = objCameraAlarmIn;
                            if (m_ADOMan.InsertUnit(ref objLinkCameraAlarmIn, QUERY_MODE.QM_INSERT_LINK_CAMERA_ALARM_IN) != RET_TYPE.RET_SUCCESS)
                            {
                                return RET_TYPE.RET_FATAL_ERROR;
                            }
                        }
                    }
                    return RET_TYPE.RET_SUCCESS;
                }

                return RET_TYPE.RET_FATAL_ERROR;
            }

            return RET_TYPE.RET_FATAL_ERROR;
        }
        
        /// <summary>
        /// Schedule lines are replaced the same way: all lines under the schedule are deleted, then
        /// every line in the eight day slots is inserted again. The first failed insert stops the
        /// loop and leaves the schedule only partly restored. A failed mode update or line delete
        /// fails the method.
        /// </summary>
        private RET_TYPE UpdateSchedule(ref RequestDBObj reqDBObj)
        {
            if (m_ADOMan.UpdateUnit(reqDBObj.m_qryObj, QUERY_MODE.QM_UPDATE_COMMON_IDX) == RET_TYPE.RET_SUCCESS)
            {
                // The line delete runs only when the mode update succeeds, because &&
                // short-circuits.
                if (m_ADOMan.UpdateUnit(reqDBObj.m_qryObj, reqDBObj.m_nQryMode) == RET_TYPE.RET_SUCCESS &&
                    m_ADOMan.DeleteScheduleLineWithSUID(reqDBObj.m_qryObj) == RET_TYPE.RET_SUCCESS)
                {
                    ScheduleRecord schedule = reqDBObj.m_qryObj as ScheduleRecord;
                    if (schedule != null)
                    {
                        for (int Index = 0 ; Index < (int)UNIT_LEN.SCHEDULE_DAY_COUNT ; Index++)
                        {
                            List<ScheduleLine> lstScheduleLine = schedule.m_aScheduleLineList[Index];
                            for (int nSLIndex = 0; nSLIndex < lstScheduleLine.Count; nSLIndex++)
                            {
                                BaseObj lstBaseObj = lstScheduleLine[nSLIndex];
                                // The parent is set to the schedule UID before the insert, which
                                // also changes the caller's line objects.
                                lstBaseObj.m_nParentLID = schedule.m_nUID;
                                if (m_ADOMan.InsertUnit(ref lstBaseObj, QUERY_MODE.QM_SCHDULE_BUNDLE) != RET_TYPE.RET_SUCCESS)
                                {
                                    return RET_TYPE.RET_FATAL_ERROR;
                                }
                            }
                        }
                    }
                    return RET_TYPE.RET_SUCCESS;
                }

                return RET_TYPE.RET_FATAL_ERROR;
            }

            return RET_TYPE.RET_FATAL_ERROR;
        }
        
        /// <summary>
        /// Updates the group, deletes its camera links, then re-inserts links for the authorised
        /// camera UIDs that still match a camera returned by the query. A query object that is not
        /// a User returns RET_SUCCESS after the update and delete, with no links written.
        /// </summary>
        private RET_TYPE UpdateUserGroup(ref RequestDBObj reqDBObj)
        {
            if (m_ADOMan.UpdateUnit(reqDBObj.m_qryObj, QUERY_MODE.QM_UPDATE_COMMON_IDX) == RET_TYPE.RET_SUCCESS)
            {
                if (m_ADOMan.UpdateUnit(reqDBObj.m_qryObj, reqDBObj.m_nQryMode) == RET_TYPE.RET_SUCCESS &&
                    m_ADOMan.DeleteUserGroupCameraWithUGUID(reqDBObj.m_qryObj) == RET_TYPE.RET_SUCCESS)
                {
                    User objUserGroup = reqDBObj.m_qryObj as User;
                    if (objUserGroup != null)
                    {
                        List<BaseObj> objCameraList = new List<BaseObj>();
                        // The camera query uses the group object and the request mode as its
                        // filter. If the query fails, the authorised list is kept unfiltered.
                        if (m_ADOMan.SelectCameraList(ref objCameraList, reqDBObj.m_qryObj, reqDBObj.m_nQryMode) == RET_TYPE.RET_SUCCESS)
                        {
                            // Keeps only the authorised UIDs that appear among the returned
                            // cameras, in camera-list order. For example, authorised [4, 9, 12]
                            // with cameras [12, 4, 15] give [12, 4]. The result is a new List that
                            // replaces the field.
                            var query = objCameraList.Cast<Unit>()
                                                .Where(obj => objUserGroup.m_lstAuthCameraUID.Contains(obj.m_nUID))
                                                .Select(obj => obj.m_nUID);
                            objUserGroup.m_lstAuthCameraUID = query.ToList();
                        }


                        for (int i = 0; i < objUserGroup.m_lstAuthCameraUID.Count; i++)
                        {
                            BaseObj objUserGroupCamera = new Unit();
                            objUserGroupCamera.m_nParentLID = objUserGroup.m_nUID;
                            objUserGroupCamera.m_nUID = objUserGroup.m_lstAuthCameraUID[i];

                            // UIDs below 1 are skipped without inserting a link.
                            if (objUserGroup.m_lstAuthCameraUID[i] >= 1 &&
                                m_ADOMan.InsertUnit(ref objUserGroupCamera, QUERY_MODE.QM_INSERT_USERGROUP_CAMERA) != RET_TYPE.RET_SUCCESS)
                            {
                                return RET_TYPE.RET_FATAL_ERROR;
                            }
                        }
                    }
                    return RET_TYPE.RET_SUCCESS;
                }

                return RET_TYPE.RET_FATAL_ERROR;
            }

            return RET_TYPE.RET_FATAL_ERROR;
        }

        /// <summary>
        /// Camera and task links are deleted and re-inserted; the first failed delete or insert
        /// fails the method.
        /// </summary>
        private RET_TYPE UpdateArchivingSchedule(ref RequestDBObj reqDBObj)
        {
            if (m_ADOMan.UpdateUnit(reqDBObj.m_qryObj, QUERY_MODE.QM_UPDATE_COMMON_IDX) == RET_TYPE.RET_SUCCESS)
            {
                if (m_ADOMan.UpdateUnit(reqDBObj.m_qryObj, reqDBObj.m_nQryMode) == RET_TYPE.RET_SUCCESS)
                {
                    ArchivingSchedule pObjSchedule = reqDBObj.m_qryObj as ArchivingSchedule;
                    if (pObjSchedule != null)
                    {
                        // || short-circuits, so when the camera-link delete fails the task-link
                        // delete is not attempted. A query object that is not an ArchivingSchedule
                        // skips the links entirely and still returns RET_SUCCESS.
                        if (m_ADOMan.DeleteArchivingScheduleCamera(reqDBObj.m_qryObj) != RET_TYPE.RET_SUCCESS ||
                            m_ADOMan.DeleteArchivingScheduleTask(reqDBObj.m_qryObj) != RET_TYPE.RET_SUCCESS)
                        {
                            return RET_TYPE.RET_FATAL_ERROR;
                        }
                        foreach (uint lstCameraUID in pObjSchedule.m_ArchivingCameraUIDList)
                        {
                            if (m_ADOMan.InsertArchivingScheduleCamera(pObjSchedule.m_nUID, lstCameraUID) != RET_TYPE.RET_SUCCESS)
                            {
                                return RET_TYPE.RET_FATAL_ERROR;
                            }
                        }

                        foreach (ArchivingTask lstTaskUID in pObjSchedule.m_ArchivingTaskList)
                        {
                            if (m_ADOMan.InsertArchivingScheduleTask(pObjSchedule.m_nUID, lstTaskUID.m_nUID) != RET_TYPE.RET_SUCCESS)
                            {
                                return RET_TYPE.RET_FATAL_ERROR;
                            }
                        }
                    }

                    return RET_TYPE.RET_SUCCESS;
                }
            }
            return RET_TYPE.RET_FATAL_ERROR;
        }
    }
}
