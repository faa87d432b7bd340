/*
 * Loads lists of records from a database through stored procedures, one method per record kind,
 * turning every returned row into a new object that is appended to a list the caller supplies.
 * Each method opens the shared m_OleDbConnection with ConnectDB and builds a stored-procedure
 * command on it. It then sets the procedure name directly, or through a Get...SP helper that also
 * receives the query object and mode. It reads the rows with a per-row column counter and closes
 * the reader. Outcomes come back as a RET_TYPE rather than as exceptions: RET_SP_FALSE when
 * connecting fails, RET_SUCCESS after all rows are read, and RET_SP_EXCEPTION when anything inside
 * throws. A finally block disposes the command and calls DisconnectDB, so each call opens and
 * releases the connection on its own.
 */
using System;
using System.Collections.Generic;
using System.Text;

using System.Data;
using System.Data.OleDb;

using CommonLib;
using CommonLib.Units;
using CommonLib.Control;

namespace DllDBMan
{
    partial class OLEDBAdapter : ADOManager
    {
        #region - select -
        /// <summary>
        /// Reads every row of spSelectAlarmInList into AlarmIn objects. Columns are read by
        /// position, so the order of the reads below must match the procedure's column order
        /// exactly. Rows are appended to whatever aAlarmIn already holds rather than replacing it.
        /// </summary>
        public override RET_TYPE SelectAlarmInList(ref List<BaseObj> aAlarmIn, BaseObj qryObj, QUERY_MODE mode)
        {
            // Stays RET_SP_FALSE when ConnectDB fails; in that case no command is built and
            // aAlarmIn is left unchanged.
            RET_TYPE ret = RET_TYPE.RET_SP_FALSE;

            if (this.ConnectDB(m_OleDbConnection) == RET_TYPE.RET_SUCCESS)
            {
                // The command is created before the try so the finally block can always dispose
                // it; the try covers only the work done once the connection is open.
                NIWOLEDBCommand MyCmd = new NIWOLEDBCommand(m_OleDbConnection, CommandType.StoredProcedure);
                try
                {
                    MyCmd.CommandText = "spSelectAlarmInList";

                    OleDbDataReader reader = MyCmd.ExecuteReader();

                    // An empty result set skips the loop and still returns RET_SUCCESS with
                    // nothing appended.
                    while (reader.Read())
                    {
                        // The column counter restarts at zero for each row. Each GetX(i++) reads
                        // column i and then advances, so ordinal 0 is the UID, 1 the type, and so
                        // on up to ordinal 11 for the preset.
                        int i = 0;

                        AlarmIn alarmIn = new AlarmIn();

                        // GetInt32 returns a signed value and the cast to uint is unchecked, so a
                        // stored -1 becomes 4294967295 rather than throwing.
                        alarmIn.m_nUID = (uint)reader.GetInt32(i++);
                        alarmIn.m_nType = (UNIT_TYPE)reader.GetInt32(i++);
                        alarmIn.m_nDepthP = reader.GetInt32(i++);
                        alarmIn.m_nDepthL = reader.GetInt32(i++);
                        alarmIn.m_nParentPID = (uint)reader.GetInt32(i++);
                        alarmIn.m_nParentLID = (uint)reader.GetInt32(i++);
                        // GetString throws on a database NULL, so a NULL in any text column aborts
                        // the whole read with RET_SP_EXCEPTION. Rows added before that point stay
                        // in the list.
                        alarmIn.m_strName = reader.GetString(i++);
                        alarmIn.m_nStatus = reader.GetInt32(i++);
                        alarmIn.m_strDescription = reader.GetString(i++);

                        // The OID comes back as text and is converted by NVRUtil into the byte
                        // array field, which is passed by ref so the helper can fill or replace
                        // it.
                        string aOID = reader.GetString(i++);
                        NVRUtil.ConvertstrOIDTbyteOID(ref alarmIn.m_byteOID, aOID);

                        // Capability flags are stored as text and parsed as a base-10 Int64 before
                        // the enum cast. For example, "12" yields the UNIT_CAP value 12, while
                        // non-numeric text throws FormatException and ends the read.
                        alarmIn.m_nUnitCap = (UNIT_CAP)Convert.ToInt64(reader.GetString(i++));
                        alarmIn.m_nPreset = reader.GetInt32(i++);


                        aAlarmIn.Add(alarmIn);
                    }

                    // Closing the reader here, before the finally block disconnects, releases the
                    // result set on the success path.
                    reader.Close();

                    ret = RET_TYPE.RET_SUCCESS;
                }
                catch (Exception e)
                {
                    // The full exception text is logged under the method name, so a failure can be
                    // traced to the list that produced it.
                    OutputDebugString(MSG_LEVEL.MSG_ERROR, "SelectAlarmInList", e.ToString());
                    ret = RET_TYPE.RET_SP_EXCEPTION;
                }
                finally
                {
                    // Runs on success and failure alike: the command is disposed and the
                    // connection is handed back through DisconnectDB before the status is
                    // returned.
                    MyCmd.Dispose();
                    this.DisconnectDB(m_OleDbConnection);
                }
            }

            // Only the status is returned; loaded objects reach the caller through the list
            // argument. That list is passed by ref but never reassigned here, so items go into the
            // caller's existing instance. A null list would throw on the first Add and be reported
            // as RET_SP_EXCEPTION.
            return ret;
        }

        /// <summary>
        /// Follows the same row-to-object pattern as SelectAlarmInList, reading
        /// spSelectAlarmOutList into AlarmOut objects. The first eleven columns match the alarm-in
        /// layout, and three trailing integers carry the event status, activation and activation
        /// index.
        /// </summary>
        public override RET_TYPE SelectAlarmOutList(ref List<BaseObj> aAlarmOut, BaseObj qryObj, QUERY_MODE mode)
        {
            RET_TYPE ret = RET_TYPE.RET_SP_FALSE;

            if (this.ConnectDB(m_OleDbConnection) == RET_TYPE.RET_SUCCESS)
            {
                NIWOLEDBCommand MyCmd = new NIWOLEDBCommand(m_OleDbConnection, CommandType.StoredProcedure);
                try
                {
                    MyCmd.CommandText = "spSelectAlarmOutList";

                    OleDbDataReader reader = MyCmd.ExecuteReader();

                    while (reader.Read())
                    {
                        int i = 0;

                        AlarmOut alarmOut = new AlarmOut();

                        alarmOut.m_nUID = (uint)reader.GetInt32(i++);
                        alarmOut.m_nType = (UNIT_TYPE)reader.GetInt32(i++);
                        alarmOut.m_nDepthP = reader.GetInt32(i++);
                        alarmOut.m_nDepthL = reader.GetInt32(i++);
                        alarmOut.m_nParentPID = (uint)reader.GetInt32(i++);
                        alarmOut.m_nParentLID = (uint)reader.GetInt32(i++);
                        alarmOut.m_strName = reader.GetString(i++);
                        alarmOut.m_nStatus = reader.GetInt32(i++);
                        alarmOut.m_strDescription = reader.GetString(i++);

                        string aOID = reader.GetString(i++);
                        NVRUtil.ConvertstrOIDTbyteOID(ref alarmOut.m_byteOID, aOID);

                        alarmOut.m_nUnitCap = (UNIT_CAP)Convert.ToInt64(reader.GetString(i++));
                        alarmOut.m_nEventStatus = reader.GetInt32(i++);
                        // m_bActivated is filled straight from an integer column rather than
                        // converted to bool, so whatever number the procedure returns is stored as
                        // it is.
                        alarmOut.m_bActivated = reader.GetInt32(i++);
                        alarmOut.m_nActivationIndex = reader.GetInt32(i++);                                                

                        aAlarmOut.Add(alarmOut);
                    }

                    reader.Close();
                    
                    ret = RET_TYPE.RET_SUCCESS;
                }
                catch (Exception e)
                {
                    OutputDebugString(MSG_LEVEL.MSG_ERROR, "SelectAlarmOutList", e.ToString());
                    ret = RET_TYPE.RET_SP_EXCEPTION;
                }
                finally
                {
                    MyCmd.Dispose();
                    this.DisconnectDB(m_OleDbConnection);
                }
            }

            return ret;
        }

        /// <summary>
        /// Reads spSelectVideoList into Video objects. After the eleven shared leading columns it
        /// reads three capability integers (ordinals 11 to 13), a profile token (ordinal 14) and a
        /// sensor width and height (ordinals 15 and 16).
        /// </summary>
        public override RET_TYPE SelectVideoList(ref List<BaseObj> aVideo, BaseObj qryObj, QUERY_MODE mode)
        {
            RET_TYPE ret = RET_TYPE.RET_SP_FALSE;

            if (this.ConnectDB(m_OleDbConnection) == RET_TYPE.RET_SUCCESS)
            {
                NIWOLEDBCommand MyCmd = new NIWOLEDBCommand(m_OleDbConnection, CommandType.StoredProcedure);
                try
                {
                    MyCmd.CommandText = "spSelectVideoList";

                    OleDbDataReader reader = MyCmd.ExecuteReader();

                    while (reader.Read())
                    {
                        int i = 0;

                        Video video = new Video();

                        video.m_nUID = (uint)reader.GetInt32(i++);
                        video.m_nType = (UNIT_TYPE)reader.GetInt32(i++);
                        video.m_nDepthP = reader.GetInt32(i++);
                        video.m_nDepthL = reader.GetInt32(i++);
                        video.m_nParentPID = (uint)reader.GetInt32(i++);
                        video.m_nParentLID = (uint)reader.GetInt32(i++);
                        video.m_strName = reader.GetString(i++);
                        video.m_nStatus = reader.GetInt32(i++);
                        video.m_strDescription = reader.GetString(i++);

                        string aOID = reader.GetString(i++);
                        NVRUtil.ConvertstrOIDTbyteOID(ref video.m_byteOID, aOID);
                        
                        video.m_nUnitCap = (UNIT_CAP)Convert.ToInt64(reader.GetString(i++));
                        video.m_nResolutionCap = reader.GetInt32(i++);
                        video.m_nFrameRateCap = reader.GetInt32(i++);
                        video.m_nQualityCap = reader.GetInt32(i++);
                        video.m_VideoGetInfo.m_strProfileToken = reader.GetString(i++);

                        // Each row produces exactly one CodecInfo, built from the sensor width and
                        // height columns and appended to the video's codec list.
                        CodecInfo codecInfo = new CodecInfo();
                        codecInfo.m_SensorResolution.m_nWidth = reader.GetInt32(i++);
                        codecInfo.m_SensorResolution.m_nHeight = reader.GetInt32(i++);
                        video.m_VideoGetInfo.m_lstCodecInfo.Add(codecInfo);

                        // The codec count is taken from the list size after the add rather than
                        // hard-coded. Convert.ToUInt16 would throw OverflowException only if the
                        // list grew past 65535 entries.
                        video.m_VideoGetInfo.m_nCodecCount = Convert.ToUInt16(video.m_VideoGetInfo.m_lstCodecInfo.Count);
                        // The current codec ID is set to 1 for every row; no column supplies it.
                        video.m_VideoGetInfo.m_nCurrentCodecID = 1;

                        aVideo.Add(video);
                    }

                    reader.Close();

                    ret = RET_TYPE.RET_SUCCESS;
                }
                catch (Exception e)
                {
                    OutputDebugString(MSG_LEVEL.MSG_ERROR, "SelectVideoList", e.ToString());
                    ret = RET_TYPE.RET_SP_EXCEPTION;
                }
                finally
                {
                    MyCmd.Dispose();
                    this.DisconnectDB(m_OleDbConnection);
                }
            }

            return ret;
        }

        /// <summary>
        /// Reads spSelectScheduleRecordList into ScheduleRecord objects: the nine common header
        /// columns, then a GUID string at ordinal 9 and a revision number at ordinal 10. Unlike the
        /// unit lists, there is no OID or capability column.
        /// </summary>
        public override RET_TYPE SelectScheduleRecordList(ref List<BaseObj> aSchedule, BaseObj qryObj, QUERY_MODE mode)
        {
            RET_TYPE ret = RET_TYPE.RET_SP_FALSE;

            if (this.ConnectDB(m_OleDbConnection) == RET_TYPE.RET_SUCCESS)
            {
                NIWOLEDBCommand MyCmd = new NIWOLEDBCommand(m_OleDbConnection, CommandType.StoredProcedure);
                try
                {
                    MyCmd.CommandText = "spSelectScheduleRecordList";

                    OleDbDataReader reader = MyCmd.ExecuteReader();

                    while (reader.Read())
                    {
                        int i = 0;

                        ScheduleRecord sRecord = new ScheduleRecord();

                        sRecord.m_nUID = (uint)reader.GetInt32(i++);
                        sRecord.m_nType = (UNIT_TYPE)reader.GetInt32(i++);
                        sRecord.m_nDepthP = reader.GetInt32(i++);
                        sRecord.m_nDepthL = reader.GetInt32(i++);
                        sRecord.m_nParentPID = (uint)reader.GetInt32(i++);
                        sRecord.m_nParentLID = (uint)reader.GetInt32(i++);
                        sRecord.m_strName = reader.GetString(i++);
                        sRecord.m_nStatus = reader.GetInt32(i++);
                        sRecord.m_strDescription = reader.GetString(i++);
                        sRecord.m_strGUID = reader.GetString(i++);
                        sRecord.m_nRevisionNumber = reader.GetInt32(i++);

                        aSchedule.Add(sRecord);
                    }

                    reader.Close();

                    ret = RET_TYPE.RET_SUCCESS;
                }
                catch (Exception e)
                {
                    OutputDebugString(MSG_LEVEL.MSG_ERROR, "SelectScheduleRecordList", e.ToString());
                    ret = RET_TYPE.RET_SP_EXCEPTION;
                }
                finally
                {
                    MyCmd.Dispose();
                    this.DisconnectDB(m_OleDbConnection);
                }
            }

            return ret;
        }

        /// <summary>
        /// Reads schedule lines. Unlike the fixed-name list methods, the procedure name and any
        /// parameters come from GetSelectScheduleLineListWithSUIDWeekSP, which receives the command
        /// by ref together with qryObj and mode.
        /// </summary>
        public override RET_TYPE SelectScheduleLineWithSUIDAndWeek(ref List<BaseObj> aScheduleLine, BaseObj qryObj, QUERY_MODE mode)
        {
            RET_TYPE ret = RET_TYPE.RET_SP_FALSE;

            if (this.ConnectDB(m_OleDbConnection) == RET_TYPE.RET_SUCCESS)
            {
                NIWOLEDBCommand MyCmd = new NIWOLEDBCommand(m_OleDbConnection, CommandType.StoredProcedure);
                try
                {
                    // No CommandText is assigned in this method, so ExecuteReader runs whatever
                    // this helper configured on MyCmd.
                    GetSelectScheduleLineListWithSUIDWeekSP(ref MyCmd, qryObj, mode);

                    OleDbDataReader reader = MyCmd.ExecuteReader();

                    while (reader.Read())
                    {
                        int i = 0;

                        ScheduleLine sLine = new ScheduleLine();

                        // Rows carry no UID or name of their own; the first column is stored as
                        // m_nParentLID, and the day and time fields follow at ordinals 1 to 5.
                        sLine.m_nParentLID = (uint)reader.GetInt32(i++);
                        sLine.m_nDayOfWeek = reader.GetInt32(i++);
                        sLine.m_nStartHour = reader.GetInt32(i++);
                        sLine.m_nStartMin = reader.GetInt32(i++);
                        sLine.m_nEndHour = reader.GetInt32(i++);
                        sLine.m_nEndMin = reader.GetInt32(i++);
                        // The schedule type is cast from its integer column without a range check,
                        // so an unlisted number becomes an undefined SCHEDULE_TYPE value rather
                        // than an error.
                        sLine.m_ScheduleType = (SCHEDULE_TYPE)reader.GetInt32(i++);

                        // The holiday-use flag is kept as the raw integer from the last column
                        // (ordinal 7).
                        sLine.m_bUseHoliday = reader.GetInt32(i++);
                        aScheduleLine.Add(sLine);
                    }

                    reader.Close();

                    ret = RET_TYPE.RET_SUCCESS;
                }
                catch (Exception e)
                {
                    OutputDebugString(MSG_LEVEL.MSG_ERROR, "SelectScheduleLineWithSUIDAndWeek", e.ToString());
                    ret = RET_TYPE.RET_SP_EXCEPTION;
                }
                finally
                {
                    MyCmd.Dispose();
                    this.DisconnectDB(m_OleDbConnection);
                }
            }

            return ret;
        }

        /// <summary>
        /// Reads spSelectHolidayList into Holiday objects: the nine common columns, then date,
        /// cycle, range and rule fields.
        /// </summary>
        public override RET_TYPE SelectHolidayList(ref List<BaseObj> aHoliday, BaseObj qryObj, QUERY_MODE mode)
        {
            RET_TYPE ret = RET_TYPE.RET_SP_FALSE;

            if (this.ConnectDB(m_OleDbConnection) == RET_TYPE.RET_SUCCESS)
            {
                NIWOLEDBCommand MyCmd = new NIWOLEDBCommand(m_OleDbConnection, CommandType.StoredProcedure);
                try
                {
                    MyCmd.CommandText = "spSelectHolidayList";

                    OleDbDataReader reader = MyCmd.ExecuteReader();

                    while (reader.Read())
                    {
                        int i = 0;

                        Holiday holiday = new Holiday();

                        holiday.m_nUID = (uint)reader.GetInt32(i++);
                        holiday.m_nType = (UNIT_TYPE)reader.GetInt32(i++);
                        holiday.m_nDepthP = reader.GetInt32(i++);
                        holiday.m_nDepthL = reader.GetInt32(i++);
                        holiday.m_nParentPID = (uint)reader.GetInt32(i++);
                        holiday.m_nParentLID = (uint)reader.GetInt32(i++);
                        holiday.m_strName = reader.GetString(i++);
                        holiday.m_nStatus = reader.GetInt32(i++);
                        holiday.m_strDescription = reader.GetString(i++);

                        // GetLocalDateTime receives the current ordinal and the reader, and i++
                        // advances afterwards, so each date consumes exactly one column. With nine
                        // common columns, this reads ordinal 9, the range start reads ordinal 12
                        // and the range end reads ordinal 15.
                        GetLocalDateTime(ref holiday.m_tDate, i++, reader);
                        // Cycle and range types are plain enum casts from integers, with no check
                        // that the value is a defined member.
                        holiday.m_nCycleType = (HOLIDAY_CYCLE_TYPE)reader.GetInt32(i++);

                        holiday.m_nCycleCount = reader.GetInt32(i++);
                        GetLocalDateTime(ref holiday.m_tRangeStart, i++, reader);
                        holiday.m_nRangeType = (HOLIDAY_RANGE_TYPE)reader.GetInt32(i++);
                        holiday.m_nRangeCount = reader.GetInt32(i++);
                        GetLocalDateTime(ref holiday.m_tRangeEnd, i++, reader);
                        // The rule text is the last column (ordinal 16); a NULL here throws and
                        // fails the whole list.
                        holiday.m_strRule = reader.GetString(i++);

                        aHoliday.Add(holiday);
                    }

                    reader.Close();

                    ret = RET_TYPE.RET_SUCCESS;
                }
                catch (Exception e)
                {
                    OutputDebugString(MSG_LEVEL.MSG_ERROR, "SelectHolidayList", e.ToString());
                    ret = RET_TYPE.RET_SP_EXCEPTION;
                }
                finally
                {
                    MyCmd.Dispose();
                    this.DisconnectDB(m_OleDbConnection);
                }
            }

            return ret;
        }

        /// <summary>
        /// Rows come from spSelectUserAndGroupList, whose name differs from the method's. Every row
        /// is built as a User, whatever its m_nType column holds.
        /// </summary>
        public override RET_TYPE SelectUserList(ref List<BaseObj> aUser, BaseObj qryObj, QUERY_MODE mode)
        {
            RET_TYPE ret = RET_TYPE.RET_SP_FALSE;

            if (this.ConnectDB(m_OleDbConnection) == RET_TYPE.RET_SUCCESS)
            {
                NIWOLEDBCommand MyCmd = new NIWOLEDBCommand(m_OleDbConnection, CommandType.StoredProcedure);
                try
                {
                    MyCmd.CommandText = "spSelectUserAndGroupList";

                    OleDbDataReader reader = MyCmd.ExecuteReader();

                    while (reader.Read())
                    {
                        int i = 0;

                        User user = new User();

                        user.m_nUID = (uint)reader.GetInt32(i++);
                        user.m_nType = (UNIT_TYPE)reader.GetInt32(i++);
                        user.m_nDepthP = reader.GetInt32(i++);
                        user.m_nDepthL = reader.GetInt32(i++);
                        user.m_nParentPID = (uint)reader.GetInt32(i++);
                        user.m_nParentLID = (uint)reader.GetInt32(i++);
                        user.m_strName = reader.GetString(i++);
                        user.m_nStatus = reader.GetInt32(i++);
                        user.m_strDescription = reader.GetString(i++);
                        user.m_strPassword = reader.GetString(i++);
                        user.m_strPhone = reader.GetString(i++);
                        user.m_strEmail = reader.GetString(i++);
                        // Permission bits are cast straight from the integer column (ordinal 12)
                        // into USER_CAP.
                        user.m_nFuncPermission = (USER_CAP)reader.GetInt32(i++);

                        aUser.Add(user);
                    }

                    reader.Close();

                    ret = RET_TYPE.RET_SUCCESS;
                }
                catch (Exception e)
                {
                    OutputDebugString(MSG_LEVEL.MSG_ERROR, "SelectUserList", e.ToString());
                    ret = RET_TYPE.RET_SP_EXCEPTION;
                }
                finally
                {
                    MyCmd.Dispose();
                    this.DisconnectDB(m_OleDbConnection);
                }
            }

            return ret;
        }

        /// <summary>
        /// Reads disk status rows through GetSelectStorageDiskWithSUIDNameSP. Each row holds only
        /// two integer columns, so the returned DiskInfo objects carry disk and format status but
        /// no name.
        /// </summary>
        public override RET_TYPE SelectStorageDiskWithSUIDName(ref List<BaseObj> aDisk, BaseObj qryObj, QUERY_MODE mode)
        {
            RET_TYPE ret = RET_TYPE.RET_SP_FALSE;

            if (this.ConnectDB(m_OleDbConnection) == RET_TYPE.RET_SUCCESS)
            {
                NIWOLEDBCommand MyCmd = new NIWOLEDBCommand(m_OleDbConnection, CommandType.StoredProcedure);
                try
                {

                    // The helper sets up the command from qryObj and mode; this method assigns no
                    // CommandText itself.
                    GetSelectStorageDiskWithSUIDNameSP(ref MyCmd, qryObj, mode);

                    OleDbDataReader reader = MyCmd.ExecuteReader();

                    while (reader.Read())
                    {
                        int i = 0;

                        DiskInfo disk = new DiskInfo();

                        disk.m_nDiskStatus = (DISK_STATUS)reader.GetInt32(i++);
                        disk.m_nFormatStatus = (FORMAT_STATUS)reader.GetInt32(i++);

                        aDisk.Add(disk);
                    }

                    reader.Close();

                    ret = RET_TYPE.RET_SUCCESS;
                }
                catch (Exception e)
                {
                    OutputDebugString(MSG_LEVEL.MSG_ERROR, "SelectStorageDiskWithSUIDName", e.ToString());
                    ret = RET_TYPE.RET_SP_EXCEPTION;
                }
                finally
                {
                    MyCmd.Dispose();
                    this.DisconnectDB(m_OleDbConnection);
                }
            }

            return ret;
        }

        /// <summary>
        /// Reads storage disks through GetSelectStorageDiskWithSUIDSP. Here the name comes from
        /// column 0 and the two status integers follow at ordinals 1 and 2, one column later than
        /// in the name-keyed variant.
        /// </summary>
        public override RET_TYPE SelectStorageDiskWithSUID(ref List<BaseObj> aDisk, BaseObj qryObj, QUERY_MODE mode)
        {
            RET_TYPE ret = RET_TYPE.RET_SP_FALSE;

            if (this.ConnectDB(m_OleDbConnection) == RET_TYPE.RET_SUCCESS)
            {
                NIWOLEDBCommand MyCmd = new NIWOLEDBCommand(m_OleDbConnection, CommandType.StoredProcedure);
                try
                {

                    GetSelectStorageDiskWithSUIDSP(ref MyCmd, qryObj, mode);

                    OleDbDataReader reader = MyCmd.ExecuteReader();

                    while (reader.Read())
                    {
                        int i = 0;

                        DiskInfo disk = new DiskInfo();
                        disk.m_strName = reader.GetString(i++);
                        disk.m_nDiskStatus = (DISK_STATUS)reader.GetInt32(i++);
                        disk.m_nFormatStatus = (FORMAT_STATUS)reader.GetInt32(i++);

                        aDisk.Add(disk);
                    }

                    reader.Close();

                    ret = RET_TYPE.RET_SUCCESS;
                }
                catch (Exception e)
                {
                    OutputDebugString(MSG_LEVEL.MSG_ERROR, "SelectStorageDiskWithSUID", e.ToString());
                    ret = RET_TYPE.RET_SP_EXCEPTION;
                }
                finally
                {
                    MyCmd.Dispose();
                    this.DisconnectDB(m_OleDbConnection);
                }
            }

            return ret;
        }

        /// <summary>
        /// Reads network disk rows through GetSelectNetworkDiskWithSUIDNameSP. The result has no
        /// name or storage UID columns, so both are copied from the query object onto every
        /// returned disk.
        /// </summary>
        public override RET_TYPE SelectNetworkDiskWithSUIDName(ref List<BaseObj> aDisk, BaseObj qryObj, QUERY_MODE mode)
        {
            RET_TYPE ret = RET_TYPE.RET_SP_FALSE;

            if (this.ConnectDB(m_OleDbConnection) == RET_TYPE.RET_SUCCESS)
            {
                NIWOLEDBCommand MyCmd = new NIWOLEDBCommand(m_OleDbConnection, CommandType.StoredProcedure);
                try
                {

                    GetSelectNetworkDiskWithSUIDNameSP(ref MyCmd, qryObj, mode);

                    OleDbDataReader reader = MyCmd.ExecuteReader();

                    // The as cast yields null when qryObj is not a NetworkDiskInfo. That null is
                    // dereferenced only inside the loop, so it surfaces, as a caught exception,
                    // only when at least one row comes back.
                    NetworkDiskInfo nasDisk = qryObj as NetworkDiskInfo;
                    while (reader.Read())
                    {
                        int i = 0;

                        NetworkDiskInfo disk = new NetworkDiskInfo();

                        disk.m_strName = nasDisk.m_strName;
                        disk.m_nStorageUID = nasDisk.m_nStorageUID;

                        disk.m_nDiskStatus = (DISK_STATUS)reader.GetInt32(i++);
                        // Format status is not read from the result; every network disk is
                        // reported as FORMAT_SUCCESS.
                        disk.m_nFormatStatus = FORMAT_STATUS.FORMAT_SUCCESS;

                        // Seven columns follow the status at ordinals 1 to 7: five strings (the
                        // path and the nas and windows id and pw values), then retry time and
                        // retry count as integers.
                        disk.nas_path = reader.GetString(i++);
                        disk.nas_id = reader.GetString(i++);
                        disk.nas_pw = reader.GetString(i++);
                        disk.windows_id = reader.GetString(i++);
                        disk.windows_pw = reader.GetString(i++);
                        disk.retry_time = reader.GetInt32(i++);
                        disk.retry_count = reader.GetInt32(i++);

                        aDisk.Add(disk);
                    }

                    reader.Close();

                    ret = RET_TYPE.RET_SUCCESS;
                }
                catch (Exception e)
                {
                    OutputDebugString(MSG_LEVEL.MSG_ERROR, "SelectNetworkDiskWithSUIDName", e.ToString());
                    ret = RET_TYPE.RET_SP_EXCEPTION;
                }
                finally
                {
                    MyCmd.Dispose();
                    this.DisconnectDB(m_OleDbConnection);
                }
            }

            return ret;
        }

        /// <summary>
        /// Works like the name-keyed network disk read, except that the name comes from column 0 of
        /// the result instead of the query object. This shifts every later ordinal up by one, and
        /// m_nStorageUID is not set.
        /// </summary>
        public override RET_TYPE SelectNetworkDiskWithSUID(ref List<BaseObj> aDisk, BaseObj qryObj, QUERY_MODE mode)
        {
            RET_TYPE ret = RET_TYPE.RET_SP_FALSE;

            if (this.ConnectDB(m_OleDbConnection) == RET_TYPE.RET_SUCCESS)
            {
                NIWOLEDBCommand MyCmd = new NIWOLEDBCommand(m_OleDbConnection, CommandType.StoredProcedure);
                try
                {

                    GetSelectNetworkDiskWithSUIDSP(ref MyCmd, qryObj, mode);

                    OleDbDataReader reader = MyCmd.ExecuteReader();

                    while (reader.Read())
                    {
                        int i = 0;

                        NetworkDiskInfo disk = new NetworkDiskInfo();
                        disk.m_strName = reader.GetString(i++);
                        disk.m_nDiskStatus = (DISK_STATUS)reader.GetInt32(i++);
                        // As in the name-keyed variant, format status is fixed rather than read.
                        disk.m_nFormatStatus = FORMAT_STATUS.FORMAT_SUCCESS;

                        disk.nas_path = reader.GetString(i++);
                        disk.nas_id = reader.GetString(i++);
                        disk.nas_pw = reader.GetString(i++);
                        disk.windows_id = reader.GetString(i++);
                        disk.windows_pw = reader.GetString(i++);
                        disk.retry_time = reader.GetInt32(i++);
                        disk.retry_count = reader.GetInt32(i++);

                        aDisk.Add(disk);
                    }

                    reader.Close();

                    ret = RET_TYPE.RET_SUCCESS;
                }
                catch (Exception e)
                {
                    OutputDebugString(MSG_LEVEL.MSG_ERROR, "SelectNetworkDiskWithSUID", e.ToString());
                    ret = RET_TYPE.RET_SP_EXCEPTION;
                }
                finally
                {
                    MyCmd.Dispose();
                    this.DisconnectDB(m_OleDbConnection);
                }
            }

            return ret;
        }

        
        /// <summary>
        /// Reads spSelectAutoRecoveryBackup into ARBInfo objects. Unlike the unit lists, it starts
        /// with its own integer ID and reads two DateTime columns directly with GetDateTime rather
        /// than through GetLocalDateTime.
        /// </summary>
        public override RET_TYPE SelectARBList(ref List<BaseObj> aARB, BaseObj qryObj, QUERY_MODE mode)
        {
            RET_TYPE ret = RET_TYPE.RET_SP_FALSE;

            if (this.ConnectDB(m_OleDbConnection) == RET_TYPE.RET_SUCCESS)
            {
                NIWOLEDBCommand MyCmd = new NIWOLEDBCommand(m_OleDbConnection, CommandType.StoredProcedure);
                try
                {
                    MyCmd.CommandText = "spSelectAutoRecoveryBackup";

                    OleDbDataReader reader = MyCmd.ExecuteReader();

                    while (reader.Read())
                    {
                        int i = 0;
                        ARBInfo arbInfo = new ARBInfo();                        

                        arbInfo.m_nID = reader.GetInt32(i++);
                        arbInfo.m_nUID = (uint)reader.GetInt32(i++);
                        arbInfo.m_nOID = (uint)reader.GetInt32(i++);
                        // GetDateTime returns the stored value as it is, with no local-time
                        // conversion. A NULL disconnection or reconnection time throws and fails
                        // the whole list.
                        arbInfo.m_tDisConnTime = reader.GetDateTime(i++);
                        arbInfo.m_tReConnTime = reader.GetDateTime(i++);
                        arbInfo.m_nCameraStatus = (uint)reader.GetInt32(i++);
                        arbInfo.m_nProcStatus = (uint)reader.GetInt32(i++);
                        arbInfo.m_nExcepStatus = (uint)reader.GetInt32(i++);
                        arbInfo.m_nVideoSourceUID = (uint)reader.GetInt32(i++);
                        arbInfo.m_nReConnT = (uint)reader.GetInt32(i++);
                        // The track ID stays signed, unlike the neighbouring fields that are cast
                        // to uint.
                        arbInfo.m_nTrackID = reader.GetInt32(i++);

                        // DST flags are stored as integers, and any value above zero sets the flag
                        // to true. Zero or a negative value leaves the flag at whatever ARBInfo
                        // initialised it to, since it is never assigned false here.
                        int isDSTon = reader.GetInt32(i++);
                        if (isDSTon > 0)
                            arbInfo.m_bIsDSTOn = true;

                        int isDSTOverlap = reader.GetInt32(i++);
                        if (isDSTOverlap > 0)
                            arbInfo.m_bIsDSTOverlap = true;

                        aARB.Add(arbInfo);
                    }

                    reader.Close();

                    ret = RET_TYPE.RET_SUCCESS;
                }
                catch (Exception e)
                {
                    OutputDebugString(MSG_LEVEL.MSG_ERROR, "SelectARBList", e.ToString());
                    ret = RET_TYPE.RET_SP_EXCEPTION;
                }
                finally
                {
                    MyCmd.Dispose();
                    this.DisconnectDB(m_OleDbConnection);
                }
            }

            return ret;
        }

        /// <summary>
        /// Reads bookmarks through spSelectBookmarkList. It is the only method here that builds its
        /// own parameters, taken from a BookmarkQuery, and it has no QUERY_MODE argument.
        /// </summary>
        public override RET_TYPE SelectBookmark(ref List<BaseObj> aBookmark, BaseObj qryObj)
        {
            RET_TYPE ret = RET_TYPE.RET_SP_FALSE;

            if (this.ConnectDB(m_OleDbConnection) == RET_TYPE.RET_SUCCESS)
            {
                NIWOLEDBCommand MyCmd = new NIWOLEDBCommand(m_OleDbConnection, CommandType.StoredProcedure);
                try
                {
                    MyCmd.CommandText = "spSelectBookmarkList";

                    // When qryObj is null or of another type, the cast gives null, no parameters
                    // are added, and the procedure is executed without arguments.
                    BookmarkQuery query = qryObj as BookmarkQuery;

                    if (query != null)
                    {
                        OleDbParameter param = null;

#region - parameters -
                        // The OLE DB provider binds parameters by position, not by name, so these
                        // four Add calls must stay in the order the stored procedure declares its
                        // parameters.
                        param = new OleDbParameter("@CameraOID", OleDbType.VarChar);
                        param.Value = query.m_strCameraOID;

                        MyCmd.Parameters.Add(param);

                        // Start and end times travel as 32-bit integers in both directions; on the
                        // way back they are cast to uint.
                        param = new OleDbParameter("@StartTime", OleDbType.Integer);
                        param.Value = query.m_nStartTime;

                        MyCmd.Parameters.Add(param);

                        param = new OleDbParameter("@EndTime", OleDbType.Integer);
                        param.Value = query.m_nEndTime;

                        MyCmd.Parameters.Add(param);

                        param = new OleDbParameter("@OverlapTrackID", OleDbType.Integer);
                        param.Value = (query.m_nOverlapTrackID);

                        MyCmd.Parameters.Add(param);
#endregion - parameters -
                    }

                    OleDbDataReader reader = MyCmd.ExecuteReader();

                    while (reader.Read())
                    {
                        int i = 0;

                        Bookmark bookmark = new Bookmark();

                        // The result layout differs from the unit lists: UID, camera UID, camera
                        // OID text, start and end times, description and created date, at ordinals
                        // 0 to 6.
                        bookmark.m_nUID = (uint)reader.GetInt32(i++);
                        bookmark.m_nCameraUID = (uint)reader.GetInt32(i++);
                        bookmark.m_strCameraOID = reader.GetString(i++);
                        bookmark.m_nStartTime = (uint)reader.GetInt32(i++);
                        bookmark.m_nEndTime = (uint)reader.GetInt32(i++);
                        bookmark.m_strDescription = reader.GetString(i++);
                        bookmark.m_nCreatedDate = (uint)reader.GetInt32(i++);
                        
                        // The overlap track ID is read back signed, while the locking flag that
                        // follows at ordinal 8 is cast to uint.
                        bookmark.m_nOverlapTrackID = reader.GetInt32(i++);
                        bookmark.m_nLockingFlag = (uint)reader.GetInt32(i++);

                        aBookmark.Add(bookmark);
                    }

                    reader.Close();

                    ret = RET_TYPE.RET_SUCCESS;
                }
                catch (Exception e)
                {
                    OutputDebugString(MSG_LEVEL.MSG_ERROR, "SelectBookmark", e.ToString());
                    ret = RET_TYPE.RET_SP_EXCEPTION;
                }
                finally
                {
                    MyCmd.Dispose();
                    this.DisconnectDB(m_OleDbConnection);
                }
            }

            // As in the other methods, RET_SP_FALSE here means the connection could not be opened,
            // and RET_SP_EXCEPTION means bookmarks read before the failure may already be in
            // aBookmark.
            return ret;
        }

        #endregion - select -

    }
}
