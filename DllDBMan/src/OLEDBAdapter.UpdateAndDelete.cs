/*
 * Adds, updates and deletes rows in the OLE DB database behind OLEDBAdapter: it picks the next
 * free bookmark UID, links archiving schedules to cameras and tasks, runs unit updates through a
 * stored procedure, and removes units along with their dependent rows. Every method runs the same
 * way on the shared m_OleDbConnection. It calls ConnectDB, builds an NIWOLEDBCommand, and runs its
 * statements. Any exception is logged at CRITICAL level through OutputDebugString and turns the
 * result into ERR_DB_QUERY, and DisconnectDB always runs in finally. If ConnectDB does not report
 * SUCCESS, the method returns FAIL without touching the database.
 */
using System;
using System.Collections.Generic;
using CommonLib;
using CommonLib.Units;
using System.Data;
using System.Data.OleDb;

namespace DllDBMan
{
    partial class OLEDBAdapter : ADOManager
    {
        /// <summary>
        /// Finds the smallest UID of the form 1, 2, 3, … not yet used in Bookmark. It returns it
        /// through nUID and reports the outcome in the return value. nUID is 0 whenever no UID was
        /// chosen.
        /// </summary>
        private RET_TYPE SelectBookmarkNextUID(out uint nUID)
        {
            RET_TYPE ret = RET_TYPE.FAIL;
            // nUID must be set before any return because it is an out parameter. 0 is what the
            // caller sees on FAIL, ERR_DB_QUERY, or when no rule below picks a value.
            nUID = 0;

            // If the connection cannot be opened, nothing is queried and FAIL is returned with
            // nUID = 0.
            if (ConnectDB(m_OleDbConnection) == RET_TYPE.SUCCESS)
            {
                NIWOLEDBCommand cmd = new NIWOLEDBCommand(m_OleDbConnection, CommandType.Text);
                try
                {
                    //---- count check
                    cmd.CommandText = "SELECT COUNT(UID) FROM Bookmark";
                    // COUNT always yields exactly one row, so a single Read followed by
                    // GetInt32(0) is enough here.
                    OleDbDataReader reader = cmd.ExecuteReader();

                    reader.Read();
                    int nCount = reader.GetInt32(0);
                    reader.Close();

                    //-- get UID max
                    int nMax = 0;
                    // MAX over an empty table returns NULL, which GetInt32 would reject, so MAX is
                    // read only when rows exist and nMax stays 0 otherwise. The three cases are:
                    // an empty table gives count 0 and max 0, so nUID = 1. UIDs 1, 2, 3 give count
                    // 3 and max 3, so nUID = 4. When count is below max there must be a gap, and
                    // the search below runs.
                    if (nCount > 0)
                    {
                        cmd.CommandText = "SELECT MAX(UID) FROM Bookmark";
                        reader = cmd.ExecuteReader();

                        reader.Read();
                        nMax = reader.GetInt32(0);
                        reader.Close();
                    }

                    //---- uid select
                    if (nCount == nMax)
                        nUID = (uint)(nMax + 1);
                    else if (nCount < nMax)
                    {
                        // Gap search. This only runs when there are fewer rows than the largest
                        // UID, so at least one number between 1 and max is missing.
                        List<uint> uidList = new List<uint>();

                        // ORDER BY makes list position i line up with the UID i + 1 it would hold
                        // if no numbers were missing.
                        cmd.CommandText = "SELECT UID FROM Bookmark ORDER BY UID";
                        reader = cmd.ExecuteReader();

                        while (reader.Read())
                        {
                            uidList.Add((uint)reader.GetInt32(0));
                        }

                        reader.Close();

                        // The first position where the stored UID differs from i + 1 is the first
                        // gap. For example, UIDs 1, 2, 4 give count 3 and max 4. At i = 2 the
                        // stored UID is 4, not 3, so nUID = 3.
                        for (int i = 0; i < uidList.Count; i++)
                        {
                            uint uid = uidList[i];

                            // If every position matches, the loop ends without setting nUID, and
                            // it stays 0. The same holds when nCount is greater than nMax, since
                            // neither branch above runs.
                            if (uid != (uint)(i + 1))
                            {
                                nUID = (uint)(i + 1);
                                break;
                            }
                        }
                    }

                    // SUCCESS means the queries ran. It does not guarantee that nUID is non-zero.
                    ret = RET_TYPE.SUCCESS;

                }
                catch (Exception e)
                {
                    OutputDebugString((int)LOGLEVEL.CRITICAL, "SelectNextBookmarkUID", e.ToString());
                    ret = RET_TYPE.ERR_DB_QUERY;
                }
                finally
                {
                    // The command is disposed and the connection released whether the queries
                    // succeeded or threw.
                    cmd.Dispose();
                    DisconnectDB(m_OleDbConnection);
                }
            }

            return ret;
        }

        /// <summary>
        /// Adds a link between an archiving schedule and a camera by calling the
        /// spInsertArchivingScheduleCamera stored procedure with the two UIDs.
        /// </summary>
        public override RET_TYPE InsertArchivingScheduleCamera(uint scheduleUID, uint cameraUID)
        {
            RET_TYPE ret = RET_TYPE.FAIL;

            if (ConnectDB(m_OleDbConnection) == RET_TYPE.SUCCESS)
            {
                // CommandType.StoredProcedure makes CommandText below be taken as a procedure
                // name, not as SQL text.
                NIWOLEDBCommand cmd = new NIWOLEDBCommand(m_OleDbConnection, CommandType.StoredProcedure);
                try
                {
                    //----- Parameter
                    cmd.CommandText = "spInsertArchivingScheduleCamera";

                    // The OLE DB provider binds parameters by position, not by name, so the order
                    // of the Add calls must match the procedure's parameter order: schedule UID
                    // first, then camera UID.
                    OleDbParameter param = new OleDbParameter("@UID", OleDbType.Integer);
                    // OleDbType.Integer is a signed 32-bit type, so the uint UIDs are cast to int
                    // before being stored in the parameters.
                    param.Value = (int)scheduleUID;
                    cmd.Parameters.Add(param);
                    param = new OleDbParameter("@CameraUID", OleDbType.Integer);
                    param.Value = (int)cameraUID;
                    cmd.Parameters.Add(param);

                    // The procedure's row count is not checked. Only an exception turns the result
                    // into ERR_DB_QUERY.
                    cmd.ExecuteNonQuery();

                    ret = RET_TYPE.SUCCESS;
                }
                catch (Exception e)
                {
                    OutputDebugString((int)LOGLEVEL.CRITICAL, "InsertArchivingScheduleCamera::", e.ToString());
                    ret = RET_TYPE.ERR_DB_QUERY;
                }
                finally
                {
                    DisconnectDB(m_OleDbConnection);
                }
            }

            return ret;
        }

        /// <summary>
        /// Adds a link between an archiving schedule and an archiving task through
        /// spInsertArchivingScheduleTask. It follows the same steps as
        /// InsertArchivingScheduleCamera.
        /// </summary>
        public override RET_TYPE InsertArchivingScheduleTask(uint scheduleUID, uint taskUID)
        {
            RET_TYPE ret = RET_TYPE.FAIL;

            if (ConnectDB(m_OleDbConnection) == RET_TYPE.SUCCESS)
            {
                NIWOLEDBCommand cmd = new NIWOLEDBCommand(m_OleDbConnection, CommandType.StoredProcedure);
                try
                {
                    //----- Parameter
                    cmd.CommandText = "spInsertArchivingScheduleTask";

                    // Positional binding again: the schedule UID must be added before the task
                    // UID.
                    OleDbParameter param = new OleDbParameter("@UID", OleDbType.Integer);
                    param.Value = (int)scheduleUID;
                    cmd.Parameters.Add(param);
                    param = new OleDbParameter("@TaskUID", OleDbType.Integer);
                    param.Value = (int)taskUID;
                    cmd.Parameters.Add(param);

                    cmd.ExecuteNonQuery();

                    ret = RET_TYPE.SUCCESS;
                }
                catch (Exception e)
                {
                    OutputDebugString((int)LOGLEVEL.CRITICAL, "InsertArchivingScheduleTask::", e.ToString());
                    ret = RET_TYPE.ERR_DB_QUERY;
                }
                finally
                {
                    DisconnectDB(m_OleDbConnection);
                }
            }

            return ret;
        }

        //======================================================================================================
        // base
        //======================================================================================================
        public override RET_TYPE UpdateUnit(BaseObj qryObj, QUERY_MODE mode)
        {
            // UpdateUnit writes qryObj back to the database. GetUnitUpdateSP, given the command by
            // ref together with the object and the mode, sets up the call that is then run here.
            RET_TYPE ret = RET_TYPE.FAIL;

            if (ConnectDB(m_OleDbConnection) == RET_TYPE.SUCCESS)
            {
                // The command is created as a stored-procedure command before GetUnitUpdateSP sees
                // it, so whatever it sets up runs in that mode on the open connection.
                NIWOLEDBCommand cmd = new NIWOLEDBCommand(m_OleDbConnection, CommandType.StoredProcedure);
                try
                {
                    //----- Parameter
                    GetUnitUpdateSP(ref cmd, qryObj, mode);

                    // Runs the command as GetUnitUpdateSP left it. An exception from building the
                    // parameters or from running them both end in the catch below.
                    cmd.ExecuteNonQuery();

                    ret = RET_TYPE.SUCCESS;
                }
                catch (Exception e)
                {
                    OutputDebugString((int)LOGLEVEL.CRITICAL, "UpdateUnit", e.ToString());
                    ret = RET_TYPE.ERR_DB_QUERY;
                }
                finally
                {
                    DisconnectDB(m_OleDbConnection);
                }
            }

            return ret;
        }

        /// <summary>
        /// Uses the same update path as UpdateUnit, but always with QUERY_MODE.NET_MSG_MODE, so
        /// callers cannot choose the mode.
        /// </summary>
        public override RET_TYPE UpdateBookmarkCameraOID(BaseObj qryObj)
        {
            RET_TYPE ret = RET_TYPE.FAIL;

            if (ConnectDB(m_OleDbConnection) == RET_TYPE.SUCCESS)
            {
                NIWOLEDBCommand cmd = new NIWOLEDBCommand(m_OleDbConnection, CommandType.StoredProcedure);
                try
                {
                    //----- Parameter
                    GetUnitUpdateSP(ref cmd, qryObj, QUERY_MODE.NET_MSG_MODE);

                    cmd.ExecuteNonQuery();

                    ret = RET_TYPE.SUCCESS;
                }
                catch (Exception e)
                {
                    OutputDebugString((int)LOGLEVEL.CRITICAL, "UpdateBookmarkCameraOID err = {0}", e.ToString());
                    ret = RET_TYPE.ERR_DB_QUERY;
                }
                finally
                {
                    DisconnectDB(m_OleDbConnection);
                }
            }

            return ret;
        }

        /// <summary>
        /// Empties every unit, bookmark and archiving table listed below with one DELETE each, all
        /// on one connection.
        /// </summary>
        public override RET_TYPE DeleteAll()
        {
            RET_TYPE ret = RET_TYPE.FAIL;

            if (ConnectDB(m_OleDbConnection) == RET_TYPE.SUCCESS)
            {
                // A plain-text command is reused for all the DELETE statements that follow.
                NIWOLEDBCommand cmd = new NIWOLEDBCommand(m_OleDbConnection, CommandType.Text);
                try
                {
                    //---- Unit delete check
                    cmd.CommandTextExecuteNonQuery("DELETE FROM [MasterServer]");
                    // The statements run in the order written. If one throws, the catch logs it,
                    // the remaining tables are not reached and ERR_DB_QUERY is returned.
                    cmd.CommandTextExecuteNonQuery("DELETE FROM [StorageServer]");
                    cmd.CommandTextExecuteNonQuery("DELETE FROM [Device]");
                    cmd.CommandTextExecuteNonQuery("DELETE FROM [Camera]");
                    cmd.CommandTextExecuteNonQuery("DELETE FROM [Video]");
                    cmd.CommandTextExecuteNonQuery("DELETE FROM [Site]");
                    cmd.CommandTextExecuteNonQuery("DELETE FROM [Layout]");
                    cmd.CommandTextExecuteNonQuery("DELETE FROM [AlarmIn]");
                    cmd.CommandTextExecuteNonQuery("DELETE FROM [AlarmOut]");
                    cmd.CommandTextExecuteNonQuery("DELETE FROM [User]");
                    cmd.CommandTextExecuteNonQuery("DELETE FROM [Holiday]");
                    cmd.CommandTextExecuteNonQuery("DELETE FROM [ScheduleRecord]");
                    // Unit is cleared after the type tables above it (MasterServer, Device, Camera
                    // and so on), which hold one row per unit of that type.
                    cmd.CommandTextExecuteNonQuery("DELETE FROM [Unit]");
                    cmd.CommandTextExecuteNonQuery("DELETE FROM [ScheduleRemoteBackup]");
                    cmd.CommandTextExecuteNonQuery("DELETE FROM [Bookmark]");

                    //------ Archiving delete check
                    cmd.CommandTextExecuteNonQuery("DELETE FROM [ArchivingScheduleCamera]");
                    // The schedule–camera and schedule–task link tables are emptied before the
                    // ArchivingTask and ArchivingSchedule tables they point to.
                    cmd.CommandTextExecuteNonQuery("DELETE FROM [ArchivingScheduleTask]");

                    cmd.CommandTextExecuteNonQuery("DELETE FROM [ArchivingTask]");
                    cmd.CommandTextExecuteNonQuery("DELETE FROM [ArchivingSchedule]");

                    ret = RET_TYPE.SUCCESS;

                }
                catch (Exception e)
                {
                    OutputDebugString((int)LOGLEVEL.CRITICAL, "DeleteAll", e.ToString());
                    ret = RET_TYPE.ERR_DB_QUERY;
                }
                finally
                {
                    DisconnectDB(m_OleDbConnection);
                }
            }

            return ret;
        }

        /// <summary>
        /// Deletes one unit by qryObj's UID. It removes the row in the table for the unit's type,
        /// then the rows that refer to it, and finally the row in Unit.
        /// </summary>
        public override RET_TYPE DeleteUnitWithUID(BaseObj qryObj)
        {
            RET_TYPE ret = RET_TYPE.FAIL;

            if (ConnectDB(m_OleDbConnection) == RET_TYPE.SUCCESS)
            {
                NIWOLEDBCommand cmd = new NIWOLEDBCommand(m_OleDbConnection, CommandType.Text);
                try
                {
                    //----- Parameter
                    if (!(qryObj is Unit))
                    {
                        // A non-Unit argument throws, so the catch below returns ERR_DB_QUERY
                        // rather than FAIL.
                        throw new Exception("qryObj invalid");
                    }

                    // m_nType decides which tables are touched and m_nUID which rows. Both come
                    // from the caller's object, not from the database.
                    Unit p = qryObj as Unit;

                    string deleteQuery = "";
                    // Picks the type table to clear. A type with no case leaves deleteQuery
                    // empty.
                    switch (p.m_nType)
                    {
                        case UNIT_TYPE.MASTER_SERVER:
                            deleteQuery =
                                string.Format("DELETE FROM [MasterServer] WHERE [UID] = {0};", p.m_nUID);
                            break;

                        case UNIT_TYPE.STORAGE_SERVER:
                            // For a storage server this first statement removes its disks, found
                            // by StorageUID. Its own StorageServer row is removed separately after
                            // the switch.
                            deleteQuery =
                                string.Format("DELETE FROM [StorageDisk] WHERE [StorageUID] = {0};", p.m_nUID);
                            break;

                        case UNIT_TYPE.DEV_RECORDING_SERVER:
                        case UNIT_TYPE.DEV_BACKUP_SERVER:
                        case UNIT_TYPE.DEV_REMOTE_STORAGE_SERVER:
                        case UNIT_TYPE.DEV_ANALOG_RECORDER:
                        case UNIT_TYPE.DEV_NVR:
                            // All five recording-device kinds share the Device table and are
                            // removed by UID.
                            deleteQuery =
                                string.Format("DELETE FROM [Device] WHERE [UID] = {0};", p.m_nUID);
                            break;

                        case UNIT_TYPE.CAM_LOCAL:
                            deleteQuery =
                                string.Format("DELETE FROM [Camera] WHERE [UID] = {0};", p.m_nUID);
                            break;

                        case UNIT_TYPE.VIDEO_CHANNEL:
                            deleteQuery =
                                string.Format("DELETE FROM [Video] WHERE [UID] = {0};", p.m_nUID);
                            break;

                        case UNIT_TYPE.LAYOUT:
                            deleteQuery =
                                string.Format("DELETE FROM [Layout] WHERE [UID] = {0};", p.m_nUID);
                            break;

                        case UNIT_TYPE.SITE:
                            deleteQuery =
                                string.Format("DELETE FROM [Site] WHERE [UID] = {0};", p.m_nUID);
                            break;

                        case UNIT_TYPE.ALARM_INPUT:
                            deleteQuery =
                                string.Format("DELETE FROM [AlarmIn] WHERE [UID] = {0};", p.m_nUID);
                            break;

                        case UNIT_TYPE.ALARM_OUTPUT:
                            deleteQuery =
                                string.Format("DELETE FROM [AlarmOut] WHERE [UID] = {0};", p.m_nUID);
                            break;

                        case UNIT_TYPE.SCHEDULE_RECORD:
                            deleteQuery =
                                string.Format("DELETE FROM [ScheduleRecord] WHERE [UID] = {0};", p.m_nUID);
                            break;

                        case UNIT_TYPE.HOLIDAY:
                            deleteQuery =
                                string.Format("DELETE FROM [Holiday] WHERE [UID] = {0};", p.m_nUID);
                            break;

                        case UNIT_TYPE.EMAIL:
                            deleteQuery =
                                string.Format("DELETE FROM [Email] WHERE [UID] = {0};", p.m_nUID);
                            break;

                        case UNIT_TYPE.BACKUP_SCHEDULE:
                            deleteQuery =
                                string.Format("DELETE FROM [BackupSchedule] WHERE [UID] = {0};", p.m_nUID);
                            break;

                        case UNIT_TYPE.BACKUP_REMOTE:
                            deleteQuery =
                                string.Format("DELETE FROM [BackupRemote] WHERE [UID] = {0};", p.m_nUID);
                            break;

                        case UNIT_TYPE.USER:
                        case UNIT_TYPE.USER_GROUP:
                            // Users and user groups are both stored in the User table.
                            deleteQuery =
                                string.Format("DELETE FROM [User] WHERE [UID] = {0};", p.m_nUID);
                            break;

                        case UNIT_TYPE.EVENT_SOUND_FILE:
                            deleteQuery =
                                string.Format("DELETE FROM [EventSoundFile] WHERE [UID] = {0};", p.m_nUID);
                            break;

                        case UNIT_TYPE.SCHEDULE_REMOTE_BACKUP:
                            deleteQuery =
                                string.Format("DELETE FROM [ScheduleRemoteBackup] WHERE [UID] = {0};", p.m_nUID);
                            break;

                        case UNIT_TYPE.ARCHIVING_TASK:
                            deleteQuery =
                                string.Format("DELETE FROM [ArchivingTask] WHERE [UID] = {0};", p.m_nUID);
                            break;

                        case UNIT_TYPE.ARCHIVING_SCHEDULE:
                            deleteQuery =
                                string.Format("DELETE FROM [ArchivingSchedule] WHERE [UID] = {0};", p.m_nUID);
                            break;
                    }

                    // Runs the type-table DELETE chosen above, before any dependent rows are
                    // touched.
                    cmd.CommandTextExecuteNonQuery(deleteQuery);
                    // Storage servers need a second statement, because the switch only removed
                    // their StorageDisk rows.
                    if (p.m_nType == UNIT_TYPE.STORAGE_SERVER)
                    {
                        cmd.CommandTextExecuteNonQuery(string.Format("DELETE FROM [StorageServer] WHERE [UID] = {0};", p.m_nUID));
                    }

                    // remote backup device
                    if (p.m_nType == UNIT_TYPE.DEV_RECORDING_SERVER || p.m_nType == UNIT_TYPE.DEV_BACKUP_SERVER ||
                        p.m_nType == UNIT_TYPE.DEV_REMOTE_STORAGE_SERVER || p.m_nType == UNIT_TYPE.DEV_ANALOG_RECORDER ||
                        p.m_nType == UNIT_TYPE.DEV_NVR) 
                    {
                        // Devices also lose their rows in BackupRemoteDevice, keyed by DeviceUID.
                        cmd.CommandTextExecuteNonQuery(string.Format("DELETE FROM [BackupRemoteDevice] WHERE [DeviceUID] = {0};", p.m_nUID));
                    }
                    else if (p.m_nType == UNIT_TYPE.CAM_LOCAL)
                    {
                        // A local camera is removed from four link tables keyed by CameraUID:
                        // alarm inputs, the two e-mail tables and backup schedules.
                        cmd.CommandTextExecuteNonQuery(string.Format("DELETE FROM [CameraAlarmIn] WHERE [CameraUID] = {0};", p.m_nUID));
                        cmd.CommandTextExecuteNonQuery(string.Format("DELETE FROM [EmailCameraAlarm] WHERE [CameraUID] = {0};", p.m_nUID));
                        cmd.CommandTextExecuteNonQuery(string.Format("DELETE FROM [EmailCamera] WHERE [CameraUID] = {0};", p.m_nUID));
                        cmd.CommandTextExecuteNonQuery(string.Format("DELETE FROM [BackupScheduleCamera] WHERE [CameraUID] = {0};", p.m_nUID));
                    }
                    else if (p.m_nType == UNIT_TYPE.ARCHIVING_SCHEDULE)
                    {
                        // The task list is only available when qryObj is really an
                        // ArchivingSchedule. If it is a plain Unit with this type, only the
                        // ArchivingSchedule row and the Unit row are removed.
                        ArchivingSchedule archivingSchedule = qryObj as ArchivingSchedule;
                        if (archivingSchedule != null)
                        {
                            // Each task listed in the schedule object is deleted from both
                            // ArchivingTask and Unit, so the tasks do not remain after their
                            // schedule is deleted.
                            foreach (ArchivingTask archivingTask in (qryObj as ArchivingSchedule).m_ArchivingTaskList)
                            {
                                //--- archiving task 삭제
                                cmd.CommandTextExecuteNonQuery(string.Format("DELETE FROM [ArchivingTask] WHERE [UID] = {0};", archivingTask.m_nUID));
                                cmd.CommandTextExecuteNonQuery(string.Format("DELETE FROM [Unit] WHERE [UID] = {0};", archivingTask.m_nUID));
                            }
                            // After the tasks are gone, the schedule's link rows to tasks and
                            // cameras are removed by ScheduleUID.
                            cmd.CommandTextExecuteNonQuery(string.Format("DELETE FROM [ArchivingScheduleTask] WHERE [ScheduleUID] = {0};", p.m_nUID));
                            cmd.CommandTextExecuteNonQuery(string.Format("DELETE FROM [ArchivingScheduleCamera] WHERE [ScheduleUID] = {0};", p.m_nUID));
                        }
                    }
                    else if (p.m_nType == UNIT_TYPE.ARCHIVING_TASK)
                    {
                        ArchivingTask archivingTask = qryObj as ArchivingTask;
                        // The ArchivingScheduleTask cleanup only runs when qryObj is an actual
                        // ArchivingTask, even though the key used is p.m_nUID.
                        if (archivingTask != null)
                        {
                            //--- scheduleTask 삭제
                            cmd.CommandTextExecuteNonQuery(string.Format("DELETE FROM [ArchivingScheduleTask] WHERE [TaskUID] = {0};", p.m_nUID));
                        }
                    }

                    // main delete
                    cmd.CommandTextExecuteNonQuery(string.Format("DELETE FROM [Unit] WHERE [UID] = {0};", p.m_nUID));

                    // SUCCESS means every statement ran without an exception. Rows affected are
                    // not counted, so a UID with no rows still succeeds.
                    ret = RET_TYPE.SUCCESS;
                }
                catch (Exception e)
                {
                    OutputDebugString((int)LOGLEVEL.CRITICAL, "DeleteUnitWithUID", e.ToString());
                    ret = RET_TYPE.ERR_DB_QUERY;
                }
                finally
                {
                    DisconnectDB(m_OleDbConnection);
                }
            }

            return ret;
        }

        /// <summary>
        /// Deletes every unit whose Status equals qryObj's m_nStatus. It first collects their UIDs,
        /// then looks up each unit's type in the database and removes the matching type-table row,
        /// extra rows and the Unit row.
        /// </summary>
        public override RET_TYPE DeleteUnitWithStatus(BaseObj qryObj)
        {
            RET_TYPE ret = RET_TYPE.FAIL;

            if (ConnectDB(m_OleDbConnection) == RET_TYPE.SUCCESS)
            {
                NIWOLEDBCommand cmd = new NIWOLEDBCommand(m_OleDbConnection, CommandType.Text);
                try
                {
                    //----- Parameter
                    Unit p;
                    string query = "";

                    // As in DeleteUnitWithUID, a non-Unit argument throws and ends as
                    // ERR_DB_QUERY.
                    if (!(qryObj is Unit))
                        throw new Exception("qryObj invalid");

                    p = qryObj as Unit;

                    //------ query
                    List<uint> uidList = new List<uint>();
                    // m_nStatus is written into the SQL text. Only units in that state are
                    // selected, and with no match the loop below does nothing.
                    query = string.Format("SELECT [UID] FROM [Unit] WHERE [Status] = {0}", p.m_nStatus);
                    cmd.CommandText = query;

                    // All matching UIDs are read into memory first, and the reader is closed, so
                    // the same command can then be reused for the per-unit queries and deletes.
                    OleDbDataReader reader = cmd.ExecuteReader();
                    while (reader.Read())
                    {
                        uidList.Add((uint)reader.GetInt32(0));
                    }
                    reader.Close();

                    UNIT_TYPE type = UNIT_TYPE.UNDEF;
                    // For each collected UID, the type is read from Unit rather than taken from
                    // qryObj, because the units can be of different types.
                    for (int i = 0; i < uidList.Count; i++)
                    {
                        query = string.Format("SELECT [Type] FROM [Unit] WHERE [UID] = {0}", uidList[i]);
                        cmd.CommandText = query;
                        reader = cmd.ExecuteReader();
                        // This assumes the row is still present. If it is gone, GetInt32 throws
                        // and the whole call ends as ERR_DB_QUERY, leaving the later UIDs
                        // untouched.
                        reader.Read();
                        type = (UNIT_TYPE)reader.GetInt32(0);
                        reader.Close();

                        // deleteQuery starts as the SELECT just run. For a type with no case
                        // below, that SELECT is what gets executed at the
                        // CommandTextExecuteNonQuery call, and no type-table row is deleted.
                        string deleteQuery = query;
                        switch (type)
                        {
                            case UNIT_TYPE.MASTER_SERVER:
                                deleteQuery =
                                    string.Format("DELETE FROM [MasterServer] WHERE [UID] = {0};", uidList[i]);
                                break;

                            case UNIT_TYPE.STORAGE_SERVER:
                                // Here the StorageServer row is removed in the switch, and its
                                // StorageDisk rows follow just after.
                                deleteQuery =
                                    string.Format("DELETE FROM [StorageServer] WHERE [UID] = {0};", uidList[i]);
                                break;

                            case UNIT_TYPE.DEV_RECORDING_SERVER:
                            case UNIT_TYPE.DEV_BACKUP_SERVER:
                            case UNIT_TYPE.DEV_REMOTE_STORAGE_SERVER:
                            case UNIT_TYPE.DEV_ANALOG_RECORDER:
                            case UNIT_TYPE.DEV_NVR:
                                deleteQuery =
                                    string.Format("DELETE FROM [Device] WHERE [UID] = {0};", uidList[i]);
                                break;
                            case UNIT_TYPE.CAM_LOCAL:
                                deleteQuery =
                                    string.Format("DELETE FROM [Camera] WHERE [UID] = {0};", uidList[i]);
                                break;

                            case UNIT_TYPE.VIDEO_CHANNEL:
                                deleteQuery =
                                    string.Format("DELETE FROM [Video] WHERE [UID] = {0};", uidList[i]);
                                break;

                            case UNIT_TYPE.LAYOUT:
                                deleteQuery =
                                    string.Format("DELETE FROM [Layout] WHERE [UID] = {0};", uidList[i]);
                                break;

                            case UNIT_TYPE.SITE:
                                deleteQuery =
                                    string.Format("DELETE FROM [Site] WHERE [UID] = {0};", uidList[i]);
                                break;

                            case UNIT_TYPE.ALARM_INPUT:
                                deleteQuery =
                                    string.Format("DELETE FROM [AlarmIn] WHERE [UID] = {0};", uidList[i]);
                                break;

                            case UNIT_TYPE.ALARM_OUTPUT:
                                deleteQuery =
                                    string.Format("DELETE FROM [AlarmOut] WHERE [UID] = {0};", uidList[i]);
                                break;

                            case UNIT_TYPE.HOLIDAY:
                                deleteQuery =
                                    string.Format("DELETE FROM [Holiday] WHERE [UID] = {0};", uidList[i]);
                                break;

                            case UNIT_TYPE.USER:
                            case UNIT_TYPE.USER_GROUP:
                                deleteQuery =
                                    string.Format("DELETE FROM [User] WHERE [UID] = {0};", uidList[i]);
                                break;

                            case UNIT_TYPE.EVENT_SOUND_FILE:
                                deleteQuery =
                                    string.Format("DELETE FROM [EventSoundFile] WHERE [UID] = {0};", uidList[i]);
                                break;
                        }
                        // Runs the type-table statement chosen above, or the SELECT fallback.
                        cmd.CommandTextExecuteNonQuery(deleteQuery);

                        // A storage server's disks go with it, as in DeleteUnitWithUID.
                        if (type == UNIT_TYPE.STORAGE_SERVER)
                        {
                            // The storage UID is passed as a positional parameter that fills the
                            // single ? in the statement below.
                            OleDbParameter param = new OleDbParameter("@StorageUID", OleDbType.Integer);
                            param.Value = (int)uidList[i];
                            cmd.Parameters.Add(param);
                            cmd.CommandTextExecuteNonQuery("DELETE FROM [StorageDisk] WHERE [StorageUID] = ?;");
                            // The parameter is cleared right away so that later statements on this
                            // shared command do not carry a leftover parameter.
                            cmd.Parameters.Clear();
                        }

                        // SCHEDULE_RECORD has no switch case, so its ScheduleRecord row is deleted
                        // here, after the fallback SELECT has run.
                        if (type == UNIT_TYPE.SCHEDULE_RECORD)
                        {
                            cmd.CommandTextExecuteNonQuery(string.Format("DELETE FROM [ScheduleRecord] WHERE [UID] = {0};", uidList[i]));
                        }

                        // main delete
                        cmd.CommandTextExecuteNonQuery(string.Format("DELETE FROM [Unit] WHERE [UID] = {0};", uidList[i]));
                    }
                    // SUCCESS is returned once every selected UID has been processed. With no
                    // matching units, nothing is deleted and SUCCESS is still returned.
                    ret = RET_TYPE.SUCCESS;
                }
                catch (Exception e)
                {
                    OutputDebugString((int)LOGLEVEL.CRITICAL, "DeleteUnitWithStatus", e.ToString());
                    ret = RET_TYPE.ERR_DB_QUERY;
                }
                finally
                {
                    DisconnectDB(m_OleDbConnection);
                }
            }

            return ret;
        }

        /// <summary>
        /// Deletes every row in Unit whose Type column equals a value derived from qryObj. Only the
        /// Unit table is touched, not the type tables.
        /// </summary>
        public override RET_TYPE DeleteUnitWithType(BaseObj qryObj)
        {
            RET_TYPE ret = RET_TYPE.FAIL;

            if (ConnectDB(m_OleDbConnection) == RET_TYPE.SUCCESS)
            {
                NIWOLEDBCommand cmd = new NIWOLEDBCommand(m_OleDbConnection, CommandType.Text);
                try
                {
                    //----- Parameter
                    Unit p;

                    //------ query
                    if (qryObj is Unit)
                    {
                        p = qryObj as Unit;

                        // type stays 0 unless qryObj is a storage server. So a STORAGE_SERVER
                        // argument deletes all Unit rows of that type, while any other type
                        // deletes the rows whose Type is 0.
                        int type = 0;
                        if (p.m_nType == UNIT_TYPE.STORAGE_SERVER)
                        {
                            type = (int)UNIT_TYPE.STORAGE_SERVER;
                        }
                        // The derived number is written directly into the statement as a plain
                        // integer.
                        cmd.CommandTextExecuteNonQuery(string.Format("DELETE FROM [Unit] WHERE [Type] = {0};",
                            type));

                        // A non-Unit argument skips this branch without an exception, so FAIL is
                        // returned and nothing is deleted.
                        ret = RET_TYPE.SUCCESS;
                    }
                }
                catch (Exception e)
                {
                    OutputDebugString((int)LOGLEVEL.CRITICAL, "DeleteUnitWithType", e.ToString());
                    ret = RET_TYPE.ERR_DB_QUERY;
                }
                finally
                {
                    DisconnectDB(m_OleDbConnection);
                }
            }

            return ret;
        }

        /// <summary>
        /// Deletes one StorageDisk row, matched by both the owning storage UID and the disk name
        /// taken from a DiskInfo.
        /// </summary>
        public override RET_TYPE DeleteStorageDiskWithSUIDName(BaseObj qryObj)
        {
            RET_TYPE ret = RET_TYPE.FAIL;

            if (ConnectDB(m_OleDbConnection) == RET_TYPE.SUCCESS)
            {
                NIWOLEDBCommand cmd = new NIWOLEDBCommand(m_OleDbConnection, CommandType.Text);
                try
                {
                    //----- Parameter
                    if (qryObj is CommonLib.Control.DiskInfo) //disk
                    {
                        CommonLib.Control.DiskInfo p = qryObj as CommonLib.Control.DiskInfo;

                        // The numeric storage UID is formatted into the text, while the name goes
                        // through the ? placeholder, so its characters are passed as data and not
                        // as SQL.
                        cmd.CommandText = string.Format("DELETE FROM [StorageDisk] WHERE [StorageUID] = {0} AND [Name] = ?;",
                            p.m_nStorageUID);
                        OleDbParameter param = new OleDbParameter("@Name", OleDbType.VarWChar);
                        // A null name is sent as an empty string, so it only matches disks whose
                        // Name is empty.
                        param.Value = p.m_strName ?? "";
                        cmd.Parameters.Add(param);
                        cmd.ExecuteNonQuery();

                        // If qryObj is not a DiskInfo, nothing runs and FAIL is returned.
                        ret = RET_TYPE.SUCCESS;
                    }
                }
                catch (Exception e)
                {
                    OutputDebugString((int)LOGLEVEL.CRITICAL, "DeleteStorageDiskWithSUIDName", e.ToString());
                    ret = RET_TYPE.ERR_DB_QUERY;
                }
                finally
                {
                    DisconnectDB(m_OleDbConnection);
                }
            }

            return ret;
        }

        /// <summary>
        /// Works like DeleteStorageDiskWithSUIDName but on the NetworkDisk table, for a
        /// NetworkDiskInfo argument.
        /// </summary>
        public override RET_TYPE DeleteNetworkDiskWithSUIDName(BaseObj qryObj)
        {
            RET_TYPE ret = RET_TYPE.FAIL;

            if (ConnectDB(m_OleDbConnection) == RET_TYPE.SUCCESS)
            {
                NIWOLEDBCommand cmd = new NIWOLEDBCommand(m_OleDbConnection, CommandType.Text);
                try
                {
                    //----- Parameter
                    if (qryObj is CommonLib.Control.NetworkDiskInfo) //disk
                    {
                        CommonLib.Control.NetworkDiskInfo p = qryObj as CommonLib.Control.NetworkDiskInfo;

                        // Storage UID is formatted into the text and the name is bound to the
                        // single ? placeholder.
                        cmd.CommandText = string.Format("DELETE FROM [NetworkDisk] WHERE [StorageUID] = {0} AND [Name] = ?;",
                            p.m_nStorageUID);
                        OleDbParameter param = new OleDbParameter("@Name", OleDbType.VarWChar);
                        // A null name becomes an empty string before binding, as in the
                        // storage-disk delete.
                        param.Value = p.m_strName ?? "";
                        cmd.Parameters.Add(param);
                        cmd.ExecuteNonQuery();

                        ret = RET_TYPE.SUCCESS;
                    }
                }
                catch (Exception e)
                {
                    OutputDebugString((int)LOGLEVEL.CRITICAL, "DeleteNetworkDiskWithSUIDName", e.ToString());
                    ret = RET_TYPE.ERR_DB_QUERY;
                }
                finally
                {
                    DisconnectDB(m_OleDbConnection);
                }
            }

            return ret;
        }

        /// <summary>
        /// Removes all ScheduleLine rows belonging to a schedule record, keyed by its UID. The
        /// ScheduleRecord row itself is left in place.
        /// </summary>
        public override RET_TYPE DeleteScheduleLineWithSUID(BaseObj qryObj)
        {
            RET_TYPE ret = RET_TYPE.FAIL;

            if (ConnectDB(m_OleDbConnection) == RET_TYPE.SUCCESS)
            {
                NIWOLEDBCommand cmd = new NIWOLEDBCommand(m_OleDbConnection, CommandType.Text);
                try
                {
                    //----- Parameter
                    if (qryObj is ScheduleRecord)
                    {
                        ScheduleRecord p = qryObj as ScheduleRecord;

                        // Any number of lines can match, including none. Both outcomes return
                        // SUCCESS.
                        cmd.CommandTextExecuteNonQuery(string.Format("DELETE FROM [ScheduleLine] WHERE [ScheduleUID] = {0};",
                            p.m_nUID));

                        ret = RET_TYPE.SUCCESS;
                    }
                }
                catch (Exception e)
                {
                    OutputDebugString((int)LOGLEVEL.CRITICAL, "DeleteScheduleLineWithSUID", e.ToString());
                    ret = RET_TYPE.ERR_DB_QUERY;
                }
                finally
                {
                    DisconnectDB(m_OleDbConnection);
                }
            }

            return ret;
        }

        /// <summary>
        /// Removes all alarm-input links of a camera from CameraAlarmIn. The Camera row is kept.
        /// </summary>
        public override RET_TYPE DeleteCameraAlarmInWithCUID(BaseObj qryObj)
        {
            RET_TYPE ret = RET_TYPE.FAIL;

            if (ConnectDB(m_OleDbConnection) == RET_TYPE.SUCCESS)
            {
                NIWOLEDBCommand cmd = new NIWOLEDBCommand(m_OleDbConnection, CommandType.Text);
                try
                {
                    //----- Parameter
                    if (qryObj is Camera)
                    {
                        Camera p = qryObj as Camera;

                        // If qryObj is not a Camera, this is skipped and FAIL is returned.
                        cmd.CommandTextExecuteNonQuery(string.Format("DELETE FROM [CameraAlarmIn] WHERE [CameraUID] = {0};",
                            p.m_nUID));

                        ret = RET_TYPE.SUCCESS;
                    }
                }
                catch (Exception e)
                {
                    OutputDebugString((int)LOGLEVEL.CRITICAL, "DeleteCameraAlarmInWithCUID", e.ToString());
                    ret = RET_TYPE.ERR_DB_QUERY;
                }
                finally
                {
                    DisconnectDB(m_OleDbConnection);
                }
            }

            return ret;
        }

        /// <summary>
        /// Removes all camera links of a user group from UserGroupCamera, keyed by the User
        /// object's UID as UserGroupUID.
        /// </summary>
        public override RET_TYPE DeleteUserGroupCameraWithUGUID(BaseObj qryObj)
        {
            RET_TYPE ret = RET_TYPE.FAIL;

            if (ConnectDB(m_OleDbConnection) == RET_TYPE.SUCCESS)
            {
                NIWOLEDBCommand cmd = new NIWOLEDBCommand(m_OleDbConnection, CommandType.Text);
                try
                {
                    //----- Parameter
                    if (qryObj is User)
                    {
                        User p = qryObj as User;

                        // Only the link rows go. The user or group row in User is not touched.
                        cmd.CommandTextExecuteNonQuery(string.Format("DELETE FROM [UserGroupCamera] WHERE [UserGroupUID] = {0};",
                            p.m_nUID));

                        ret = RET_TYPE.SUCCESS;
                    }
                }
                catch (Exception e)
                {
                    OutputDebugString((int)LOGLEVEL.CRITICAL, "DeleteUserGroupCameraWithUGUID", e.ToString());
                    ret = RET_TYPE.ERR_DB_QUERY;
                }
                finally
                {
                    DisconnectDB(m_OleDbConnection);
                }
            }

            return ret;
        }

        /// <summary>
        /// Deletes every AutoRecoveryBackup row whose DisConnTime is at or before the ARBInfo's
        /// m_tDisConnTime, so all older entries are cleared in one statement.
        /// </summary>
        public override RET_TYPE DeleteARB(BaseObj qryObj)
        {
            RET_TYPE ret = RET_TYPE.FAIL;

            if (ConnectDB(m_OleDbConnection) == RET_TYPE.SUCCESS)
            {
                NIWOLEDBCommand cmd = new NIWOLEDBCommand(m_OleDbConnection, CommandType.Text);
                try
                {
                    //----- Parameter
                    if (qryObj is CommonLib.Control.ARBInfo)
                    {
                        // If qryObj is not an ARBInfo, nothing is deleted and FAIL is returned.
                        CommonLib.Control.ARBInfo p = qryObj as CommonLib.Control.ARBInfo;

                        // The # delimiters mark an Access date literal. H gives the 24-hour clock,
                        // so 9:05 pm is written as 21:05:00. The invariant culture keeps the ':' time
                        // separator whatever the current culture's is.
                        cmd.CommandTextExecuteNonQuery(string.Format("DELETE FROM [AutoRecoveryBackup] WHERE [DisConnTime] <= #{0}#  ;",
                            p.m_tDisConnTime.ToString("yyyy-MM-dd H:mm:ss", System.Globalization.CultureInfo.InvariantCulture)));

                        // The comparison is <=, so a row stamped exactly at the given time is
                        // deleted too.
                        ret = RET_TYPE.SUCCESS;
                    }

                }
                catch (Exception e)
                {
                    OutputDebugString((int)LOGLEVEL.CRITICAL, "DeleteESB", e.ToString());
                    ret = RET_TYPE.ERR_DB_QUERY;
                }
                finally
                {
                    DisconnectDB(m_OleDbConnection);
                }
            }

            return ret;
        }

        /// <summary>
        /// Deletes the AutoRecoveryBackup rows matching both the ARBInfo's UID and its ID, unlike
        /// DeleteARB, which deletes by time.
        /// </summary>
        public override RET_TYPE DeleteARBTimeline(BaseObj qryObj)
        {
            RET_TYPE ret = RET_TYPE.FAIL;

            if (ConnectDB(m_OleDbConnection) == RET_TYPE.SUCCESS)
            {
                NIWOLEDBCommand cmd = new NIWOLEDBCommand(m_OleDbConnection, CommandType.Text);
                try
                {
                    //----- Parameter
                    if (qryObj is CommonLib.Control.ARBInfo)
                    {
                        CommonLib.Control.ARBInfo p = qryObj as CommonLib.Control.ARBInfo;

                        // Both keys are formatted into the text, and a row must match both to be
                        // removed.
                        cmd.CommandTextExecuteNonQuery(string.Format("DELETE FROM [AutoRecoveryBackup] WHERE  [UID] = {0} AND  [ID] = {1} ;",
                            p.m_nUID, p.m_nID));

                        ret = RET_TYPE.SUCCESS;
                    }

                }
                catch (Exception e)
                {
                    OutputDebugString((int)LOGLEVEL.CRITICAL, "DeleteESBTimeline", e.ToString());
                    ret = RET_TYPE.ERR_DB_QUERY;
                }
                finally
                {
                    DisconnectDB(m_OleDbConnection);
                }
            }

            return ret;
        }
    }
}
