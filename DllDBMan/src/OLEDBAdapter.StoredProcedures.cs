/*
 * Part of OLEDBAdapter, an ADOManager over an OLE DB connection held in the shared
 * m_OleDbConnection field, covering two kinds of work. The public Delete methods each do a full
 * round trip. They call ConnectDB, cast the query object, run one DELETE through an
 * NIWOLEDBCommand, log any exception, and always call DisconnectDB in a finally block. The private
 * Get...SP helpers never connect or execute anything. They only fill a command the caller passes
 * in, setting a SQL text or stored procedure name and adding positional parameters chosen from a
 * QUERY_MODE value and the runtime type of the query object. OLE DB binds parameters by position,
 * not by name, so the order of Parameters.Add calls in every helper must match the order the
 * statement or procedure expects.
 */
using System;
using System.Data;
using System.Data.OleDb;
using CommonLib.Units;
using CommonLib.Control;

namespace DllDBMan
{
    partial class OLEDBAdapter : ADOManager
    {
        /// <summary>
        /// Deletes the one Bookmark row whose UID equals the bookmark's m_nUID. For m_nUID 42 the
        /// text becomes "DELETE FROM [Bookmark] WHERE  [UID] = 42 ;". Success is reported once the
        /// statement runs, and no returned row count is inspected. A UID that matches nothing still
        /// returns RESULT_SUCCESS.
        /// </summary>
        public override CommonLib.RET_TYPE DeleteBookmark(CommonLib.BaseObj qryObj)
        {
            // RESULT_ERROR stays the answer in two cases: the connection cannot be opened, or
            // qryObj is not a Bookmark.
            CommonLib.RET_TYPE retVal = CommonLib.RET_TYPE.RESULT_ERROR;

            // Nothing else runs unless the connection opens. In that case the finally block is
            // never entered, so DisconnectDB is not called for a connection that never opened.
            if (ConnectDB(m_OleDbConnection) == CommonLib.RET_TYPE.RESULT_SUCCESS)
            {
                NIWOLEDBCommand oleDbCommand = new NIWOLEDBCommand(m_OleDbConnection, CommandType.Text);

                try
                {
                    // An "as" cast yields null for any other type, including a null qryObj. A
                    // wrong type therefore falls through to RESULT_ERROR without throwing.
                    CommonLib.Units.Bookmark bookMark = qryObj as CommonLib.Units.Bookmark;
                    if (bookMark != null)
                    {
                        oleDbCommand.CommandTextExecuteNonQuery(
                            String.Format("DELETE FROM [Bookmark] WHERE  [UID] = {0} ;",
                                    bookMark.m_nUID));
                        retVal = CommonLib.RET_TYPE.RESULT_SUCCESS;
                    }
                }
                catch (Exception ex)
                {
                    // Exceptions are logged with the method name and reported as
                    // RESULT_SYSTEM_ERROR. Callers can tell a database failure apart from a
                    // rejected input, which gives RESULT_ERROR.
                    OutputDebugString((int)CommonLib.PRINT_LEVEL.LEV_ERROR, "DeleteBookmark", ex.ToString());
                    retVal = CommonLib.RET_TYPE.RESULT_SYSTEM_ERROR;
                }
                finally
                {
                    // Runs after success and after a caught exception alike. Each call opens and
                    // closes the shared connection itself, so callers must not expect it to stay
                    // open afterwards.
                    DisconnectDB(m_OleDbConnection);
                }
            }
            return retVal;
        }

        /// <summary>
        /// Deletes every bookmark for one camera whose StartTime lies in the closed range
        /// [m_nStartTime, m_nEndTime] and whose OverlapTrackID matches. For example, start 100, end
        /// 200 and track 3 produce "... [StartTime] &gt;= 100 AND [StartTime] &lt;= 200 AND
        /// [OverlapTrackID] = 3;". Only the start time is tested, so a bookmark starting at 200 is
        /// removed however far it extends. If the start is greater than the end, no rows match and
        /// the method still returns success.
        /// </summary>
        public override CommonLib.RET_TYPE AutoDeleteBookmark(CommonLib.BaseObj qryObj)
        {
            CommonLib.RET_TYPE retVal = CommonLib.RET_TYPE.RESULT_ERROR;
            if (ConnectDB(m_OleDbConnection) == CommonLib.RET_TYPE.RESULT_SUCCESS)
            {
                NIWOLEDBCommand oleDbCommand = new NIWOLEDBCommand(m_OleDbConnection, CommandType.Text);

                try
                {
                    // This method expects a BookmarkQuery, not the Bookmark that DeleteBookmark
                    // takes. Passing a Bookmark here yields RESULT_ERROR.
                    CommonLib.Units.BookmarkQuery bookMark = qryObj as CommonLib.Units.BookmarkQuery;

                    if (bookMark != null)
                    {
                        // The three numbers are written straight into the text. The camera OID is
                        // the only value sent as a parameter, through the single "?" placeholder.
                        string cmd = String.Format("DELETE FROM [Bookmark] " +
                            "WHERE [CameraOID] = ? and [StartTime] >= {0} AND [StartTime] <= {1} AND [OverlapTrackID] = {2};",
                            bookMark.m_nStartTime, bookMark.m_nEndTime, bookMark.m_nOverlapTrackID);

                        // The "@CameraOID" name is only a label. The provider fills the "?" with
                        // the first parameter in the collection, so this must remain the only
                        // parameter added.
                        OleDbParameter oleDbParameter = new OleDbParameter("@CameraOID", OleDbType.VarChar);
                        // A null OID is replaced by an empty string, so DBNull is never sent. A
                        // null OID therefore matches rows whose CameraOID is empty rather than
                        // matching nothing.
                        oleDbParameter.Value = (object)bookMark.m_strCameraOID ?? String.Empty;
                        oleDbCommand.Parameters.Add(oleDbParameter);

                        // The text is set after the parameter. Both only need to be in place
                        // before ExecuteNonQuery.
                        oleDbCommand.CommandText = cmd;
                        oleDbCommand.ExecuteNonQuery();
                        retVal = CommonLib.RET_TYPE.RESULT_SUCCESS;
                    }
                }
                catch (Exception ex)
                {
                    OutputDebugString((int)CommonLib.PRINT_LEVEL.LEV_ERROR, "AutoDeleteBookmark", ex.ToString());
                    retVal = CommonLib.RET_TYPE.RESULT_SYSTEM_ERROR;
                }
                finally
                {
                    DisconnectDB(m_OleDbConnection);
                }
            }
            return retVal;
        }

        /// <summary>
        /// Removes every ArchivingScheduleCamera row whose ScheduleUID equals the schedule's
        /// m_nUID, so one call may delete many rows. It follows the same connect, cast, execute and
        /// disconnect pattern as DeleteBookmark. Its log tag ends in "::".
        /// </summary>
        public override CommonLib.RET_TYPE DeleteArchivingScheduleCamera(CommonLib.BaseObj qryObj)
        {
            CommonLib.RET_TYPE retVal = CommonLib.RET_TYPE.RESULT_ERROR;

            if (ConnectDB(m_OleDbConnection) == CommonLib.RET_TYPE.RESULT_SUCCESS)
            {
                NIWOLEDBCommand oleDbCommand = new NIWOLEDBCommand(m_OleDbConnection, CommandType.Text);

                try
                {
                    CommonLib.Units.ArchivingSchedule archivingSchedule = qryObj as CommonLib.Units.ArchivingSchedule;
                    if (archivingSchedule != null)
                    {
                        oleDbCommand.CommandTextExecuteNonQuery(
                            String.Format("DELETE FROM [ArchivingScheduleCamera] WHERE  [ScheduleUID] = {0} ;",
                                    archivingSchedule.m_nUID));
                        retVal = CommonLib.RET_TYPE.RESULT_SUCCESS;
                    }
                }
                catch (Exception ex)
                {
                    OutputDebugString((int)CommonLib.PRINT_LEVEL.LEV_ERROR, "DeleteArchivingScheduleCamera::", ex.ToString());
                    retVal = CommonLib.RET_TYPE.RESULT_SYSTEM_ERROR;
                }
                finally
                {
                    DisconnectDB(m_OleDbConnection);
                }
            }
            return retVal;
        }

        /// <summary>
        /// Removes every ArchivingScheduleTask row linked to the schedule's m_nUID, using the same
        /// ArchivingSchedule input as the camera variant. Neither method touches a table holding
        /// the schedule itself, so removing a schedule completely takes more than these calls.
        /// </summary>
        public override CommonLib.RET_TYPE DeleteArchivingScheduleTask(CommonLib.BaseObj qryObj)
        {
            CommonLib.RET_TYPE retVal = CommonLib.RET_TYPE.RESULT_ERROR;

            if (ConnectDB(m_OleDbConnection) == CommonLib.RET_TYPE.RESULT_SUCCESS)
            {
                NIWOLEDBCommand oleDbCommand = new NIWOLEDBCommand(m_OleDbConnection, CommandType.Text);

                try
                {
                    CommonLib.Units.ArchivingSchedule archivingSchedule = qryObj as CommonLib.Units.ArchivingSchedule;
                    if (archivingSchedule != null)
                    {
                        oleDbCommand.CommandTextExecuteNonQuery(
                            String.Format("DELETE FROM [ArchivingScheduleTask] WHERE  [ScheduleUID] = {0} ;",
                                    archivingSchedule.m_nUID));
                        retVal = CommonLib.RET_TYPE.RESULT_SUCCESS;
                    }
                }
                catch (Exception ex)
                {
                    OutputDebugString((int)CommonLib.PRINT_LEVEL.LEV_ERROR, "DeleteArchivingScheduleTask::", ex.ToString());
                    retVal = CommonLib.RET_TYPE.RESULT_SYSTEM_ERROR;
                }
                finally
                {
                    DisconnectDB(m_OleDbConnection);
                }
            }
            return retVal;
        }

        /// <summary>
        /// Deletes the AutoRecoveryBackup row whose UID equals the ARBInfo's m_nUID. Anything other
        /// than an ARBInfo yields RESULT_ERROR.
        /// </summary>
        public override CommonLib.RET_TYPE DeleteARBAllTimeline(CommonLib.BaseObj qryObj)
        {
            CommonLib.RET_TYPE retVal = CommonLib.RET_TYPE.RESULT_ERROR;

            if (ConnectDB(m_OleDbConnection) == CommonLib.RET_TYPE.RESULT_SUCCESS)
            {
                NIWOLEDBCommand oleDbCommand = new NIWOLEDBCommand(m_OleDbConnection, CommandType.Text);

                try
                {
                    CommonLib.Control.ARBInfo esbInfo = qryObj as CommonLib.Control.ARBInfo;
                    if (esbInfo != null)
                    {
                        oleDbCommand.CommandTextExecuteNonQuery(
                            String.Format("DELETE FROM [AutoRecoveryBackup] WHERE  [UID] = {0} ;",
                                    esbInfo.m_nUID));
                        retVal = CommonLib.RET_TYPE.RESULT_SUCCESS;
                    }
                }
                catch (Exception ex)
                {
                    // Errors from this method are logged under the tag "DeleteESBAllTimeline", not
                    // under the method's own name. Search the log for that tag.
                    OutputDebugString((int)CommonLib.PRINT_LEVEL.LEV_ERROR, "DeleteESBAllTimeline", ex.ToString());
                    retVal = CommonLib.RET_TYPE.RESULT_SYSTEM_ERROR;
                }
                finally
                {
                    DisconnectDB(m_OleDbConnection);
                }
            }
            return retVal;
        }

        /// <summary>
        /// Builds a plain SELECT of the Unit rows whose Type is the root type for the requested
        /// mode. For MODE_SELECT_NODE_ROOT the text is "SELECT * FROM Unit WHERE Type=" followed by
        /// the integer value of UT_ROOT_NODE. No parameters are added and qryObj is never read. The
        /// method returns nothing, so a caller cannot tell whether the text was set.
        /// </summary>
        private void GetSelectRootSP(ref NIWOLEDBCommand oleDbCommand, CommonLib.BaseObj qryObj,
                                     CommonLib.QUERY_MODE mode)
        {
            switch (mode)
            {
                // Modes that are not listed leave the command exactly as the caller passed it.
                default:
                    return;

                case CommonLib.QUERY_MODE.MODE_SELECT_USER_GROUP_ROOT:
                    oleDbCommand.CommandText = String.Format("SELECT * FROM Unit WHERE Type={0};",
                                                             (int)CommonLib.UNIT_TYPE.UT_ROOT_USERGROUP);
                    break;

                case CommonLib.QUERY_MODE.MODE_SELECT_NODE_ROOT:
                    oleDbCommand.CommandText = String.Format("SELECT * FROM Unit WHERE Type={0};",
                                                             (int)CommonLib.UNIT_TYPE.UT_ROOT_NODE);
                    break;

                case CommonLib.QUERY_MODE.MODE_SELECT_DEVICE_ROOT:
                    oleDbCommand.CommandText = String.Format("SELECT * FROM Unit WHERE Type={0};",
                                                             (int)CommonLib.UNIT_TYPE.UT_ROOT_DEVICE);
                    break;

                case CommonLib.QUERY_MODE.MODE_SELECT_SERVER_ROOT:
                // Both root modes reach a bare break, so the command text is left unchanged, the
                // same outcome as the default branch.
                case CommonLib.QUERY_MODE.MODE_SELECT_FAVORITE_GROUP_ROOT:
                    break;

                case CommonLib.QUERY_MODE.MODE_SELECT_STORAGE_ROOT:
                    oleDbCommand.CommandText = String.Format("SELECT * FROM Unit WHERE Type={0};",
                                                             (int)CommonLib.UNIT_TYPE.UT_ROOT_STORAGE);
                    break;
            }
        }

        /// <summary>
        /// Names the procedure spSelectCameraAlarmInWithCUID and binds the camera's m_nUID as its
        /// single integer argument. If qryObj is not a Camera, the procedure name is still set but
        /// no parameter is added. The mode argument is not used.
        /// </summary>
        private void GetSelectCameraAlarmInWithCUIDSP(ref NIWOLEDBCommand oleDbCommand, CommonLib.BaseObj qryObj,
                                                         CommonLib.QUERY_MODE mode)
        {
            oleDbCommand.CommandText = "spSelectCameraAlarmInWithCUID";

            OleDbParameter oleDbParameter;
            CommonLib.Units.Camera camera = qryObj as CommonLib.Units.Camera;
            if (camera != null)
            {
                oleDbParameter = new OleDbParameter("@CameraUID", OleDbType.Integer);
                oleDbParameter.Value = camera.m_nUID;
                oleDbCommand.Parameters.Add(oleDbParameter);
            }
        }

        /// <summary>
        /// Binds the m_nUID of a User object as the group UID. User groups are handled as User
        /// objects here: GetUnitInsertSP sends both MODE_INSERT_USER and MODE_INSERT_GROUP to
        /// spInsertUser. Nothing is bound for other types.
        /// </summary>
        private void GetSelectUserGroupCameraWithUGUIDSP(ref NIWOLEDBCommand oleDbCommand, CommonLib.BaseObj qryObj,
                                                        CommonLib.QUERY_MODE mode)
        {
            oleDbCommand.CommandText = "spSelectUserGroupCameraWithUGUID";

            OleDbParameter oleDbParameter;
            CommonLib.Units.User user = qryObj as CommonLib.Units.User;
            if (user != null)
            {
                oleDbParameter = new OleDbParameter("@UserGroupUID", OleDbType.Integer);
                oleDbParameter.Value = user.m_nUID;
                oleDbCommand.Parameters.Add(oleDbParameter);
            }
        }

        /// <summary>
        /// Binds two integers in order: the line's m_nParentLID as the schedule UID, then its day
        /// of week. Swapping the two Add calls would silently swap the procedure's arguments,
        /// because binding is positional.
        /// </summary>
        private void GetSelectScheduleLineListWithSUIDWeekSP(ref NIWOLEDBCommand oleDbCommand, CommonLib.BaseObj qryObj,
                                                             CommonLib.QUERY_MODE mode)
        {
            oleDbCommand.CommandText = "spSelectScheduleLineListWithSUIDWeek";

            OleDbParameter oleDbParameter;
            CommonLib.Units.ScheduleLine scheduleLine = qryObj as CommonLib.Units.ScheduleLine;
            if (scheduleLine != null)
            {
                oleDbParameter = new OleDbParameter("@ScheduleUID", OleDbType.Integer);
                oleDbParameter.Value = scheduleLine.m_nParentLID;
                oleDbCommand.Parameters.Add(oleDbParameter);

                oleDbParameter = new OleDbParameter("@DayOfWeek", OleDbType.Integer);
                oleDbParameter.Value = scheduleLine.m_nDayOfWeek;
                oleDbCommand.Parameters.Add(oleDbParameter);
            }
        }

        /// <summary>
        /// Binds the disk info's m_nStorageUID followed by its name, which is declared as VarChar
        /// of size 64. Only a DiskInfo is accepted. Compare the storage-server variant below, which
        /// takes the UID from a different object.
        /// </summary>
        private void GetSelectStorageDiskWithSUIDNameSP(ref NIWOLEDBCommand oleDbCommand, CommonLib.BaseObj qryObj,
                                                            CommonLib.QUERY_MODE mode)
        {
            oleDbCommand.CommandText = "spSelectStorageDiskWithSUIDName";

            OleDbParameter oleDbParameter;
            CommonLib.Control.DiskInfo diskinfo = qryObj as CommonLib.Control.DiskInfo;
            if (diskinfo != null)
            {
                oleDbParameter = new OleDbParameter("@StorageUID", OleDbType.Integer);
                oleDbParameter.Value = diskinfo.m_nStorageUID;
                oleDbCommand.Parameters.Add(oleDbParameter);

                oleDbParameter = new OleDbParameter("@Name", OleDbType.VarChar, 64);
                oleDbParameter.Value = diskinfo.m_strName;
                oleDbCommand.Parameters.Add(oleDbParameter);
            }
        }

        /// <summary>
        /// Here the storage UID comes from the StorageServer's own m_nUID, not from a disk record.
        /// This lists all disks of one server, while the SUIDName variant narrows the result to one
        /// disk by name.
        /// </summary>
        private void GetSelectStorageDiskWithSUIDSP(ref NIWOLEDBCommand oleDbCommand, CommonLib.BaseObj qryObj,
                                                        CommonLib.QUERY_MODE mode)
        {
            oleDbCommand.CommandText = "spSelectStorageDiskWithSUID";

            OleDbParameter oleDbParameter;
            CommonLib.Units.StorageServer storageserver = qryObj as CommonLib.Units.StorageServer;
            if (storageserver != null)
            {
                oleDbParameter = new OleDbParameter("@StorageUID", OleDbType.Integer);
                oleDbParameter.Value = storageserver.m_nUID;
                oleDbCommand.Parameters.Add(oleDbParameter);
            }
        }

        /// <summary>
        /// Same binding as GetSelectStorageDiskWithSUIDSP, with the server's own m_nUID as the only
        /// argument, but it names the network-disk procedure.
        /// </summary>
        private void GetSelectNetworkDiskWithSUIDSP(ref NIWOLEDBCommand oleDbCommand, CommonLib.BaseObj qryObj,
                                                        CommonLib.QUERY_MODE mode)
        {
            oleDbCommand.CommandText = "spSelectNetworkDiskWithSUID";

            OleDbParameter oleDbParameter;
            CommonLib.Units.StorageServer storageserver = qryObj as CommonLib.Units.StorageServer;
            if (storageserver != null)
            {
                oleDbParameter = new OleDbParameter("@StorageUID", OleDbType.Integer);
                oleDbParameter.Value = storageserver.m_nUID;
                oleDbCommand.Parameters.Add(oleDbParameter);
            }
        }

        /// <summary>
        /// Network-disk counterpart of GetSelectStorageDiskWithSUIDNameSP. It binds m_nStorageUID
        /// and a 64-character name in the same order, taken from a NetworkDiskInfo.
        /// </summary>
        private void GetSelectNetworkDiskWithSUIDNameSP(ref NIWOLEDBCommand oleDbCommand, CommonLib.BaseObj qryObj,
                                                            CommonLib.QUERY_MODE mode)
        {
            oleDbCommand.CommandText = "spSelectNetworkDiskWithSUIDName";

            OleDbParameter oleDbParameter;
            CommonLib.Control.NetworkDiskInfo networkdiskinfo = qryObj as CommonLib.Control.NetworkDiskInfo;
            if (networkdiskinfo != null)
            {
                oleDbParameter = new OleDbParameter("@StorageUID", OleDbType.Integer);
                oleDbParameter.Value = networkdiskinfo.m_nStorageUID;
                oleDbCommand.Parameters.Add(oleDbParameter);

                oleDbParameter = new OleDbParameter("@Name", OleDbType.VarChar, 64);
                oleDbParameter.Value = networkdiskinfo.m_strName;
                oleDbCommand.Parameters.Add(oleDbParameter);
            }
        }

        /// <summary>
        /// Maps each insert mode to a stored procedure name and the helper that adds that
        /// procedure's parameters. An unlisted mode returns RESULT_ERROR and leaves the command
        /// untouched. Every listed mode returns RESULT_SUCCESS, even when the helper added nothing
        /// because qryObj had the wrong type. Success here means the mode was recognised, not that
        /// the parameters are complete.
        /// </summary>
        private CommonLib.RET_TYPE GetUnitInsertSP(ref NIWOLEDBCommand oleDbCommand, CommonLib.BaseObj qryObj,
                                                        CommonLib.QUERY_MODE mode)
        {
            switch (mode)
            {
                default:
                    return CommonLib.RET_TYPE.RESULT_ERROR;

                case CommonLib.QUERY_MODE.MODE_INSERT_UNIT:
                    oleDbCommand.CommandText = "spInsertUnit";
                    GetUnitSPParamters(ref oleDbCommand, qryObj);
                    break;

                case CommonLib.QUERY_MODE.MODE_INSERT_MASTER_SERVER:
                    oleDbCommand.CommandText = "spInsertMasterServer";
                    GetMasterServerSPParamters(ref oleDbCommand, qryObj);
                    break;

                case CommonLib.QUERY_MODE.MODE_INSERT_STORAGE_SERVER:
                    oleDbCommand.CommandText = "spInsertStorageServer";
                    GetStorageServerSPParamters(ref oleDbCommand, qryObj);
                    break;

                case CommonLib.QUERY_MODE.MODE_INSERT_DEVICE:
                    oleDbCommand.CommandText = "spInsertDevice";
                    GetDeviceSPParamters(ref oleDbCommand, qryObj);
                    break;

                case CommonLib.QUERY_MODE.MODE_INSERT_CAMERA:
                    oleDbCommand.CommandText = "spInsertCamera";
                    GetCameraSPParamters(ref oleDbCommand, qryObj);
                    break;

                case CommonLib.QUERY_MODE.MODE_INSERT_CAMERA_ALARM_IN:
                    oleDbCommand.CommandText = "spInsertCameraAlarmIn";
                    GetCameraAlarmInSPParamters(ref oleDbCommand, qryObj);
                    break;

                case CommonLib.QUERY_MODE.MODE_INSERT_ALARM_IN:
                    oleDbCommand.CommandText = "spInsertAlarmIn";
                    GetAlarmInSPParamters(ref oleDbCommand, qryObj);
                    break;

                case CommonLib.QUERY_MODE.MODE_INSERT_ALARM_OUT:
                    oleDbCommand.CommandText = "spInsertAlarmOut";
                    GetAlarmOutSPParamters(ref oleDbCommand, qryObj);
                    break;

                case CommonLib.QUERY_MODE.MODE_INSERT_VIDEO:
                    oleDbCommand.CommandText = "spInsertVideo";
                    GetVideoSPParamters(ref oleDbCommand, qryObj);
                    break;

                // Users and groups share one procedure and one parameter helper. The difference
                // between them must come from data inside qryObj.
                case CommonLib.QUERY_MODE.MODE_INSERT_USER:
                case CommonLib.QUERY_MODE.MODE_INSERT_GROUP:
                    oleDbCommand.CommandText = "spInsertUser";
                    GetInsertUserSPParamters(ref oleDbCommand, qryObj);
                    break;

                case CommonLib.QUERY_MODE.MODE_INSERT_GROUP_CAMERA:
                    oleDbCommand.CommandText = "spInsertUserGroupCamera";
                    GetInsertUserGroupCameraSPParamters(ref oleDbCommand, qryObj);
                    break;

                case CommonLib.QUERY_MODE.MODE_INSERT_SCHEDULE:
                    oleDbCommand.CommandText = "spInsertSchedule";
                    GetScheduleSPParamters(ref oleDbCommand, qryObj);
                    break;

                case CommonLib.QUERY_MODE.MODE_INSERT_SCHEDULE_LINE:
                    oleDbCommand.CommandText = "spInsertScheduleLine";
                    GetInsertScheduleLineSPParamters(ref oleDbCommand, qryObj);
                    break;

                case CommonLib.QUERY_MODE.MODE_INSERT_HOLIDAY:
                    oleDbCommand.CommandText = "spInsertHoliday";
                    GetHolidaySPParamters(ref oleDbCommand, qryObj);
                    break;

                case CommonLib.QUERY_MODE.MODE_INSERT_STORAGE_DISK:
                    oleDbCommand.CommandText = "spInsertStorageDisk";
                    GetStorageDiskSPParamters(ref oleDbCommand, qryObj);
                    break;

                case CommonLib.QUERY_MODE.MODE_INSERT_NETWORK_DISK:
                    oleDbCommand.CommandText = "spInsertNetworkDisk";
                    GetNetworkDiskSPParamters(ref oleDbCommand, qryObj);
                    break;

                case CommonLib.QUERY_MODE.MODE_INSERT_AUTO_RECOVERY_BACKUP:
                    oleDbCommand.CommandText = "spInsertAutoRecoveryBackup";
                    GetESBSPParamters(ref oleDbCommand, qryObj);
                    break;

                // The bookmark helper is the only one here that also receives the mode. The same
                // mode value is passed on from this switch and from the update switch.
                case CommonLib.QUERY_MODE.MODE_INSERT_BOOKMARK:
                    oleDbCommand.CommandText = "spInsertBookmark";
                    GetBookmarkSPParamters(ref oleDbCommand, qryObj, mode);
                    break;

                case CommonLib.QUERY_MODE.MODE_INSERT_ARCHIVING_SCHEDULE:
                    oleDbCommand.CommandText = "spInsertArchivngSchedule";
                    GetArchivingScheduleSPParamters(ref oleDbCommand, qryObj);
                    break;

                case CommonLib.QUERY_MODE.MODE_INSERT_ARCHIVING_TASK:
                    oleDbCommand.CommandText = "spInsertArchivingTask";
                    GetArchivingTaskSPParamters(ref oleDbCommand, qryObj);
                    break;
            }

            return CommonLib.RET_TYPE.RESULT_SUCCESS;
        }

        /// <summary>
        /// Update counterpart of GetUnitInsertSP. Most types reuse the same parameter helper as
        /// their insert, so each spUpdate... procedure must expect the same arguments, in the same
        /// order, as its spInsert... twin. Users and groups are the exception and use
        /// GetUpdateUserSPParamters. There are no update modes for camera alarm-ins, group cameras
        /// or schedule lines, so those fall into the default branch and return RESULT_ERROR.
        /// MODE_UPDATE_BOOKMARK_CAMERA_OID has no insert twin.
        /// </summary>
        private CommonLib.RET_TYPE GetUnitUpdateSP(ref NIWOLEDBCommand oleDbCommand, CommonLib.BaseObj qryObj,
                                                        CommonLib.QUERY_MODE mode)
        {
            switch (mode)
            {
                default:
                    return CommonLib.RET_TYPE.RESULT_ERROR;

                case CommonLib.QUERY_MODE.MODE_UPDATE_UNIT:
                    oleDbCommand.CommandText = "spUpdateUnit";
                    GetUnitSPParamters(ref oleDbCommand, qryObj);
                    break;

                case CommonLib.QUERY_MODE.MODE_UPDATE_MASTER_SERVER:
                    oleDbCommand.CommandText = "spUpdateMasterServer";
                    GetMasterServerSPParamters(ref oleDbCommand, qryObj);
                    break;

                case CommonLib.QUERY_MODE.MODE_UPDATE_STORAGE_SERVER:
                    oleDbCommand.CommandText = "spUpdateStorageServer";
                    GetStorageServerSPParamters(ref oleDbCommand, qryObj);
                    break;

                case CommonLib.QUERY_MODE.MODE_UPDATE_DEVICE:
                    oleDbCommand.CommandText = "spUpdateDevice";
                    GetDeviceSPParamters(ref oleDbCommand, qryObj);
                    break;

                case CommonLib.QUERY_MODE.MODE_UPDATE_CAMERA:
                    oleDbCommand.CommandText = "spUpdateCamera";
                    GetCameraSPParamters(ref oleDbCommand, qryObj);
                    break;

                case CommonLib.QUERY_MODE.MODE_UPDATE_ALARM_IN:
                    oleDbCommand.CommandText = "spUpdateAlarmIn";
                    GetAlarmInSPParamters(ref oleDbCommand, qryObj);
                    break;

                case CommonLib.QUERY_MODE.MODE_UPDATE_ALARM_OUT:
                    oleDbCommand.CommandText = "spUpdateAlarmOut";
                    GetAlarmOutSPParamters(ref oleDbCommand, qryObj);
                    break;

                case CommonLib.QUERY_MODE.MODE_UPDATE_VIDEO:
                    oleDbCommand.CommandText = "spUpdateVideo";
                    GetVideoSPParamters(ref oleDbCommand, qryObj);
                    break;

                case CommonLib.QUERY_MODE.MODE_UPDATE_USER:
                case CommonLib.QUERY_MODE.MODE_UPDATE_GROUP:
                    oleDbCommand.CommandText = "spUpdateUser";
                    GetUpdateUserSPParamters(ref oleDbCommand, qryObj);
                    break;

                case CommonLib.QUERY_MODE.MODE_UPDATE_SCHEDULE:
                    oleDbCommand.CommandText = "spUpdateSchedule";
                    GetScheduleSPParamters(ref oleDbCommand, qryObj);
                    break;

                case CommonLib.QUERY_MODE.MODE_UPDATE_HOLIDAY:
                    oleDbCommand.CommandText = "spUpdateHoliday";
                    GetHolidaySPParamters(ref oleDbCommand, qryObj);
                    break;

                case CommonLib.QUERY_MODE.MODE_UPDATE_STORAGE_DISK:
                    oleDbCommand.CommandText = "spUpdateStorageDisk";
                    GetStorageDiskSPParamters(ref oleDbCommand, qryObj);
                    break;

                case CommonLib.QUERY_MODE.MODE_UPDATE_NETWORK_DISK:
                    oleDbCommand.CommandText = "spUpdateNetworkDisk";
                    GetNetworkDiskSPParamters(ref oleDbCommand, qryObj);
                    break;

                case CommonLib.QUERY_MODE.MODE_UPDATE_AUTO_RECOVERY_BACKUP:
                    oleDbCommand.CommandText = "spUpdateAutoRecoveryBackup";
                    GetESBSPParamters(ref oleDbCommand, qryObj);
                    break;

                case CommonLib.QUERY_MODE.MODE_UPDATE_BOOKMARK:
                    oleDbCommand.CommandText = "spUpdateBookmark";
                    GetBookmarkSPParamters(ref oleDbCommand, qryObj, mode);
                    break;

                case CommonLib.QUERY_MODE.MODE_UPDATE_BOOKMARK_CAMERA_OID:
                    oleDbCommand.CommandText = "spUpdateBookmarkCameraOID";
                    GetUpdateBookmarkCameraOIDSPParamters(ref oleDbCommand, qryObj);
                    break;

                case CommonLib.QUERY_MODE.MODE_UPDATE_ARCHIVING_TASK:
                    oleDbCommand.CommandText = "spUpdateArchivingTask";
                    GetArchivingTaskSPParamters(ref oleDbCommand, qryObj);
                    break;

                case CommonLib.QUERY_MODE.MODE_UPDATE_ARCHIVING_SCHEDULE:
                    oleDbCommand.CommandText = "spUpdateArchivingSchedule";
                    GetArchivingScheduleSPParamters(ref oleDbCommand, qryObj);
                    break;
            }

            return CommonLib.RET_TYPE.RESULT_SUCCESS;
        }

        /// <summary>
        /// Adds nine parameters in this fixed order: UID, Type, DepthP, DepthL, ParentPID,
        /// ParentLID, Name, Status, Description. Both spInsertUnit and spUpdateUnit are built from
        /// it, so any change to this order must be made in both procedures. If qryObj is not a
        /// Unit, nothing is added.
        /// </summary>
        private void GetUnitSPParamters(ref NIWOLEDBCommand oleDbCommand, CommonLib.BaseObj qryObj)
        {
            OleDbParameter oleDbParameter;
            CommonLib.Units.Unit unit = qryObj as CommonLib.Units.Unit;
            if (unit != null)
            {
                oleDbParameter = new OleDbParameter("@UID", OleDbType.Integer);
                oleDbParameter.Value = (int)unit.m_nUID;
                oleDbCommand.Parameters.Add(oleDbParameter);

                oleDbParameter = new OleDbParameter("@Type", OleDbType.Integer);
                oleDbParameter.Value = unit.m_nType;
                oleDbCommand.Parameters.Add(oleDbParameter);

                oleDbParameter = new OleDbParameter("@DepthP", OleDbType.Integer);
                oleDbParameter.Value = unit.m_nDepthP;
                oleDbCommand.Parameters.Add(oleDbParameter);

                oleDbParameter = new OleDbParameter("@DepthL", OleDbType.Integer);
                oleDbParameter.Value = unit.m_nDepthL;
                oleDbCommand.Parameters.Add(oleDbParameter);

                oleDbParameter = new OleDbParameter("@ParentPID", OleDbType.Integer);
                oleDbParameter.Value = (int)unit.m_nParentPID;
                oleDbCommand.Parameters.Add(oleDbParameter);

                oleDbParameter = new OleDbParameter("@ParentLID", OleDbType.Integer);
                oleDbParameter.Value = (int)unit.m_nParentLID;
                oleDbCommand.Parameters.Add(oleDbParameter);

                oleDbParameter = new OleDbParameter("@Name", OleDbType.VarChar, 64);
                oleDbParameter.Value = unit.m_strName;
                oleDbCommand.Parameters.Add(oleDbParameter);

                // The stored status keeps only the online state. A value of -1 is passed through
                // unchanged. Any other value becomes US_ONLINE if the US_ONLINE bits are all set,
                // and US_OFFLINE otherwise. For example, a status that combines US_ONLINE with
                // other flags is saved as plain US_ONLINE, so the other flags are dropped.
                oleDbParameter = new OleDbParameter("@Status", OleDbType.Integer);
                if (unit.m_nStatus == -1)
                    oleDbParameter.Value = unit.m_nStatus;
                else
                {
                    if ((unit.m_nStatus & (int)CommonLib.UNIT_STATUS.US_ONLINE) == (int)CommonLib.UNIT_STATUS.US_ONLINE)
                        oleDbParameter.Value = (int)CommonLib.UNIT_STATUS.US_ONLINE;
                    else
                        oleDbParameter.Value = (int)CommonLib.UNIT_STATUS.US_OFFLINE;
                }
                oleDbCommand.Parameters.Add(oleDbParameter);

            
                // The description is declared as VarChar of size 50, smaller than the 64 used for
                // Name.
                oleDbParameter = new OleDbParameter("@Description", OleDbType.VarChar, 50);
                oleDbParameter.Value = unit.m_strDescription;
                oleDbCommand.Parameters.Add(oleDbParameter);
            }
        }

        /// <summary>
        /// Adds eight parameters for a master server, in this order: UID, OID text, MAC address,
        /// NIC name, remote port, peer address, control port, IP address. Only the first NIC entry
        /// and the first peer address are used. Both lists must therefore hold at least one item,
        /// or the indexing throws. The exception reaches the caller, since this method has no
        /// catch.
        /// </summary>
        private void GetMasterServerSPParamters(ref NIWOLEDBCommand oleDbCommand, CommonLib.BaseObj qryObj)
        {
            OleDbParameter oleDbParameter;
            CommonLib.Units.MasterServer ms = qryObj as CommonLib.Units.MasterServer;
            if (ms != null)
            {
                oleDbParameter = new OleDbParameter("@UID", OleDbType.Integer);
                oleDbParameter.Value = (int)ms.m_nUID;
                oleDbCommand.Parameters.Add(oleDbParameter);

                // The OID is held as bytes. NVRUtil.ConvertbyteOIDTostrOID writes its text form
                // into oidStr, which starts empty. The parameter is declared as VarChar of size
                // 20.
                oleDbParameter = new OleDbParameter("@OID", OleDbType.VarChar, 20);                
                string oidStr = "";
                CommonLib.Control.NVRUtil.ConvertbyteOIDTostrOID(ref oidStr, ms.m_byteOID);
                oleDbParameter.Value = oidStr;
                oleDbCommand.Parameters.Add(oleDbParameter);

                oleDbParameter = new OleDbParameter("@MacAddress", OleDbType.VarChar, 17);
                // The MAC address is declared with size 17 and is taken from the first NIC entry.
                oleDbParameter.Value = ms.m_NetworkInfo.m_lstNicInfo[0].m_strMACAddress;
                oleDbCommand.Parameters.Add(oleDbParameter);

                oleDbParameter = new OleDbParameter("@NICName", OleDbType.VarChar, 255);
                oleDbParameter.Value = ms.m_NetworkInfo.m_lstNicInfo[0].m_strNIC;
                oleDbCommand.Parameters.Add(oleDbParameter);

                oleDbParameter = new OleDbParameter("@RemotePort", OleDbType.Integer);
                oleDbParameter.Value = ms.m_NetworkInfo.m_nReservedPort;
                oleDbCommand.Parameters.Add(oleDbParameter);

                oleDbParameter = new OleDbParameter("@PeerAddress", OleDbType.VarChar,128);
                // Only the peer address at index 0 is stored. Any further peer addresses in the
                // list are not passed to the procedure.
                oleDbParameter.Value = ms.m_lstPeerAddress[0];
                oleDbCommand.Parameters.Add(oleDbParameter);

                oleDbParameter = new OleDbParameter("@ControlPort", OleDbType.Integer);
                oleDbParameter.Value = ms.m_NetworkInfo.m_nMasterControlPort;
                oleDbCommand.Parameters.Add(oleDbParameter);

                // The IP address also comes from the first NIC but is added last, after the ports.
                // Its position follows the procedure's argument order, not the grouping of the NIC
                // fields. It is declared with size 15.
                oleDbParameter = new OleDbParameter("@IPAddress1", OleDbType.VarChar,15);
                oleDbParameter.Value = ms.m_NetworkInfo.m_lstNicInfo[0].m_strIPAddress;
                oleDbCommand.Parameters.Add(oleDbParameter);
            }
        }

    }

}
