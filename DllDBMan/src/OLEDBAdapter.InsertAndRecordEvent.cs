/*
 * Reads and writes an OLE DB database for the adapter: bookmarks, archiving schedules and tasks,
 * units, ARB entries and record events. Most methods open the shared m_OleDbConnection through
 * ConnectDB, run one text or stored-procedure command, map each row by column position onto a
 * CommonLib object, and disconnect in a finally block. Each method returns RET_FAIL when the
 * connection cannot be opened or nothing qualifies, and RET_ERROR after a logged exception. The
 * record-event methods skip ConnectDB and DisconnectDB and build OleDbCommands directly on the
 * underlying Connection. Unit inserts on MS_DB take their UID from SelectNextUID, which reuses the
 * lowest gap in the Unit table's UIDs.
 */
namespace DllDBMan
{
    using CommonLib;
    using CommonLib.Control;
    using CommonLib.Units;
    using System;
    using System.Collections.Generic;
    using System.Data;
    using System.Data.OleDb;

    internal partial class OLEDBAdapter : ADOManager
    {
        /// <summary>
        /// Loads every Bookmark row into the caller's list. Rows are appended, so entries already
        /// in the list stay, and rows read before an exception remain in it.
        /// </summary>
        public override RET_TYPE SelectAllBookmarkList(ref List<BaseObj> aBookmark)
        {
            // Stays RET_FAIL when ConnectDB does not succeed, which tells callers the query never
            // ran, unlike RET_ERROR.
            RET_TYPE success = RET_TYPE.RET_FAIL;
            if (ConnectDB(this.m_OleDbConnection) == RET_TYPE.RET_SUCCESS)
            {
                NIWOLEDBCommand command = new NIWOLEDBCommand(this.m_OleDbConnection, CommandType.Text);
                try
                {
                    command.CommandText = "SELECT * FROM Bookmark;";
                    OleDbDataReader reader = command.ExecuteReader();
                    while (reader.Read())
                    {
                        // The ordinal restarts at 0 for each row, and C# evaluates object
                        // initializers in textual order. The field order below must therefore
                        // match the column order that SELECT * returns for Bookmark.
                        int ordinal = 0;
                        // Signed columns are cast to uint without a range check, so a stored -1
                        // becomes 4294967295. m_nOverlapTrackID is the one field kept signed.
                        Bookmark item = new Bookmark {
                            m_nUID = (uint) reader.GetInt32(ordinal++),
                            m_nCameraUID = (uint) reader.GetInt32(ordinal++),
                            m_strCameraOID = reader.GetString(ordinal++),
                            m_nStartTime = (uint) reader.GetInt32(ordinal++),
                            m_nEndTime = (uint) reader.GetInt32(ordinal++),
                            m_strDescription = reader.GetString(ordinal++),
                            m_nCreatedDate = (uint) reader.GetInt32(ordinal++),
                            m_nOverlapTrackID = reader.GetInt32(ordinal++),
                            m_nLockingFlag = (uint) reader.GetInt32(ordinal++)
                        };
                        aBookmark.Add(item);
                    }
                    reader.Close();
                    success = RET_TYPE.RET_SUCCESS;
                }
                catch (Exception exception)
                {
                    // Logs the full exception text. RET_ERROR marks a failure during the query, as
                    // opposed to RET_FAIL for a failed connect.
                    OutputDebugString(DEFDebug.DEBUG_LEVEL_ERR, "SelectAllBookmarkList", exception.ToString());
                    success = RET_TYPE.RET_ERROR;
                }
                finally
                {
                    // Runs on both the success and the exception path, so the command is disposed
                    // and the connection released either way.
                    command.Dispose();
                    DisconnectDB(this.m_OleDbConnection);
                }
            }
            return success;
        }

        /// <summary>
        /// Reads schedules through spSelectArchivingSchedule by position. The procedure must return
        /// nine mapped columns followed by the overwrite flag, ten in all.
        /// </summary>
        public override RET_TYPE SelectAllArchivingSchedule(ref List<BaseObj> aArchivingSchedule)
        {
            RET_TYPE success = RET_TYPE.RET_FAIL;
            if (ConnectDB(this.m_OleDbConnection) == RET_TYPE.RET_SUCCESS)
            {
                NIWOLEDBCommand command = new NIWOLEDBCommand(this.m_OleDbConnection, CommandType.StoredProcedure);
                try
                {
                    command.CommandText = "spSelectArchivingSchedule";
                    OleDbDataReader reader = command.ExecuteReader();
                    while (reader.Read())
                    {
                        int ordinal = 0;
                        ArchivingSchedule item = new ArchivingSchedule {
                            m_nUID = (uint) reader.GetInt32(ordinal++),
                            m_nType = (UNIT_TYPE) reader.GetInt32(ordinal++),
                            m_nDepthP = reader.GetInt32(ordinal++),
                            m_nDepthL = reader.GetInt32(ordinal++),
                            m_nParentPID = (uint) reader.GetInt32(ordinal++),
                            m_nParentLID = (uint) reader.GetInt32(ordinal++),
                            m_strName = reader.GetString(ordinal++),
                            m_nStatus = reader.GetInt32(ordinal++),
                            m_strDescription = reader.GetString(ordinal++)
                        };
                        // The tenth column is an integer flag: only the value 1 sets overwrite,
                        // and 0, 2 or any other value clears it.
                        if (reader.GetInt32(ordinal++) == 1)
                        {
                            item.m_ArchivingOverWriteFlag = true;
                        }
                        else
                        {
                            item.m_ArchivingOverWriteFlag = false;
                        }
                        aArchivingSchedule.Add(item);
                    }
                    reader.Close();
                    success = RET_TYPE.RET_SUCCESS;
                }
                catch (Exception exception)
                {
                    OutputDebugString(DEFDebug.DEBUG_LEVEL_ERR, "SelectALLArchivingSchedule::", exception.ToString());
                    success = RET_TYPE.RET_ERROR;
                }
                finally
                {
                    command.Dispose();
                    DisconnectDB(this.m_OleDbConnection);
                }
            }
            return success;
        }

        public override RET_TYPE SelectArchivingScheduleCamera(ref List<uint> aCameraUIDList, uint scheduleUID)
        {
            RET_TYPE success = RET_TYPE.RET_FAIL;
            if (ConnectDB(this.m_OleDbConnection) == RET_TYPE.RET_SUCCESS)
            {
                NIWOLEDBCommand command = new NIWOLEDBCommand(this.m_OleDbConnection, CommandType.StoredProcedure);
                try
                {
                    command.CommandText = "spSelectArchivingScheduleCameraWithScheduleUID";
                    // OleDbType.Integer is a signed 32-bit type, so the uint schedule UID must fit
                    // that range when the provider converts it.
                    OleDbParameter parameterValue = new OleDbParameter("@UID", OleDbType.Integer) {
                        Value = scheduleUID
                    };
                    command.Parameters.Add(parameterValue);
                    OleDbDataReader reader = command.ExecuteReader();
                    while (reader.Read())
                    {
                        int ordinal = 0;
                        // The pre-increment reads ordinal 1, the second column of each row, not
                        // the first. Changing this to ordinal++ would read column 0 instead.
                        uint item = (uint) reader.GetInt32(++ordinal);
                        aCameraUIDList.Add(item);
                    }
                    reader.Close();
                    success = RET_TYPE.RET_SUCCESS;
                }
                catch (Exception exception)
                {
                    OutputDebugString(DEFDebug.DEBUG_LEVEL_ERR, "SelectArchivingScheduleCamera::", exception.ToString());
                    success = RET_TYPE.RET_ERROR;
                }
                finally
                {
                    command.Dispose();
                    DisconnectDB(this.m_OleDbConnection);
                }
            }
            return success;
        }

        /// <summary>
        /// Same shape as the camera lookup, but calls the task procedure and fills the task UID
        /// list.
        /// </summary>
        public override RET_TYPE SelectArchivingScheduleTask(ref List<uint> aTaskUIDList, uint scheduleUID)
        {
            RET_TYPE success = RET_TYPE.RET_FAIL;
            if (ConnectDB(this.m_OleDbConnection) == RET_TYPE.RET_SUCCESS)
            {
                NIWOLEDBCommand command = new NIWOLEDBCommand(this.m_OleDbConnection, CommandType.StoredProcedure);
                try
                {
                    command.CommandText = "spSelectArchivingScheduleTaskWithScheduleUID";
                    OleDbParameter parameterValue = new OleDbParameter("@UID", OleDbType.Integer) {
                        Value = scheduleUID
                    };
                    command.Parameters.Add(parameterValue);
                    OleDbDataReader reader = command.ExecuteReader();
                    while (reader.Read())
                    {
                        int ordinal = 0;
                        // Reads column index 1 because of the pre-increment.
                        uint item = (uint) reader.GetInt32(++ordinal);
                        aTaskUIDList.Add(item);
                    }
                    reader.Close();
                    success = RET_TYPE.RET_SUCCESS;
                }
                catch (Exception exception)
                {
                    OutputDebugString(DEFDebug.DEBUG_LEVEL_ERR, "SelectArchivingScheduleTask::", exception.ToString());
                    success = RET_TYPE.RET_ERROR;
                }
                finally
                {
                    command.Dispose();
                    DisconnectDB(this.m_OleDbConnection);
                }
            }
            return success;
        }

        /// <summary>
        /// Loads all archiving tasks by position. The procedure must return fourteen columns in
        /// this order: eleven mapped in the initializer, then the encrypt flag, the period and the
        /// priority.
        /// </summary>
        public override RET_TYPE SelectAllArchivingTaskList(ref List<BaseObj> aArchivingTaskList)
        {
            RET_TYPE success = RET_TYPE.RET_FAIL;
            if (ConnectDB(this.m_OleDbConnection) == RET_TYPE.RET_SUCCESS)
            {
                NIWOLEDBCommand command = new NIWOLEDBCommand(this.m_OleDbConnection, CommandType.StoredProcedure);
                try
                {
                    command.CommandText = "spSelectArchivingTask";
                    OleDbDataReader reader = command.ExecuteReader();
                    while (reader.Read())
                    {
                        int ordinal = 0;
                        // The enum casts do not check whether a value is defined, so an unknown
                        // disk index or task type passes through as a plain number.
                        ArchivingTask item = new ArchivingTask {
                            m_nUID = (uint) reader.GetInt32(ordinal++),
                            m_nType = (UNIT_TYPE) reader.GetInt32(ordinal++),
                            m_nDepthP = reader.GetInt32(ordinal++),
                            m_nDepthL = reader.GetInt32(ordinal++),
                            m_nParentPID = (uint) reader.GetInt32(ordinal++),
                            m_nParentLID = (uint) reader.GetInt32(ordinal++),
                            m_strName = reader.GetString(ordinal++),
                            m_nStatus = reader.GetInt32(ordinal++),
                            m_strDescription = reader.GetString(ordinal++),
                            m_ArchivingTargetDisk = (DRIVE_INDEX) reader.GetInt32(ordinal++),
                            m_ArchivingType = (ARCHIVING_TASK_TYPE) reader.GetInt32(ordinal++)
                        };
                        // The twelfth column is the encrypt flag: 1 means enabled and any other
                        // value means disabled.
                        if (reader.GetInt32(ordinal++) == 1)
                        {
                            item.m_EncryptEnable = true;
                        }
                        else
                        {
                            item.m_EncryptEnable = false;
                        }
                        // The period and priority must come right after the flag column, because
                        // the shared ordinal keeps counting.
                        item.m_ArchivingPeriod = reader.GetInt32(ordinal++);
                        item.m_Priority = (uint) reader.GetInt32(ordinal++);
                        aArchivingTaskList.Add(item);
                    }
                    reader.Close();
                    success = RET_TYPE.RET_SUCCESS;
                }
                catch (Exception exception)
                {
                    OutputDebugString(DEFDebug.DEBUG_LEVEL_ERR, "SelectAllArchivingTaskList::", exception.ToString());
                    success = RET_TYPE.RET_ERROR;
                }
                finally
                {
                    command.Dispose();
                    DisconnectDB(this.m_OleDbConnection);
                }
            }
            return success;
        }

        /// <summary>
        /// Sets the password of the user with DEF_NETWORK.DEFAULT_ADMIN_UID back to
        /// DEF_NETWORK.DEFAULT_PASSWORD with one UPDATE.
        /// </summary>
        public override RET_TYPE Initialize()
        {
            RET_TYPE success = RET_TYPE.RET_FAIL;
            if (ConnectDB(this.m_OleDbConnection) == RET_TYPE.RET_SUCCESS)
            {
                NIWOLEDBCommand command = new NIWOLEDBCommand(this.m_OleDbConnection, CommandType.Text);
                try
                {
                    // Both values are formatted into the SQL text. The UID is cast to int so it
                    // prints as a number.
                    command.CommandTextExecuteNonQuery(string.Format("UPDATE [User] SET [Password] = '{0}' WHERE [UID] = {1}", DEF_NETWORK.DEFAULT_PASSWORD, (int) DEF_NETWORK.DEFAULT_ADMIN_UID));
                    success = RET_TYPE.RET_SUCCESS;
                }
                catch (Exception exception)
                {
                    OutputDebugString(DEFDebug.DEBUG_LEVEL_ERR, "Initialize", exception.ToString());
                    success = RET_TYPE.RET_ERROR;
                }
                finally
                {
                    DisconnectDB(this.m_OleDbConnection);
                }
            }
            return success;
        }

        /// <summary>
        /// Runs the unit insert stored procedure chosen by mode. InsertBookmark also routes through
        /// here with INSERT_BOOKMARK, so the UID block below leaves that mode's UID as set.
        /// </summary>
        public override RET_TYPE InsertUnit(ref BaseObj qryObj, QUERY_MODE mode)
        {
            RET_TYPE error = RET_TYPE.RET_FAIL;
            // Only plain INSERT of a Unit on MS_DB gets a freshly computed UID. Other modes keep
            // the UID already set on the object. A failed lookup fails the insert.
            if (((qryObj is Unit) && (mode == QUERY_MODE.INSERT)) && (base.DBName == "MS_DB"))
            {
                // Runs before this method's own ConnectDB, because SelectNextUID opens and
                // disconnects the same m_OleDbConnection in its own finally block. Calling it
                // later would drop the connection under the pending insert.
                RET_TYPE nextUIDResult = SelectNextUID(out ((Unit) qryObj).m_nUID);
                if (nextUIDResult != RET_TYPE.RET_SUCCESS)
                {
                    return nextUIDResult;
                }
            }
            if (ConnectDB(this.m_OleDbConnection) == RET_TYPE.RET_SUCCESS)
            {
                NIWOLEDBCommand command = new NIWOLEDBCommand(this.m_OleDbConnection, CommandType.StoredProcedure);
                try
                {
                    // GetUnitInsertSP receives the command by reference together with the object
                    // and mode. The command is then executed as a stored procedure with no result
                    // read back.
                    this.GetUnitInsertSP(ref command, qryObj, mode);
                    command.ExecuteNonQuery();
                    error = RET_TYPE.RET_SUCCESS;
                }
                catch (Exception exception)
                {
                    // The mode is put into the log label so failures from different insert modes
                    // can be told apart.
                    string functionName = string.Format("InsertUnit [{0}]", mode);
                    base.OutputDebugString(DEFDebug.DEBUG_LEVEL_ERR, functionName, exception.ToString());
                    error = RET_TYPE.RET_ERROR;
                }
                finally
                {
                    DisconnectDB(this.m_OleDbConnection);
                }
            }
            return error;
        }

        /// <summary>
        /// Inserts an ARB entry through the INSERT_ARB stored procedure, then reads back the
        /// identity that the database generated. qryObj must be an ARBInfo for the read-back cast
        /// to succeed.
        /// </summary>
        public override RET_TYPE InsertARB(ref BaseObj qryObj)
        {
            RET_TYPE error = RET_TYPE.RET_FAIL;
            if ((qryObj is Unit) && (base.DBName == "MS_DB"))
            {
                // Same ordering as InsertUnit: the UID lookup opens and closes the connection
                // before this method connects.
                SelectNextUID(out ((Unit) qryObj).m_nUID);
            }
            if (ConnectDB(this.m_OleDbConnection) == RET_TYPE.RET_SUCCESS)
            {
                NIWOLEDBCommand command = new NIWOLEDBCommand(this.m_OleDbConnection, CommandType.StoredProcedure);
                try
                {
                    this.GetUnitInsertSP(ref command, qryObj, QUERY_MODE.INSERT_ARB);
                    command.ExecuteNonQuery();
                    // The command switches to text on the same open connection before the finally
                    // block disconnects. @@Identity returns the last identity generated on that
                    // connection, which here is the ARB row just inserted.
                    command.CommandText = "SELECT @@Identity";
                    command.CommandType = CommandType.Text;
                    ((ARBInfo) qryObj).m_nID = Convert.ToInt32(command.ExecuteScalar());
                    error = RET_TYPE.RET_SUCCESS;
                }
                catch (Exception exception)
                {
                    // The error is logged under the InsertUnit label with the INSERT_ARB mode, so
                    // logs for this method are found under that name.
                    string functionName = string.Format("InsertUnit [{0}]", QUERY_MODE.INSERT_ARB);
                    base.OutputDebugString(DEFDebug.DEBUG_LEVEL_ERR, functionName, exception.ToString());
                    error = RET_TYPE.RET_ERROR;
                }
                finally
                {
                    DisconnectDB(this.m_OleDbConnection);
                }
            }
            return error;
        }

        /// <summary>
        /// Adds one RecEvent row. The method calls no ConnectDB, and ExecuteNonQuery requires an
        /// open connection, so the caller must have opened m_OleDbConnection first.
        /// </summary>
        public override RET_TYPE InsertRecordEvent(ref BaseObj qryObj)
        {
            RET_TYPE success = RET_TYPE.RET_FAIL;
            OleDbCommand command = new OleDbCommand {
                Connection = this.m_OleDbConnection.Connection
            };
            try
            {
                RecordEvent recordEvent = (RecordEvent) qryObj;
                // VALUES is positional, so the fourteen entries follow the table's column order:
                // CamOID, Date, FileName, Hour, Min, Sec, MSec, EventStartIdx, EventCnt,
                // EventArray, UserEventStartIdx, UserEventCnt, UserEventArray, Drive. The integers
                // are formatted into the text, and the strings and byte arrays are bound as
                // parameters.
                string cmdText = string.Format("INSERT INTO RecEvent VALUES (@CamOID, @Date, @FileName, {0}, {1}, {2}, {3}, {4}, {5}, @EventArray, {6}, {7}, @UserEventArray, {8})", new object[] { recordEvent.m_nHour, recordEvent.m_nMin, recordEvent.m_nSec, recordEvent.m_nMSec, recordEvent.m_nEventStartIdx, recordEvent.m_nEventCnt, recordEvent.m_nUserEventStartIdx, recordEvent.m_nUserEventCnt, recordEvent.m_nDrive });
                command.CommandText = cmdText;
                // OLE DB text commands bind parameters by position, not by name. The key
                // parameters are added first because @CamOID, @Date and @FileName come before the
                // two arrays in the SQL.
                AddRecordEventKeyParameters(command, recordEvent, true);
                // Size comes from the array length, so a null m_btEvent throws here. The exception
                // is caught and the method returns RET_ERROR with no row inserted.
                OleDbParameter eventParameter = new OleDbParameter {
                    ParameterName = "@EventArray",
                    Direction = ParameterDirection.Input,
                    SourceColumn = "EventArray",
                    Size = recordEvent.m_btEvent.Length,
                    Value = recordEvent.m_btEvent
                };
                command.Parameters.Add(eventParameter);
                OleDbParameter userEventParameter = new OleDbParameter {
                    ParameterName = "@UserEventArray",
                    Direction = ParameterDirection.Input,
                    SourceColumn = "UserEventArray",
                    Size = recordEvent.m_btUserEvent.Length,
                    Value = recordEvent.m_btUserEvent
                };
                command.Parameters.Add(userEventParameter);
                command.ExecuteNonQuery();
                command.Parameters.Clear();
                success = RET_TYPE.RET_SUCCESS;
            }
            catch (Exception exception)
            {
                string functionName = string.Format("InsertRecordEvent [{0}]", QUERY_MODE.INSERT_RECORD_EVENT);
                base.OutputDebugString(DEFDebug.DEBUG_LEVEL_ERR, functionName, exception.ToString());
                success = RET_TYPE.RET_ERROR;
            }
            return success;
        }

        /// <summary>
        /// Runs one RecEvent query for each object in m_lstQryObj and appends all matches to
        /// m_lstData. Each query object reports its own result in m_nResCode.
        /// </summary>
        public override RET_TYPE SelectRecordEvent(ref RequestDBObj reqDBObj)
        {
            // Starts as RET_ERROR, so an empty query list or a batch in which every query throws
            // returns RET_ERROR. One successful query is enough to return RET_SUCCESS.
            RET_TYPE success = RET_TYPE.RET_ERROR;
            List<BaseObj> lstData = reqDBObj.m_lstData;
            foreach (BaseObj qryObj in reqDBObj.m_lstQryObj)
            {
                // A new command and DataSet for each query object keep the parameters and rows of
                // one query from leaking into the next.
                OleDbCommand command = new OleDbCommand {
                    Connection = this.m_OleDbConnection.Connection
                };
                DataSet dataSet = new DataSet();
                RecordEvent recordEvent = (RecordEvent) qryObj;
                try
                {
                    string selectCommand;
                    // An empty file name selects all files for that camera and date, and only two
                    // parameters are bound. A null file name does not equal "", so it takes a
                    // file-name branch and binds as an empty string.
                    if (recordEvent.m_sFileName == "")
                    {
                        selectCommand = "SELECT * FROM RecEvent WHERE CamOID=@CamOID AND Date=@Date";
                        AddRecordEventKeyParameters(command, recordEvent, false);
                    }
                    else if (recordEvent.m_nHour == 0)
                    {
                        selectCommand = "SELECT * FROM RecEvent WHERE CamOID=@CamOID AND Date=@Date AND FileName=@FileName";
                        AddRecordEventKeyParameters(command, recordEvent, true);
                    }
                    else
                    {
                        selectCommand = string.Format("SELECT * FROM RecEvent WHERE CamOID=@CamOID AND Date=@Date AND FileName=@FileName AND Hour={0}", recordEvent.m_nHour);
                        AddRecordEventKeyParameters(command, recordEvent, true);
                    }
                    command.CommandText = selectCommand;
                    // DataAdapter.Fill opens a closed connection and closes it again afterwards,
                    // so the select paths do not need the caller to open the connection.
                    OleDbDataAdapter adapter = new OleDbDataAdapter(command);
                    adapter.Fill(dataSet, "RecEvent");
                    // Tables[0] is the "RecEvent" table that Fill just created in this new
                    // DataSet.
                    for (int i = 0; i < dataSet.Tables[0].Rows.Count; i++)
                    {
                        // The unboxing casts need exact Int32 and byte[] values. A DBNull or
                        // differently typed column throws, and that query is then marked -2.
                        RecordEvent item = new RecordEvent {
                            m_sCamOID = dataSet.Tables[0].Rows[i]["CamOID"].ToString(),
                            m_sDate = dataSet.Tables[0].Rows[i]["Date"].ToString(),
                            m_sFileName = dataSet.Tables[0].Rows[i]["FileName"].ToString(),
                            m_nHour = (int) dataSet.Tables[0].Rows[i]["Hour"],
                            m_nMin = (int) dataSet.Tables[0].Rows[i]["Min"],
                            m_nSec = (int) dataSet.Tables[0].Rows[i]["Sec"],
                            m_nMSec = (int) dataSet.Tables[0].Rows[i]["MSec"],
                            m_nEventStartIdx = (int) dataSet.Tables[0].Rows[i]["EventStartIdx"],
                            m_nEventCnt = (int) dataSet.Tables[0].Rows[i]["EventCnt"],
                            m_btEvent = (byte[]) dataSet.Tables[0].Rows[i]["EventArray"],
                            m_nUserEventStartIdx = (int) dataSet.Tables[0].Rows[i]["UserEventStartIdx"],
                            m_nUserEventCnt = (int) dataSet.Tables[0].Rows[i]["UserEventCnt"],
                            m_btUserEvent = (byte[]) dataSet.Tables[0].Rows[i]["UserEventArray"],
                            m_nDrive = (int) dataSet.Tables[0].Rows[i]["Drive"],
                            m_nYear = recordEvent.m_nYear,
                            m_nMonth = recordEvent.m_nMonth,
                            m_nDay = recordEvent.m_nDay
                        };
                        lstData.Add(item);
                    }
                    // 0 marks this query object as answered, even if it matched no rows. -2 in the
                    // catch marks a query that threw.
                    recordEvent.m_nResCode = 0;
                    success = RET_TYPE.RET_SUCCESS;
                    continue;
                }
                catch (Exception exception)
                {
                    string functionName = string.Format("SelectRecordEvent [{0}]", QUERY_MODE.SELECT_RECORD_EVENT);
                    base.OutputDebugString(DEFDebug.DEBUG_LEVEL_ERR, functionName, exception.ToString());
                    recordEvent.m_nResCode = -2;
                    continue;
                }
            }
            return success;
        }

        /// <summary>
        /// The single-object overload forwards to SelectRecordEventQuery.
        /// </summary>
        public override RET_TYPE SelectRecordEvent(ref BaseObj qryObj, ref List<BaseObj> lstObj)
        {
            return this.SelectRecordEventQuery(ref qryObj, ref lstObj);
        }

        /// <summary>
        /// Unlike the batch overload, this always filters by file name, adds Year, Month and Day to
        /// no result, and reports an empty result as RET_NO_EXIST rather than success.
        /// </summary>
        public RET_TYPE SelectRecordEventQuery(ref BaseObj qryObj, ref List<BaseObj> lstObj)
        {
            RET_TYPE success = RET_TYPE.RET_FAIL;
            OleDbCommand command = new OleDbCommand {
                Connection = this.m_OleDbConnection.Connection
            };
            DataSet dataSet = new DataSet();
            try
            {
                string selectCommand;
                RecordEvent recordEvent = (RecordEvent) qryObj;
                if (recordEvent.m_nHour == 0)
                {
                    selectCommand = "SELECT * FROM RecEvent WHERE CamOID=@CamOID AND Date=@Date AND FileName=@FileName";
                }
                else
                {
                    selectCommand = string.Format("SELECT * FROM RecEvent WHERE CamOID=@CamOID AND Date=@Date AND FileName=@FileName AND Hour={0}", recordEvent.m_nHour);
                }
                command.CommandText = selectCommand;
                // The parameters are added after the text is chosen. Their order, camera, date
                // then file name, matches the placeholders in both query forms.
                AddRecordEventKeyParameters(command, recordEvent, true);
                OleDbDataAdapter adapter = new OleDbDataAdapter(command);
                adapter.Fill(dataSet, "RecEvent");
                for (int i = 0; i < dataSet.Tables[0].Rows.Count; i++)
                {
                    RecordEvent item = new RecordEvent {
                        m_sCamOID = dataSet.Tables[0].Rows[i]["CamOID"].ToString(),
                        m_sDate = dataSet.Tables[0].Rows[i]["Date"].ToString(),
                        m_sFileName = dataSet.Tables[0].Rows[i]["FileName"].ToString(),
                        m_nHour = (int) dataSet.Tables[0].Rows[i]["Hour"],
                        m_nMin = (int) dataSet.Tables[0].Rows[i]["Min"],
                        m_nSec = (int) dataSet.Tables[0].Rows[i]["Sec"],
                        m_nMSec = (int) dataSet.Tables[0].Rows[i]["MSec"],
                        m_nEventStartIdx = (int) dataSet.Tables[0].Rows[i]["EventStartIdx"],
                        m_nEventCnt = (int) dataSet.Tables[0].Rows[i]["EventCnt"],
                        m_btEvent = (byte[]) dataSet.Tables[0].Rows[i]["EventArray"],
                        m_nUserEventStartIdx = (int) dataSet.Tables[0].Rows[i]["UserEventStartIdx"],
                        m_nUserEventCnt = (int) dataSet.Tables[0].Rows[i]["UserEventCnt"],
                        m_btUserEvent = (byte[]) dataSet.Tables[0].Rows[i]["UserEventArray"],
                        m_nDrive = (int) dataSet.Tables[0].Rows[i]["Drive"]
                    };
                    lstObj.Add(item);
                }
                // Zero rows gives RET_NO_EXIST, so callers can tell a missing record from a query
                // error. Rows added before an exception stay in lstObj.
                if (dataSet.Tables[0].Rows.Count == 0)
                {
                    success = RET_TYPE.RET_NO_EXIST;
                }
                else
                {
                    success = RET_TYPE.RET_SUCCESS;
                }
            }
            catch (Exception exception)
            {
                string functionName = string.Format("SelectRecordEvent [{0}]", QUERY_MODE.SELECT_RECORD_EVENT);
                base.OutputDebugString(DEFDebug.DEBUG_LEVEL_ERR, functionName, exception.ToString());
                success = RET_TYPE.RET_ERROR;
            }
            return success;
        }

        /// <summary>
        /// Rewrites the non-key columns of the RecEvent row identified by CamOID, Date, FileName
        /// and Hour. Like the insert, it needs the connection already open.
        /// </summary>
        public override RET_TYPE UpdateRecordEvent(ref BaseObj qryObj, ref int nCount)
        {
            RET_TYPE success = RET_TYPE.RET_FAIL;
            OleDbCommand command = new OleDbCommand {
                Connection = this.m_OleDbConnection.Connection
            };
            try
            {
                RecordEvent recordEvent = (RecordEvent) qryObj;
                // Hour is used only in WHERE, so an update cannot move a row to another hour. The
                // integers are formatted into the text, for example [Min]=5 when m_nMin is 5.
                string cmdText = string.Format("UPDATE [RecEvent] SET [Min]={0}, [Sec]={1}, [MSec]={2}, [EventStartIdx]={3}, [EventCnt]={4}, [EventArray]=@EventArray, [UserEventStartIdx]={5}, [UserEventCnt]={6}, [UserEventArray]=@UserEventArray, [Drive]={7} WHERE [CamOID]=@CamOID AND [Date]=@Date AND [FileName]=@FileName AND [Hour]={8}", new object[] { recordEvent.m_nMin, recordEvent.m_nSec, recordEvent.m_nMSec, recordEvent.m_nEventStartIdx, recordEvent.m_nEventCnt, recordEvent.m_nUserEventStartIdx, recordEvent.m_nUserEventCnt, recordEvent.m_nDrive, recordEvent.m_nHour });
                command.CommandText = cmdText;
                OleDbParameter eventParameter = new OleDbParameter {
                    ParameterName = "@EventArray",
                    Direction = ParameterDirection.Input,
                    SourceColumn = "EventArray",
                    Size = recordEvent.m_btEvent.Length,
                    Value = recordEvent.m_btEvent
                };
                command.Parameters.Add(eventParameter);
                OleDbParameter userEventParameter = new OleDbParameter {
                    ParameterName = "@UserEventArray",
                    Direction = ParameterDirection.Input,
                    SourceColumn = "UserEventArray",
                    Size = recordEvent.m_btUserEvent.Length,
                    Value = recordEvent.m_btUserEvent
                };
                command.Parameters.Add(userEventParameter);
                // The key parameters are added after the two arrays because positional binding
                // follows placeholder order: @EventArray and @UserEventArray in SET come before
                // @CamOID, @Date and @FileName in WHERE. Swapping these blocks would bind the
                // arrays to the key columns.
                AddRecordEventKeyParameters(command, recordEvent, true);
                // nCount receives the number of affected rows. A key that matches nothing gives 0
                // and still returns RET_SUCCESS, so callers must check nCount to know whether a
                // row existed.
                nCount = command.ExecuteNonQuery();
                command.Parameters.Clear();
                success = RET_TYPE.RET_SUCCESS;
            }
            catch (Exception exception)
            {
                string functionName = string.Format("UpdateRecordEvent [{0}]", QUERY_MODE.UPDATE_RECORD_EVENT);
                base.OutputDebugString(DEFDebug.DEBUG_LEVEL_ERR, functionName, exception.ToString());
                success = RET_TYPE.RET_ERROR;
            }
            return success;
        }

        /// <summary>
        /// Deletes RecEvent rows either by drive or by camera, date and file key, optionally
        /// narrowed by hour. The caller must have the connection open.
        /// </summary>
        public override RET_TYPE DeleteRecordEvent(ref BaseObj qryObj)
        {
            RET_TYPE success = RET_TYPE.RET_FAIL;
            OleDbCommand command = new OleDbCommand {
                Connection = this.m_OleDbConnection.Connection
            };
            try
            {
                string deleteCommand;
                RecordEvent recordEvent = (RecordEvent) qryObj;
                // A nonzero drive with a null camera OID removes every row on that drive, and no
                // parameters are bound. With m_nDrive = 3 and no camera, the SQL becomes DELETE
                // FROM [RecEvent] WHERE [Drive]=3.
                if ((recordEvent.m_nDrive != 0) && (recordEvent.m_sCamOID == null))
                {
                    deleteCommand = string.Format("DELETE FROM [RecEvent] WHERE [Drive]={0}", recordEvent.m_nDrive);
                }
                else if (recordEvent.m_nHour == 0)
                {
                    // Hour 0 deletes every hour of the file, and a nonzero hour deletes only that
                    // hour's row. A null camera with drive 0 still reaches this branch and binds
                    // as an empty string.
                    deleteCommand = "DELETE FROM [RecEvent] WHERE [CamOID]=@CamOID AND [Date]=@Date AND [FileName]=@FileName";
                    AddRecordEventKeyParameters(command, recordEvent, true);
                }
                else
                {
                    deleteCommand = string.Format("DELETE FROM [RecEvent] WHERE [CamOID]=@CamOID AND [Date]=@Date AND [FileName]=@FileName AND [Hour]={0}", recordEvent.m_nHour);
                    AddRecordEventKeyParameters(command, recordEvent, true);
                }
                command.CommandText = deleteCommand;
                command.ExecuteNonQuery();
                success = RET_TYPE.RET_SUCCESS;
            }
            catch (Exception exception)
            {
                string functionName = string.Format("DeleteRecordEvent [{0}]", QUERY_MODE.DELETE_RECORD_EVENT);
                base.OutputDebugString(DEFDebug.DEBUG_LEVEL_ERR, functionName, exception.ToString());
                success = RET_TYPE.RET_ERROR;
            }
            return success;
        }

        /// <summary>
        /// Builds a Unicode text parameter. A null value is replaced with an empty string, because
        /// ADO.NET treats a parameter whose Value is null as not supplied.
        /// </summary>
        private static OleDbParameter CreateTextParameter(string name, string value)
        {
            return new OleDbParameter(name, OleDbType.VarWChar) {
                Value = value ?? string.Empty
            };
        }

        /// <summary>
        /// Adds the camera OID and date parameters, and the file name only when asked. These are
        /// always added in that order, since positional binding needs it to match the SQL text.
        /// </summary>
        private static void AddRecordEventKeyParameters(OleDbCommand command, RecordEvent recordEvent, bool includeFileName)
        {
            command.Parameters.Add(CreateTextParameter("@CamOID", recordEvent.m_sCamOID));
            command.Parameters.Add(CreateTextParameter("@Date", recordEvent.m_sDate));
            if (includeFileName)
            {
                command.Parameters.Add(CreateTextParameter("@FileName", recordEvent.m_sFileName));
            }
        }

        /// <summary>
        /// Computes the next Unit UID: one past the maximum when UIDs run 1..N with no gaps,
        /// otherwise the lowest missing positive UID. It opens and closes the connection itself.
        /// </summary>
        private RET_TYPE SelectNextUID(out uint nUID)
        {
            RET_TYPE success = RET_TYPE.RET_FAIL;
            nUID = 0;
            if (ConnectDB(this.m_OleDbConnection) == RET_TYPE.RET_SUCCESS)
            {
                NIWOLEDBCommand command = new NIWOLEDBCommand(this.m_OleDbConnection, CommandType.Text);
                try
                {
                    command.CommandText = "SELECT COUNT(UID) FROM Unit";
                    OleDbDataReader reader = command.ExecuteReader();
                    // COUNT always returns one row, so Read is not checked here.
                    reader.Read();
                    int nCount = reader.GetInt32(0);
                    reader.Close();
                    int nMax = 0;
                    // MAX is read only when rows exist, because MAX over an empty table returns
                    // NULL and GetInt32 would throw. An empty table leaves count and max at 0,
                    // which gives UID 1.
                    if (nCount > 0)
                    {
                        command.CommandText = "SELECT MAX(UID) FROM Unit";
                        reader = command.ExecuteReader();
                        reader.Read();
                        nMax = reader.GetInt32(0);
                        reader.Close();
                    }
                    // Equal count and maximum means UIDs 1..N are all taken. For example, UIDs 1,
                    // 2 and 3 give count 3 and max 3, so the next UID is 4.
                    if (nCount == nMax)
                    {
                        nUID = (uint) (nMax + 1);
                    }
                    else if (nCount < nMax)
                    {
                        List<uint> uidList = new List<uint>();
                        command.CommandText = "SELECT UID FROM Unit ORDER BY UID";
                        reader = command.ExecuteReader();
                        while (reader.Read())
                        {
                            uidList.Add((uint) reader.GetInt32(0));
                        }
                        reader.Close();
                        // Walks the sorted UIDs and stops at the first position i whose UID is not
                        // i + 1. For [1, 2, 4], index 2 holds 4 rather than 3, so the result is 3.
                        for (int i = 0; i < uidList.Count; i++)
                        {
                            uint uid = uidList[i];
                            if (uid != (i + 1))
                            {
                                nUID = (uint) (i + 1);
                                break;
                            }
                        }
                    }
                    success = RET_TYPE.RET_SUCCESS;
                }
                catch (Exception exception)
                {
                    OutputDebugString(DEFDebug.DEBUG_LEVEL_ERR, "SelectNextUID", exception.ToString());
                    success = RET_TYPE.RET_ERROR;
                }
                finally
                {
                    command.Dispose();
                    DisconnectDB(this.m_OleDbConnection);
                }
            }
            return success;
        }

        /// <summary>
        /// Assigns the UID from SelectBookmarkNextUID, then inserts through InsertUnit with
        /// INSERT_BOOKMARK. That mode keeps the assigned UID, because only QUERY_MODE.INSERT
        /// recomputes it.
        /// </summary>
        public override RET_TYPE InsertBookmark(ref BaseObj qryObj)
        {
            uint nUID = 0;
            SelectBookmarkNextUID(out nUID);
            ((Bookmark) qryObj).m_nUID = nUID;
            return this.InsertUnit(ref qryObj, QUERY_MODE.INSERT_BOOKMARK);
        }

        /// <summary>
        /// Checks that no bookmark already has the same camera OID, start time and overlap track.
        /// RET_SUCCESS means no match exists. An existing match, or an object that is not a
        /// Bookmark, leaves RET_FAIL.
        /// </summary>
        public override RET_TYPE SelectBookmarkWithCUID(BaseObj qryObj)
        {
            RET_TYPE success = RET_TYPE.RET_FAIL;
            if (ConnectDB(this.m_OleDbConnection) == RET_TYPE.RET_SUCCESS)
            {
                NIWOLEDBCommand command = new NIWOLEDBCommand(this.m_OleDbConnection, CommandType.Text);
                try
                {
                    Bookmark bookmark = qryObj as Bookmark;
                    if (bookmark != null)
                    {
                        // The two numbers are formatted into the SQL, and the camera OID is bound
                        // as the only parameter, so positional binding is trivial here.
                        command.CommandText = string.Format("SELECT COUNT(UID) FROM Bookmark WHERE [CameraOID] = @CameraOID AND [StartTime] = {0} AND [OverlapTrackID] = {1};", bookmark.m_nStartTime, bookmark.m_nOverlapTrackID);
                        command.Parameters.Add(CreateTextParameter("@CameraOID", bookmark.m_strCameraOID));
                        OleDbDataReader reader = command.ExecuteReader();
                        reader.Read();
                        int nCount = reader.GetInt32(0);
                        reader.Close();
                        // A count of 0 is the only success case. For example, a count of 2 leaves
                        // the result RET_FAIL, meaning the bookmark already exists.
                        if (nCount <= 0)
                        {
                            success = RET_TYPE.RET_SUCCESS;
                        }
                    }
                }
                catch (Exception exception)
                {
                    // This method logs under the label ExistBookmark, not under its own name.
                    OutputDebugString(DEFDebug.DEBUG_LEVEL_ERR, "ExistBookmark", exception.ToString());
                    success = RET_TYPE.RET_ERROR;
                }
                finally
                {
                    DisconnectDB(this.m_OleDbConnection);
                }
            }
            return success;
        }
    }
}
