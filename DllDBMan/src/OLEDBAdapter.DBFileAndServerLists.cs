/*
 * Creates missing Jet database files from embedded SQL scripts and reads the master and storage
 * server lists through stored procedures, mapping each row column by column into MasterServer or
 * StorageServer objects that are appended to the caller's list. Both select methods open the
 * shared m_OleDbConnection with ConnectDB, and their finally block disposes the command and
 * disconnects on every path once the connection succeeded. They return RET_SUCCESS,
 * RET_SP_EXCEPTION when reading throws, or RET_SP_FALSE when ConnectDB fails. Rows added before an
 * exception stay in the caller's list.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.OleDb;
using System.IO;
using System.Reflection;
using System.Text;

using CommonLib;
using CommonLib.Control;
using CommonLib.Units;

namespace DllDBMan
{
    partial class OLEDBAdapter : ADOManager
    {
        /// <summary>
        /// Creates a missing database file from the schema shipped in this DLL (Schema/*.sql):
        /// an empty database through ADOX, then the script's statements one command each, as Jet
        /// runs them. The record-event database gets RecEvent.sql, the others MS_DB.sql. A file
        /// that already exists is left as it is.
        /// </summary>
        private RET_TYPE CreateDBFile(string strDBFullPath, string strDBName)
        {
            if (File.Exists(strDBFullPath))
            {
                return RET_TYPE.TP_SUCCESS;
            }

            // The comparison is exact and case-sensitive, so for example "ms_rec_db" gets
            // MS_DB.sql.
            string strScript = (strDBName == "MS_REC_DB") ? "RecEvent.sql" : "MS_DB.sql";
            // Created outside the try so that the catch block can reach it and close it.
            NIWOLEDBConnection conn = new NIWOLEDBConnection();
            try
            {
                // GetDirectoryName takes the folder part of the full path, and CreateDirectory
                // also makes any missing parent folders and does nothing when the folder already
                // exists.
                Directory.CreateDirectory(System.IO.Path.GetDirectoryName(strDBFullPath));
                // The folder of the daily backups, which repair reads.
                Directory.CreateDirectory(MSLib.MSInfo.MSInfoManager.Path + "system/Backup");
                // connectionString is used as a prefix with the file path appended directly, so it
                // has to end where the data source value begins.
                new ADOX.Catalog().Create(connectionString + strDBFullPath);

                conn.ConnectionString = connectionString + strDBFullPath;
                conn.Open();
                NIWOLEDBCommand cmd = new NIWOLEDBCommand(conn);
                // The resource name is the namespace, the folder and the file, for example
                // "DllDBMan.Schema.MS_DB.sql". When no such resource exists, the stream is null,
                // the StreamReader constructor throws, and the catch block below deletes the new
                // file.
                using (Stream stream = Assembly.GetExecutingAssembly().GetManifestResourceStream("DllDBMan.Schema." + strScript))
                using (StreamReader reader = new StreamReader(stream))
                {
                    // Statements end with ';' at the end of a line; "--" lines are comments.
                    StringBuilder strStatement = new StringBuilder();
                    string strLine;
                    while ((strLine = reader.ReadLine()) != null)
                    {
                        // Only whole lines whose first non-blank characters are "--" are skipped,
                        // so a "--" that follows SQL on the same line stays in the statement text.
                        if (strLine.TrimStart().StartsWith("--"))
                        {
                            continue;
                        }
                        // AppendLine keeps the line breaks, so a statement spread over several
                        // lines is sent with its layout intact.
                        strStatement.AppendLine(strLine);
                        // A ';' inside a line does not end a statement, only one at the end of a
                        // line does. For example, "CREATE TABLE T (" followed by "  ID INT);" runs
                        // as a single command. Text after the last such ';' is never sent.
                        if (strLine.TrimEnd().EndsWith(";"))
                        {
                            cmd.CommandTextExecuteNonQuery(strStatement.ToString());
                            // Empties the buffer so the next statement starts fresh.
                            strStatement.Clear();
                        }
                    }
                }
                conn.Close();
            }
            catch (Exception e)
            {
                // Any failure in the try block ends up here: creating the folders, ADOX, opening
                // the connection, a script statement or a missing resource.
                NVRUtil.OutputDebugString(DEFDebug.DEBUG_LEVEL_ERR, this, string.Format("[CreateDBFile] {0}", e.ToString()));
                // The connection is closed before the delete, because a file still held open by
                // the connection could not be deleted.
                conn.Close();
                // A half-made file would later be taken for the database.
                if (File.Exists(strDBFullPath))
                {
                    File.Delete(strDBFullPath);
                }
                // Since the file was removed, a later call finds no file and builds the database
                // again from the start.
                return RET_TYPE.TP_ERROR;
            }

            return RET_TYPE.TP_SUCCESS;
        }

        /// <summary>
        /// Reads the master servers: the unit columns, then the columns GetMasterServerSPParamters
        /// writes, in its order. The NIC columns fill one NicInfo.
        /// </summary>
        public override RET_TYPE SelectMasterServerList(ref List<BaseObj> aMaster, BaseObj qryObj, QUERY_MODE mode)
        {
            // This value is kept only when ConnectDB fails. In that case no query runs and aMaster
            // is left unchanged.
            RET_TYPE ret = RET_TYPE.RET_SP_FALSE;

            if (this.ConnectDB(m_OleDbConnection) == RET_TYPE.RET_SUCCESS)
            {
                NIWOLEDBCommand MyCmd = new NIWOLEDBCommand(m_OleDbConnection, CommandType.StoredProcedure);
                try
                {
                    MyCmd.CommandText = "spSelectMasterServerList";

                    OleDbDataReader reader = MyCmd.ExecuteReader();

                    while (reader.Read())
                    {
                        // Columns are read strictly by position and i restarts at 0 for each row.
                        // Moving or removing one read shifts every later column onto the wrong
                        // field.
                        int i = 0;

                        MasterServer ms = new MasterServer();

                        // Integer columns are read as Int32 and cast to uint without overflow
                        // checking, so a stored -1 becomes 4294967295. A NULL in any column makes
                        // the Get call throw, which ends the whole read with RET_SP_EXCEPTION.
                        ms.m_nUID = (uint)reader.GetInt32(i++);
                        ms.m_nType = (UNIT_TYPE)reader.GetInt32(i++);
                        ms.m_nDepthP = reader.GetInt32(i++);
                        ms.m_nDepthL = reader.GetInt32(i++);
                        ms.m_nParentPID = (uint)reader.GetInt32(i++);
                        ms.m_nParentLID = (uint)reader.GetInt32(i++);
                        ms.m_strName = reader.GetString(i++);
                        ms.m_nStatus = reader.GetInt32(i++);
                        ms.m_strDescription = reader.GetString(i++);

                        // The OID is stored as text and converted into the fixed byte array of the
                        // object through the ref argument.
                        string aOID = reader.GetString(i++);
                        NVRUtil.ConvertstrOIDTbyteOID(ref ms.m_byteOID, aOID);

                        // A master server has one NIC. Its MAC, name and IP come from non-adjacent
                        // columns, interleaved with ports and a peer address, so the NicInfo is
                        // filled across several reads before it is added.
                        NicInfo nic = new NicInfo();
                        nic.m_strMACAddress = reader.GetString(i++);
                        nic.m_strNIC = reader.GetString(i++);
                        ms.m_NetworkInfo.m_nReservedPort = reader.GetInt32(i++);
                        // The single peer-address column is added even when it is empty, unlike
                        // the fixed slots in the storage list.
                        ms.m_lstPeerAddress.Add(reader.GetString(i++));
                        ms.m_NetworkInfo.m_nMasterControlPort = reader.GetInt32(i++);
                        nic.m_strIPAddress = reader.GetString(i++);
                        ms.m_NetworkInfo.m_lstNicInfo.Add(nic);

                        aMaster.Add(ms);
                    }

                    reader.Close();

                    // Success also covers zero rows, in which case aMaster gains nothing.
                    ret = RET_TYPE.RET_SUCCESS;
                }
                catch (Exception e)
                {
                    // Rows added before the failure are not removed from aMaster.
                    OutputDebugString(MSG_LEVEL.MSG_ERROR, "SelectMasterServerList", e.ToString());
                    ret = RET_TYPE.RET_SP_EXCEPTION;
                }
                finally
                {
                    // Runs after success and after an exception alike, so the shared connection is
                    // released after every attempt that connected.
                    MyCmd.Dispose();
                    this.DisconnectDB(m_OleDbConnection);
                }
            }

            return ret;
        }

        /// <summary>
        /// Reads the storage servers: the unit columns, then the columns GetStorageServerSPParamters
        /// writes, in its order. The two NICs fill two NicInfo; of the fixed peer-address and
        /// allowed-IP slots only the non-empty ones are taken back into the lists.
        /// </summary>
        public override RET_TYPE SelectStorageServerList(ref List<BaseObj> aStorage, BaseObj qryObj, QUERY_MODE mode)
        {
            // As in the master list, this value is returned only when ConnectDB fails.
            RET_TYPE ret = RET_TYPE.RET_SP_FALSE;

            if (this.ConnectDB(m_OleDbConnection) == RET_TYPE.RET_SUCCESS)
            {
                NIWOLEDBCommand MyCmd = new NIWOLEDBCommand(m_OleDbConnection, CommandType.StoredProcedure);
                try
                {
                    MyCmd.CommandText = "spSelectStorageServerList";

                    OleDbDataReader reader = MyCmd.ExecuteReader();

                    while (reader.Read())
                    {
                        // The same positional rule applies here, over a much longer column list.
                        // Every read has to stay in the procedure's column order.
                        int i = 0;

                        StorageServer server = new StorageServer();

                        server.m_nUID = (uint)reader.GetInt32(i++);
                        server.m_nType = (UNIT_TYPE)reader.GetInt32(i++);
                        server.m_nDepthP = reader.GetInt32(i++);
                        server.m_nDepthL = reader.GetInt32(i++);
                        server.m_nParentPID = (uint)reader.GetInt32(i++);
                        server.m_nParentLID = (uint)reader.GetInt32(i++);
                        server.m_strName = reader.GetString(i++);
                        server.m_nStatus = reader.GetInt32(i++);
                        server.m_strDescription = reader.GetString(i++);

                        string aOID = reader.GetString(i++);
                        NVRUtil.ConvertstrOIDTbyteOID(ref server.m_byteOID, aOID);

                        NicInfo nic1 = new NicInfo();
                        NicInfo nic2 = new NicInfo();
                        // Two NicInfo are always added, nic1 at index 0 and nic2 at index 1,
                        // whatever the m_nNicUseCount column read later says.
                        server.m_NetworkInfo.m_lstNicInfo.Add(nic1);
                        server.m_NetworkInfo.m_lstNicInfo.Add(nic2);
                        // The two NICs' columns come in pairs per attribute: MACs here and
                        // bandwidths next. Their names and IPs come much further down.
                        nic1.m_strMACAddress = reader.GetString(i++);
                        nic2.m_strMACAddress = reader.GetString(i++);
                        server.m_NetworkInfo.m_nStorageRemotePort = reader.GetInt32(i++);
                        nic1.m_nBandwidth = (BANDWIDTH_TYPE)reader.GetInt32(i++);
                        nic2.m_nBandwidth = (BANDWIDTH_TYPE)reader.GetInt32(i++);
                        server.m_NetworkInfo.m_nProtocolType = (CLIENT_PROTOCOL_TYPE)reader.GetInt32(i++);
                        // All PEER_ADDRESS_COUNT slot columns are always read, so i moves past
                        // every slot even when some are empty.
                        for (int nPeer = 0; nPeer < DEF_NETWORK.PEER_ADDRESS_COUNT; nPeer++)
                        {
                            string strPeerAddress = reader.GetString(i++);
                            // An empty string marks an unused slot and leaves no gap in the list.
                            // For example, with the second slot empty, the third slot's address
                            // lands at list index 1, so list positions need not match slot
                            // numbers.
                            if (strPeerAddress != "")
                            {
                                server.m_lstPeerAddress.Add(strPeerAddress);
                            }
                        }
                        server.m_NetworkInfo.m_nStorageControlPort = reader.GetInt32(i++);
                        server.m_NetworkInfo.m_nStorageMediaPort = reader.GetInt32(i++);
                        server.m_strUserID = reader.GetString(i++);
                        server.m_strPassword = reader.GetString(i++);
                        server.m_strMasterMAC = reader.GetString(i++);
                        server.m_nServerMode = (SERVER_MODE)reader.GetInt32(i++);
                        server.m_strVersion = reader.GetString(i++);
                        server.m_RecordInfo.m_nFileSize = reader.GetInt32(i++);
                        server.m_RecordInfo.m_nUseAutoRemoveFile = reader.GetInt32(i++);
                        server.m_RecordInfo.m_nAutoRemoveDay = reader.GetInt32(i++);
                        server.m_RecordInfo.m_nUseOverwrite = reader.GetInt32(i++);
                        server.m_RecordInfo.m_nMinFreeSpace = reader.GetInt32(i++);
                        // Only the count is stored. Both NicInfo objects stay in the list either
                        // way.
                        server.m_NetworkInfo.m_nNicUseCount = reader.GetInt32(i++);
                        nic1.m_strNIC = reader.GetString(i++);
                        nic1.m_strIPAddress = reader.GetString(i++);
                        nic2.m_strNIC = reader.GetString(i++);
                        nic2.m_strIPAddress = reader.GetString(i++);
                        server.m_NetworkInfo.m_nMaxUserCount = reader.GetInt32(i++);
                        server.m_NetworkInfo.m_strMulticastAddress = reader.GetString(i++);
                        server.m_NetworkInfo.m_nMulticastPort = reader.GetInt32(i++);
                        server.m_NetworkInfo.m_nMulticastTTL = reader.GetInt32(i++);
                        server.m_DDNSInfo.m_nUseDDNS = reader.GetInt32(i++);
                        server.m_DDNSInfo.m_nDDNSType = (DDNS_TYPE)reader.GetInt32(i++);
                        server.m_DDNSInfo.m_strHostName = reader.GetString(i++);
                        server.m_DDNSInfo.m_strID = reader.GetString(i++);
                        server.m_DDNSInfo.m_strPassword = reader.GetString(i++);
                        server.m_DDNSInfo.m_nUpdateDuration = reader.GetInt32(i++);
                        server.m_SystemCfg.m_nLanguage = (LANGUAGE_TYPE)reader.GetInt32(i++);
                        server.m_SystemCfg.m_nDateFormat = (DATE_FORMAT_TYPE)reader.GetInt32(i++);
                        server.m_SystemCfg.m_nDelimeter = (DATE_DELEMETER_TYPE)reader.GetInt32(i++);
                        server.m_SystemCfg.m_nOverwriteOption = (TIME_CHANGE_OVERWRITE_OPTION)reader.GetInt32(i++);
                        server.m_SystemCfg.m_nLogDuration = reader.GetInt32(i++);
                        server.m_SystemCfg.m_nSaveLogType = (LOG_FILTER_TYPE)reader.GetInt32(i++);
                        server.m_EventSound.m_strDeviceEventSound = reader.GetString(i++);
                        server.m_EventSound.m_strRecordEventSound = reader.GetString(i++);
                        server.m_EventSound.m_UseEventSoundType = (EVENT_SOUND_TYPE)reader.GetInt32(i++);
                        server.m_SystemCfg.m_nUseIPFilter = reader.GetInt32(i++);
                        // Like the peer slots, every ALLOWED_IP_COUNT column is read and only the
                        // non-empty values are kept. The cast is needed because the count is an
                        // enum member.
                        for (int nAllowed = 0; nAllowed < (int)UNIT_LEN.ALLOWED_IP_COUNT; nAllowed++)
                        {
                            string strAllowedIP = reader.GetString(i++);
                            if (strAllowedIP != "")
                            {
                                server.m_SystemCfg.m_lstAllowedIP.Add(strAllowedIP);
                            }
                        }
                        server.m_SystemCfg.m_strWindowsID = reader.GetString(i++);
                        server.m_SystemCfg.m_strWindowsPassword = reader.GetString(i++);
                        server.m_BackupInfo.m_nRetryCycle = reader.GetInt32(i++);
                        server.m_BackupInfo.m_nRetryCount = reader.GetInt32(i++);
                        server.m_BackupInfo.m_nUseAutoRemoveFile = reader.GetInt32(i++);
                        server.m_BackupInfo.m_nAutoRemoveDay = reader.GetInt32(i++);
                        server.m_SRBackupInfo.m_nFileSize = reader.GetInt32(i++);
                        server.m_SRBackupInfo.m_nMinFreeSpace = reader.GetInt32(i++);
                        server.m_SRBackupInfo.m_nUseAutoRemoveFile = reader.GetInt32(i++);
                        server.m_SRBackupInfo.m_nAutoRemoveDay = reader.GetInt32(i++);
                        server.m_SRBackupInfo.m_nUseOverwrite = reader.GetInt32(i++);
                        server.m_SRBackupInfo.m_nRetryCycle = reader.GetInt32(i++);
                        server.m_SystemCfg.m_bUseSysRestart = reader.GetInt32(i++);
                        server.m_SystemCfg.m_nSysRestartDuration = reader.GetInt32(i++);
                        // GetDateTime needs this column to hold a date/time value, or the read
                        // throws.
                        server.m_SystemCfg.m_tSysRestartTime = reader.GetDateTime(i++);
                        server.m_NTPInfo.m_nSetMode = (NTP_SET_MODE)reader.GetInt32(i++);
                        server.m_NTPInfo.m_strAddress = reader.GetString(i++);
                        server.m_NTPInfo.m_nUseSchedule = reader.GetInt32(i++);
                        server.m_NTPInfo.m_nCycle = reader.GetInt32(i++);
                        server.m_NetworkInfo.m_nHTTPPort = reader.GetInt32(i++);
                        server.m_NetworkInfo.m_nRTSPPort = reader.GetInt32(i++);
                        server.m_RemovedAllocateDisk = (DRIVE_INDEX)reader.GetInt32(i++);
                        server.m_RecordInfo.m_nUseRecoverRec = reader.GetInt32(i++);
                        server.m_RemovedArchiveDisk = (DRIVE_INDEX)reader.GetInt32(i++);
                        server.m_RemovedRestoreDisk = (DRIVE_INDEX)reader.GetInt32(i++);
                        server.m_SystemCfg.m_nEventDiscardDuration = reader.GetInt32(i++);
                        server.m_RecordInfo.m_strRecEncryptKey = reader.GetString(i++);
                        server.m_RecordInfo.m_nRecEncryptType = (RECORD_ENCRYPT_TYPE)reader.GetInt32(i++);
                        server.m_RecordInfo.m_nRecEncryptAlgorithm = (RECORD_ENCRYPT_ALGORITHM)reader.GetInt32(i++);

                        // The server is added only after all of its columns have been read, so a
                        // row that throws partway through is not added.
                        aStorage.Add(server);
                    }

                    reader.Close();

                    ret = RET_TYPE.RET_SUCCESS;
                }
                catch (Exception e)
                {
                    // Servers already added from earlier rows stay in aStorage.
                    OutputDebugString(MSG_LEVEL.MSG_ERROR, "SelectStorageServerList", e.ToString());
                    ret = RET_TYPE.RET_SP_EXCEPTION;
                }
                finally
                {
                    // The command and the connection are released on both the success path and the
                    // exception path.
                    MyCmd.Dispose();
                    this.DisconnectDB(m_OleDbConnection);
                }
            }

            return ret;
        }
    }
}
