/*
 * Manages a Jet database file through one shared OLE DB connection. It builds connection strings
 * that carry the password and end in a data source path. It picks and creates database files from
 * ini version entries, makes dated daily backups in system/Backup, prunes old ones, restores the
 * newest backup that opens, and compacts files through an external tool or the JRO COM engine.
 * Each query method opens the shared connection, reads rows by column ordinal into objects
 * appended to the caller's list, and closes it in a finally block. A connection string must be set
 * by CreateDB, CreateDBWithFullPath, Connect(string) or RepairBackupFile before Connect() or any
 * query can open a file.
 */
using System;
using System.Collections.Generic;
using System.Text;

using System.Data.OleDb;
using System.Diagnostics;
using System.IO;
using System.Reflection;
using System.Linq;

using CommonLib.Units;

using CommonLib;
using CommonLib.Control;
using MSLib.Utility;
using MSLib.MSInfo;

namespace DllDBMan
{
    partial class OLEDBAdapter : ADOManager
    {
        /// <summary>
        /// The one connection every method uses. The reference is fixed, but its ConnectionString
        /// is reassigned whenever another file is targeted, including each backup tried during
        /// RepairBackupFile.
        /// </summary>
        private readonly NIWOLEDBConnection m_OleDbConnection = null;
        /// <summary>
        /// Set by Connect(string) and by every IsConnect call, whether or not the connection ends
        /// up open; GetConnectTime returns it. It keeps its default value until one of those runs.
        /// </summary>
        private DateTime m_dtConnection;
        /// <summary>
        /// Written only by GetDBFullPath, for MS_DB and MS_SS_DB. RepairBackupFile reads it to
        /// choose which database to restore.
        /// </summary>
        private DB_TYPE m_dbType;

        /// <summary>
        /// Decrypts the password on every read and returns a prefix ending in "data source=", so
        /// callers append the database file path directly, as in connectionString + strFullPathDB.
        /// </summary>
        private string connectionString
        {
            get
            {
                string Decrypted_Pass = Encrypt.DecryptString(DEF_NETWORK.DATABASE_ENCRYPTED_PASSWORD);

                string connectionString = string.Format("Provider=Microsoft.JET.OLEDB.4.0;Jet OLEDB:Database Password={0};data source=", Decrypted_Pass);

                return connectionString;
            }
        }

        /// <summary>
        /// Nothing is opened here. A file path is attached later by CreateDB, CreateDBWithFullPath,
        /// Connect(string) or RepairBackupFile.
        /// </summary>
        public OLEDBAdapter()
        {
            m_OleDbConnection = new NIWOLEDBConnection();
        }

        /// <summary>
        /// Both StartService and StopService report TP_SUCCESS without doing any work.
        /// </summary>
        public override RET_TYPE StartService()
        {
            return RET_TYPE.TP_SUCCESS;
        }

        public override RET_TYPE StopService()
        {
            return RET_TYPE.TP_SUCCESS;
        }

        /// <summary>
        /// Opens whatever file the shared connection currently names; ConnectDB decides how the
        /// outcome is reported.
        /// </summary>
        public override RET_TYPE Connect()
        {
            return ConnectDB(m_OleDbConnection);
        }

        /// <summary>
        /// Retargets the shared connection and opens it. RepairBackupFile probes each backup
        /// through this method.
        /// </summary>
        public override RET_TYPE Connect(string strFullPathDB)
        {
            // The time is stamped before the open attempt, so it also changes when opening fails.
            m_dtConnection = DateTime.Now;
            m_OleDbConnection.ConnectionString = connectionString + strFullPathDB;
            return ConnectDB(m_OleDbConnection);
        }

        /// <summary>
        /// Refreshes the connect time on every call, even when it returns false, so GetConnectTime
        /// reports the last check rather than the last successful open.
        /// </summary>
        public override bool IsConnect()
        {
            m_dtConnection = DateTime.Now;

            // Only the Open state counts; Closed, Connecting, Broken and any other state give
            // false.
            if (null != m_OleDbConnection && m_OleDbConnection.Connection.State == System.Data.ConnectionState.Open)
            {
                return true;
            }
            else
            {
                return false;
            }
        }

        public override DateTime GetConnectTime()
        {
            return m_dtConnection;
        }

        public override RET_TYPE Disconnect()
        {
            return DisconnectDB(m_OleDbConnection);
        }

        /// <summary>
        /// Drops the current connection and points the shared connection at the given file; nothing
        /// is opened here. A missing file is first created from the shipped schema.
        /// </summary>
        public override RET_TYPE CreateDBWithFullPath(string strDBFullPath)
        {
            // CreateDBFile receives "MS_DB" whatever the path is. On failure the current
            // connection string is left untouched.
            if (CreateDBFile(strDBFullPath, "MS_DB") != RET_TYPE.TP_SUCCESS)
            {
                return RET_TYPE.TP_ERROR;
            }
            // Dispose runs before the connection string is swapped. m_dbType is not set here, so
            // RepairBackupFile keeps whatever type an earlier GetDBFullPath call recorded.
            m_OleDbConnection.Dispose();
            m_OleDbConnection.ConnectionString = connectionString + strDBFullPath;
            return RET_TYPE.TP_SUCCESS;
        }

        /// <summary>
        /// Once a connection string is set, later calls keep it regardless of the name passed. A
        /// missing database file is created from the shipped schema.
        /// </summary>
        public override RET_TYPE CreateDB(string strDBName)
        {
            // An empty string means no file has been chosen yet. Any other value returns at once,
            // without resolving a path, checking the file or setting m_dbType.
            if (m_OleDbConnection.ConnectionString != "")
            {
                return RET_TYPE.TP_SUCCESS;
            }

            string strDBFullPath = "";
            // Resolves the file path from the ini version entries and, as a side effect, records
            // m_dbType for later restores.
            if (GetDBFullPath(out strDBFullPath, strDBName) != RET_TYPE.TP_SUCCESS)
            {
                return RET_TYPE.TP_ERROR;
            }

            // CreateDBFile gets the logical name, not the path, as its second argument. The
            // connection is pointed at the file only after it succeeds.
            if (CreateDBFile(strDBFullPath, strDBName) != RET_TYPE.TP_SUCCESS)
            {
                return RET_TYPE.TP_ERROR;
            }

            m_OleDbConnection.ConnectionString = connectionString + strDBFullPath;
            return RET_TYPE.TP_SUCCESS;
        }

        /// <summary>
        /// Builds "&lt;path&gt;system/&lt;version&gt;.mdb" from the ini entry matching the name.
        /// Any other name leaves the version empty, giving "system/.mdb". MS_REC_DB does not change
        /// m_dbType.
        /// </summary>
        private RET_TYPE GetDBFullPath(out string strDBFullPath, string strDBName)
        {
            strDBFullPath = "";
            string strVersion = "";

            // Path is joined with no separator added, so it must already end in one. Example: Path
            // "P/" with DBVersion "V" gives "P/system/V.mdb".
            strDBFullPath = MSInfoManager.Path;
            if (strDBName == "MS_DB")
            {
                strVersion = MSInfoManager.IniReadValue(MSInfoManager.CommonSession, "DBVersion");
                m_dbType = DB_TYPE.DB_TYPE_MASTER;
            }
            else if (strDBName == "MS_SS_DB")
            {
                strVersion = MSInfoManager.IniReadValue(MSInfoManager.CommonSession, "SSDBVersion");
                m_dbType = DB_TYPE.DB_TYPE_STORAGE;
            }
            else if (strDBName == "MS_REC_DB")
            {
                strVersion = MSInfoManager.IniReadValue(MSInfoManager.CommonSession, "RECDBVersion");
            }

            strDBFullPath = strDBFullPath + "system/" + strVersion + ".mdb";
            return RET_TYPE.TP_SUCCESS;
        }

        /// <summary>
        /// Restores the master or storage database from the newest backup in system/Backup that can
        /// still be opened. Relies on m_dbType having been set by GetDBFullPath; any type other
        /// than master is treated as storage.
        /// </summary>
        public override RET_TYPE RepairBackupFile()
        {
            // Both file names are fixed here and do not depend on the ini version entries that
            // GetDBFullPath and IsDBFiles use.
            string backupPath = MSInfoManager.Path + "system/Backup/";
            string strOriPath = "";
            string MSMasterDBName = "MS_MASTER";
            string MSStorageDBName = "MS_STORAGE";
            if(m_dbType == DB_TYPE.DB_TYPE_MASTER)
            {
                strOriPath = MSInfoManager.Path + "system/"+ MSMasterDBName+".mdb";
            }
            else
            {                
                strOriPath = MSInfoManager.Path + "system/"+ MSStorageDBName+".mdb";
            }

            string strBackupPath = "";
            string strRepairedDate = "";
            // GetFiles throws DirectoryNotFoundException when system/Backup is missing. IsDBFiles
            // is what creates that folder.
            DirectoryInfo info = new DirectoryInfo(backupPath);
            // Holds the newest yyMMdd value tried so far as an int. Starting at zero lets the
            // first file with a nonzero date qualify.
            int currentRepaired = 0;
            // Visited by name, as NTFS lists them, so dates come in ascending order.
            foreach (FileInfo fInfo in info.GetFiles().OrderBy(f => f.Name, StringComparer.Ordinal))
            {
                string strTemp = fInfo.Name.Substring(0, 9);
                if(m_dbType == DB_TYPE.DB_TYPE_MASTER)
                {
                    // This branch reads every file in the folder as MS_MASTER_yyyyMMdd.mdb.
                    // "MS_MASTER_" is ten characters, so Substring(12, 6) skips the century digits
                    // and yields yyMMdd. Every file must follow this pattern; otherwise Substring
                    // or int.Parse throws out of the method.
                    string tempDate = fInfo.Name.Substring(12, 6);
                    int backupDate = int.Parse(tempDate);

                    // Keeps the newest date seen so far. Files are visited in name order, so
                    // an older backup met after a newer one is skipped.
                    if (currentRepaired < backupDate)
                    {
                        currentRepaired = backupDate;
                        // Substring(10, 8) takes the full yyyyMMdd, and the path is rebuilt from
                        // it rather than taken from fInfo.
                        tempDate = fInfo.Name.Substring(10, 8);
                        strBackupPath = backupPath + "MS_MASTER_" + tempDate + ".mdb";
                        // Any result other than TP_SUCCESS deletes that backup file. This includes
                        // TP_ERROR_DB_ALREADY_CONNECTED and TP_ERROR_DB_ADO_EXCEPTION from an
                        // exception during open.
                        RET_TYPE ret = Connect(strBackupPath);
                        if (ret != RET_TYPE.TP_SUCCESS)
                        {
                            System.IO.File.Delete(strBackupPath);
                            continue;
                        }

                        // Holds the last date that opened. If the newest file fails, the restore
                        // falls back to the previous good one, since currentRepaired was raised
                        // before the open test.
                        strRepairedDate = tempDate;
                        // Closed again, so the next backup can be tried on the shared connection.
                        Disconnect();
                    }
                }
                else if (m_dbType == DB_TYPE.DB_TYPE_STORAGE && fInfo.Name.StartsWith(MSStorageDBName + "_"))
                {
                    // Same selection as for the master database, with the MS_STORAGE_ prefix,
                    // one character longer: the date starts at 11, yyMMdd at 13. The master
                    // database's backups in the same folder are passed over.
                    string tempDate = fInfo.Name.Substring(13, 6);
                    int backupDate = int.Parse(tempDate);

                    if (currentRepaired < backupDate)
                    {
                        currentRepaired = backupDate;
                        tempDate = fInfo.Name.Substring(11, 8);
                        strBackupPath = backupPath + "MS_STORAGE_" + tempDate + ".mdb";
                        // Handled the same way as the master branch: a backup that fails to open
                        // is deleted and the loop moves on.
                        RET_TYPE ret = Connect(strBackupPath);
                        if (ret != RET_TYPE.TP_SUCCESS)
                        {
                            System.IO.File.Delete(strBackupPath);
                            continue;
                        }

                        strRepairedDate = tempDate;
                        // Closed again, so the next backup can be tried on the shared connection.
                        Disconnect();
                    }           
                }
               
            }

            // strRepairedDate names the last backup that opened. If none opened, it was never
            // assigned and the rebuilt name has no date part.
            if(m_dbType == DB_TYPE.DB_TYPE_MASTER)
            {
                strBackupPath = backupPath + "MS_MASTER_" + strRepairedDate + ".mdb";
            }
            else
            {
                strBackupPath = backupPath + "MS_STORAGE_" + strRepairedDate + ".mdb";
            }

            FileInfo resTargetFile = new FileInfo(strBackupPath);
            // The backups were tried on the shared connection: point it at the live file again.
            m_OleDbConnection.ConnectionString = connectionString + strOriPath;
            // Restores only when that backup file exists. The live file is deleted first because
            // File.Copy without overwrite throws when the target exists. The backup itself stays
            // in place.
            if (resTargetFile.Exists)
            {
                if(System.IO.File.Exists(strOriPath))
                    System.IO.File.Delete(strOriPath);

                System.IO.File.Copy(strBackupPath, strOriPath);
                return RET_TYPE.TP_SUCCESS;
            }

            // Reached when no restorable backup exists. The connection string has already been
            // reset to the live file either way.
            return RET_TYPE.TP_ERROR ;
        }

        /// <summary>
        /// Makes at most one backup per day of the selected database and prunes old backups after a
        /// new copy. selectDB equal to (int)DB_TYPE_MASTER picks DBVersion; any other value picks
        /// SSDBVersion.
        /// </summary>
        public override RET_TYPE IsDBFiles(int selectDB)
        {
            string path = MSInfoManager.Path;
            string strVersion = "";
            string strPath = "";
            string strBackupPath = "";

            // 1DB  2SS
            if (selectDB == (int)DB_TYPE.DB_TYPE_MASTER)
            {
                strVersion = MSInfoManager.IniReadValue(MSInfoManager.CommonSession, "DBVersion");
            }
            else
            {
                strVersion = MSInfoManager.IniReadValue(MSInfoManager.CommonSession, "SSDBVersion");
            }

            strPath = path + "system/" + strVersion + ".mdb";
            // Example: version V gives system/Backup/V_yyyyMMdd.mdb, using today's local date.
            // RemoveDBFile later reads those eight digits back from just before ".mdb".
            strBackupPath = path + "system/Backup/" + strVersion + "_" + DateTime.Now.ToString("yyyyMMdd") + ".mdb";
            FileInfo targetFile = new FileInfo(strBackupPath);

            if (!System.IO.Directory.Exists(path + "system/Backup"))
            {
                System.IO.Directory.CreateDirectory(path + "system/Backup");
            }

            // A backup already made today ends the call as success, so pruning runs only after the
            // first backup of a day.
            if (targetFile.Exists)
            {
                return RET_TYPE.TP_SUCCESS;
            }

            try
            {
                // A missing source raises FileNotFoundException, which is an IOException and
                // returns TP_ERROR. Exceptions of other types leave the method. The result of
                // RemoveDBFile is not checked.
                System.IO.File.Copy(strPath, strBackupPath);
                RemoveDBFile(DateTime.Now);

            }
            catch (System.IO.IOException e)
            {
                System.Console.WriteLine(e.Message);
                return RET_TYPE.TP_ERROR ;
            }

            return RET_TYPE.TP_SUCCESS;
        }

        /// <summary>
        /// Every file in system/Backup must have a yyyyMMdd date just before ".mdb". Otherwise
        /// Substring or ParseExact throws, and neither exception is an IOException, so it escapes
        /// this method.
        /// </summary>
        private RET_TYPE RemoveDBFile(DateTime date)
        {
            string backupPath = MSInfoManager.Path + "system/Backup/";
            string[] dbPaths = System.IO.Directory.GetFiles(backupPath);

            foreach (var dbPath in dbPaths)
            {
                int idx = dbPath.LastIndexOf(".mdb");
                string strFileDate = dbPath.Substring(idx - 8, 8);
                DateTime fileDate = DateTime.ParseExact(strFileDate, "yyyyMMdd", null);

                // The cutoff is midnight of the given day minus seven days, and only strictly
                // earlier files are deleted. With the given day D, a file dated D-7 is kept and
                // one dated D-8 is removed.
                DateTime weekBeforeDate = date.Date.AddDays(-7);
                if (DateTime.Compare(fileDate, weekBeforeDate) < 0)
                {
                    try
                    {
                        // The first delete that fails with IOException stops the loop and returns
                        // TP_ERROR, so later old files wait for the next run.
                        System.IO.File.Delete(dbPath);
                    }
                    catch (System.IO.IOException e)
                    {
                        System.Console.WriteLine(e.Message);
                        return RET_TYPE.TP_ERROR;
                    }
                }
            }

            return RET_TYPE.TP_SUCCESS;
        }

        /// <summary>
        /// Runs CompactMDB.exe from this assembly's folder with the decrypted password as its only
        /// argument. Its window is hidden and the call blocks until it exits. The exit code is not
        /// read, so the result is TP_SUCCESS whenever the process starts. Start throws if the
        /// executable cannot be found.
        /// </summary>
        public override RET_TYPE CompactDB()
        {
            DateTime dtStart = System.DateTime.Now;
            
            var process = new Process();
            var processInfo = new ProcessStartInfo();
            processInfo.FileName = "CompactMDB.exe";
            processInfo.Arguments = Encrypt.DecryptString(DEF_NETWORK.DATABASE_ENCRYPTED_PASSWORD);
            // The working directory is the assembly path with the DLL name (matched in any case)
            // removed, leaving the folder path with its trailing separator.
            string proc = Assembly.GetExecutingAssembly().Location.Replace("dlldbman.dll", "", StringComparison.OrdinalIgnoreCase);
            processInfo.WorkingDirectory = proc;
            processInfo.WindowStyle = ProcessWindowStyle.Hidden;

            process.StartInfo = processInfo;
            process.Start();
            process.WaitForExit();
            process.Dispose();

            DateTime dtFinish = System.DateTime.Now;
            // One tick is 100 ns, so dividing the tick difference by 10000 gives milliseconds; a
            // 2.5 second run logs 2500.
            NVRUtil.OutputDebugString(4, this, string.Format("CompactAccessDB OK time[{0}]", ((dtFinish.Ticks - dtStart.Ticks) / 10000)));

            return RET_TYPE.TP_SUCCESS;
            
        }

        /// <summary>
        /// Compacts one database file through the JRO COM engine (its stand-in where the COM class
        /// is absent) into "&lt;path&gt;Temp", then swaps it in place of the original.
        /// </summary>
        public override RET_TYPE CompactDB(string strDBFullPath)
        {
            // The temporary file sits next to the original with "Temp" appended, so "x.mdb"
            // becomes "x.mdbTemp".
            String TempPath = strDBFullPath + "Temp";
            object jro = null;
            RET_TYPE ret = RET_TYPE.TP_SUCCESS;
            DateTime dtStart = System.DateTime.Now;

            try
            {
                // Late binding through InvokeMember. Type.GetTypeFromProgID returns null when the
                // ProgID is not registered, and that null selects the fallback type.
                jro = Activator.CreateInstance(Type.GetTypeFromProgID("JRO.JetEngine") ?? typeof(JRO.JetEngine));

                // Both arguments are full connection strings with the same password: source first,
                // destination second.
                Object[] oParams = { connectionString + strDBFullPath, connectionString + TempPath };
                jro.GetType().InvokeMember("CompactDatabase",
                BindingFlags.InvokeMethod, null, jro, oParams);

                // Delete and Move run only after compaction returns, so a failed compaction leaves
                // the original untouched. A failure between the two calls leaves only the Temp
                // file.
                System.IO.File.Delete(strDBFullPath);
                System.IO.File.Move(TempPath, strDBFullPath);

            }
            catch (System.Exception e)
            {                
                NVRUtil.OutputDebugString(DEFDebug.DEBUG_LEVEL_ERR, "[EXCEPTION] CompactAccessDB Msg[{0}]", e.Message);
                NVRUtil.OutputDebugString(DEFDebug.DEBUG_LEVEL_ERR, "[EXCEPTION] CompactAccessDB ToString[{0}]", e.ToString());
                NVRUtil.OutputDebugString(DEFDebug.DEBUG_LEVEL_ERR, "[EXCEPTION] CompactAccessDB StackTrace[{0}]", e.StackTrace);
                ret = RET_TYPE.TP_ERROR ;
            }
            finally
            {        
                // The elapsed time is logged after both success and failure, with the same "OK"
                // text.
                DateTime dtFinish = System.DateTime.Now;
                NVRUtil.OutputDebugString(4, this, string.Format("CompactAccessDB OK time[{0}]", ((dtFinish.Ticks - dtStart.Ticks) / 10000)));
                // Marshal.ReleaseComObject accepts only COM objects, hence the IsComObject test
                // for the managed fallback instance.
                if (jro != null && System.Runtime.InteropServices.Marshal.IsComObject(jro))
                    System.Runtime.InteropServices.Marshal.ReleaseComObject(jro);
                jro = null;
            }
            return ret;
        }

        /// <summary>
        /// Maps the result of Open. Only TP_ERROR_DB_ALREADY_CONNECTED is passed through; any other
        /// returned value counts as success. An exception is logged and becomes
        /// TP_ERROR_DB_ADO_EXCEPTION. The query methods go on only on TP_SUCCESS, so an
        /// already-open connection makes them return TP_ERROR without running the query.
        /// </summary>
        private RET_TYPE ConnectDB(NIWOLEDBConnection oleDbConnection)
        {
            try
            {

                if (oleDbConnection.Open() == RET_TYPE.TP_ERROR_DB_ALREADY_CONNECTED)
                {
                    return RET_TYPE.TP_ERROR_DB_ALREADY_CONNECTED;
                }
            }
            catch (Exception e)
            {
                OutputDebugString(DEFDebug.DEBUG_LEVEL_ERR, "ConnectDB", e.ToString());
                return RET_TYPE.TP_ERROR_DB_ADO_EXCEPTION;
            }

            return RET_TYPE.TP_SUCCESS;
        }

        /// <summary>
        /// Same mapping as ConnectDB, applied to Close with TP_ERROR_DB_ALREADY_CLOSED. The query
        /// methods call it from finally and ignore its result.
        /// </summary>
        private RET_TYPE DisconnectDB(NIWOLEDBConnection oleDbConnection)
        {
            try
            {
                if (oleDbConnection.Close() == RET_TYPE.TP_ERROR_DB_ALREADY_CLOSED)
                {
                    return RET_TYPE.TP_ERROR_DB_ALREADY_CLOSED;
                }
            }
            catch (Exception e)
            {
                OutputDebugString(DEFDebug.DEBUG_LEVEL_ERR, "DisconnectDB", e.ToString());
                return RET_TYPE.TP_ERROR_DB_ADO_EXCEPTION;
            }

            return RET_TYPE.TP_SUCCESS;
        }
        
        /// <summary>
        /// Runs the text command that GetSelectRootSP places in cmd for qryObj and mode. It appends
        /// one Unit per row to aUnit without clearing the list first.
        /// </summary>
        public override RET_TYPE SelectSystemRoot(ref List<BaseObj> aUnit, BaseObj qryObj, QUERY_MODE mode)
        {
            RET_TYPE ret = RET_TYPE.TP_ERROR ;
            if (ConnectDB(m_OleDbConnection) == RET_TYPE.TP_SUCCESS)
            {
                NIWOLEDBCommand cmd = new NIWOLEDBCommand(m_OleDbConnection, System.Data.CommandType.Text);
                try
                {
                    GetSelectRootSP(ref cmd, qryObj, mode);
                    OleDbDataReader reader = cmd.ExecuteReader();
                    while (reader.Read())
                    {
                        int i = 0;
                        Unit unit = new Unit();
                        // Columns are read by ordinal in this fixed order, UID through Description
                        // at 0 to 8, so the query's column order must match. GetInt32 and
                        // GetString throw on a type mismatch or DBNull, which fails the whole
                        // call.
                        unit.m_nUID = (uint)reader.GetInt32(i++);
                        unit.m_nType = (UNIT_TYPE)reader.GetInt32(i++);
                        unit.m_nDepthP = reader.GetInt32(i++);
                        unit.m_nDepthL = reader.GetInt32(i++);
                        unit.m_nParentPID = (uint)reader.GetInt32(i++);
                        unit.m_nParentLID = (uint)reader.GetInt32(i++);
                        unit.m_strName = reader.GetString(i++);
                        unit.m_nStatus = reader.GetInt32(i++);
                        unit.m_strDescription = reader.GetString(i++);
                        aUnit.Add(unit as BaseObj);
                    }
                    reader.Close();
                    ret = RET_TYPE.TP_SUCCESS;
                }
                catch (Exception e)
                {
                    // Rows read before the exception stay in aUnit, so a caller can get a partial
                    // list together with TP_ERROR_DB_ADO_EXCEPTION. The same holds for every
                    // Select method here.
                    OutputDebugString(DEFDebug.DEBUG_LEVEL_ERR, "SelectSystemRoot", e.ToString());
                    ret = RET_TYPE.TP_ERROR_DB_ADO_EXCEPTION;
                }
                finally
                {
                    cmd.Dispose();
                    // The connection is closed after every query, so each Select call opens and
                    // closes it by itself.
                    DisconnectDB(m_OleDbConnection);
                }
            }
            return ret;
        }

        public override RET_TYPE SelectDeviceList(ref List<BaseObj> aDevice, BaseObj qryObj, QUERY_MODE mode)
        {
            RET_TYPE ret = RET_TYPE.TP_ERROR ;
            if (ConnectDB(m_OleDbConnection) == RET_TYPE.TP_SUCCESS)
            {
                // Calls stored procedure spSelectDeviceList and maps each row to a Device appended
                // to aDevice.
                NIWOLEDBCommand cmd = new NIWOLEDBCommand(m_OleDbConnection, System.Data.CommandType.StoredProcedure);
                try
                {
                    cmd.CommandText = "spSelectDeviceList";
                    OleDbDataReader reader = cmd.ExecuteReader();
                    while (reader.Read())
                    {
                        int i = 0;
                        Device device = new Device();
                        device.m_nUID = (uint)reader.GetInt32(i++);
                        device.m_nType = (UNIT_TYPE)reader.GetInt32(i++);
                        device.m_nDepthP = reader.GetInt32(i++);
                        device.m_nDepthL = reader.GetInt32(i++);
                        device.m_nParentPID = (uint)reader.GetInt32(i++);
                        device.m_nParentLID = (uint)reader.GetInt32(i++);
                        device.m_strName = reader.GetString(i++);
                        device.m_nStatus = reader.GetInt32(i++);
                        device.m_strDescription = reader.GetString(i++);
                        // Ordinals 0 to 8 match SelectSystemRoot. The device columns start at 9
                        // with the OID as text, which is converted into m_byteOID, and end with
                        // the IP address at 27.
                        string strOID = reader.GetString(i++);
                        NVRUtil.ConvertstrOIDTbyteOID(ref device.m_byteOID, strOID);
                        // Capability flags are stored as text: Convert.ToInt64 parses the string,
                        // which is then cast to UNIT_CAP. Non-numeric text throws FormatException
                        // and ends the call as TP_ERROR_DB_ADO_EXCEPTION.
                        device.m_nUnitCap = (UNIT_CAP)Convert.ToInt64(reader.GetString(i++));
                        device.m_strVendorName = reader.GetString(i++);
                        device.m_strModelName = reader.GetString(i++);
                        device.m_strVersion = reader.GetString(i++);
                        device.m_nAddressType = reader.GetInt32(i++);
                        device.m_strMACAddress = reader.GetString(i++);
                        device.m_strAddress = reader.GetString(i++);
                        device.m_nDevicePort = reader.GetInt32(i++);
                        device.m_nHttpPort = reader.GetInt32(i++);
                        device.m_strUserID = reader.GetString(i++);
                        device.m_strPassword = reader.GetString(i++);
                        device.m_nEnc = reader.GetInt32(i++);
                        device.m_strDDNSID = reader.GetString(i++);
                        device.m_strDisplayName = reader.GetString(i++);
                        device.m_nProtocolType = reader.GetInt32(i++);
                        device.m_strRemoteName = reader.GetString(i++);
                        device.m_nDeviceProtocolType = (uint)reader.GetInt32(i++);
                        // IP address 추가
                        device.m_strIPAddress = reader.GetString(i++);

                        aDevice.Add(device as BaseObj);
                    }
                    reader.Close();
                    ret = RET_TYPE.TP_SUCCESS;
                }
                catch (Exception e)
                {
                    OutputDebugString(DEFDebug.DEBUG_LEVEL_ERR, "SelectDeviceList", e.ToString());
                    ret = RET_TYPE.TP_ERROR_DB_ADO_EXCEPTION;
                }
                finally
                {
                    cmd.Dispose();
                    DisconnectDB(m_OleDbConnection);
                }
            }
            return ret;
        }

        /// <summary>
        /// Reads every camera from spSelectCameraList using a fixed layout of ordinals 0 to 69.
        /// Cameras whose activation state is unapproved are not returned. Instead, their rows and
        /// their parent device's rows are deleted on the same connection while the reader is still
        /// open.
        /// </summary>
        public override RET_TYPE SelectCameraList(ref List<BaseObj> aCamera, BaseObj qryObj, QUERY_MODE mode)
        {
            RET_TYPE ret = RET_TYPE.TP_ERROR ;

            if (ConnectDB(m_OleDbConnection) == RET_TYPE.TP_SUCCESS)
            {
                NIWOLEDBCommand cmd = new NIWOLEDBCommand(m_OleDbConnection, System.Data.CommandType.StoredProcedure);
                try
                {
                    cmd.CommandText = "spSelectCameraList";
                    OleDbDataReader reader = cmd.ExecuteReader();
                    while (reader.Read())
                    {
                        int i = 0;
                        Camera camera = new Camera();
                        camera.m_nUID = (uint)reader.GetInt32(i++);
                        camera.m_nType = (UNIT_TYPE)reader.GetInt32(i++);
                        camera.m_nDepthP = reader.GetInt32(i++);
                        camera.m_nDepthL = reader.GetInt32(i++);
                        camera.m_nParentPID = (uint)reader.GetInt32(i++);
                        camera.m_nParentLID = (uint)reader.GetInt32(i++);
                        camera.m_strName = reader.GetString(i++);
                        // Status goes through SetUnitStatus rather than a direct field write,
                        // unlike SelectSystemRoot and SelectDeviceList.
                        camera.SetUnitStatus(reader.GetInt32(i++));
                        camera.m_strDescription = reader.GetString(i++);
                        string strOID = reader.GetString(i++);
                        NVRUtil.ConvertstrOIDTbyteOID(ref camera.m_byteOID, strOID);
                        camera.m_nUnitCap = (UNIT_CAP)Convert.ToInt64(reader.GetString(i++));
                        camera.m_nPtzCap = (PTZ_CAP)reader.GetInt32(i++);
                        camera.m_nPlayCap = (PLAY_CAP)reader.GetInt32(i++);
                        camera.m_nSpeedCap = (PLAY_SPEED_CAP)reader.GetInt32(i++);
                        camera.m_nSpeedSlowCap = (PLAY_SPEED_CAP)reader.GetInt32(i++);

                        camera.m_bVideoOn = reader.GetInt32(i++);
                        camera.m_bAudioOn = reader.GetInt32(i++);
                        camera.m_bCovert = reader.GetInt32(i++);

                        // Record
                        camera.m_Record.m_nScheduleUID = (uint)reader.GetInt32(i++);
                        camera.m_Record.m_nRecType = (RECORD_TYPE)reader.GetInt32(i++);
                        camera.m_Record.m_nMotionPreRecTime = (uint)reader.GetInt32(i++);
                        camera.m_Record.m_nMotionPostRecTime = (uint)reader.GetInt32(i++);
                        camera.m_Record.m_nAlarmPreRecTime = (uint)reader.GetInt32(i++);
                        camera.m_Record.m_nAlarmPostRecTime = (uint)reader.GetInt32(i++);
                        camera.m_Record.m_nVlossPreRecTime = (uint)reader.GetInt32(i++);
                        camera.m_Record.m_nIVPreRecTime = (uint)reader.GetInt32(i++);
                        camera.m_Record.m_nIVPostRecTime = (uint)reader.GetInt32(i++);
                        camera.m_nEventDuration = reader.GetInt32(i++);

                        // Camera
                        camera.m_nVideoSourceCount = reader.GetInt32(i++);
                        camera.m_LiveVideoSource = (VIDEO_SOURCE)reader.GetInt32(i++);
                        camera.m_RecordVideoSource = (VIDEO_SOURCE)reader.GetInt32(i++);
                        camera.m_nLiveVideoSourceUID = (uint)reader.GetInt32(i++);
                        camera.m_nRecordVideoSourceUID = (uint)reader.GetInt32(i++);

                        // Normal Recording
                        camera.m_NormalCamResolution = (CAMERA_RESOLUTION)reader.GetInt32(i++);
                        camera.m_NormalCamQuality = (CAMERA_QUALITY)reader.GetInt32(i++);
                        camera.m_NormalCamFrameRate = reader.GetInt32(i++);
                        // These three capability masks come from text columns parsed with
                        // Convert.ToUInt32. A negative or non-numeric value throws and fails the
                        // whole call.
                        camera.m_nResolutionCap = Convert.ToUInt32(reader.GetString(i++));
                        camera.m_nFrameRateCap = Convert.ToUInt32(reader.GetString(i++));
                        camera.m_nQualityCap = Convert.ToUInt32(reader.GetString(i++));

                        // Recording FPS / FrameType - Camera Basic
                        camera.m_Record.m_NormalRecFPS = reader.GetInt32(i++);
                        camera.m_Record.m_NormalRecFrameType = (REC_FRAME_TYPE)reader.GetInt32(i++);
                        camera.m_Record.m_EventRecFPS = reader.GetInt32(i++);
                        camera.m_Record.m_EventRecFrameType = (REC_FRAME_TYPE)reader.GetInt32(i++);
                        camera.m_Record.m_NormalMaxRecFPS = reader.GetInt32(i++);
                        camera.m_Record.m_NormalMaxRecFrameType = (REC_FRAME_TYPE)reader.GetInt32(i++);
                        camera.m_Record.m_EventMaxRecFPS = reader.GetInt32(i++);
                        camera.m_Record.m_EventMaxRecFrameType = (REC_FRAME_TYPE)reader.GetInt32(i++);
                        camera.m_Record.m_RecDisk = (DRIVE_INDEX)reader.GetInt32(i++);
                        camera.m_bActivated = reader.GetInt32(i++);
                        camera.m_nActivationIndex = reader.GetInt32(i++);

                        // Backup Remote Device
                        camera.m_nScheduleRemoteBackupUID = (uint)reader.GetInt32(i++);
                        string strRemoteOID = reader.GetString(i++);
                        NVRUtil.ConvertstrOIDTbyteOID(ref camera.m_byteRemoteOID, strRemoteOID);
                        camera.m_strRemoteName = reader.GetString(i++);
                        camera.m_strRemoteModel = reader.GetString(i++);

                        camera.m_LiveVideoSource2 = (VIDEO_SOURCE)reader.GetInt32(i++);
                        camera.m_nLiveVideoSource2UID = (uint)reader.GetInt32(i++);
                        camera.m_Record.m_nAutoRemoveDay = reader.GetInt32(i++);    // Archive

                        // Audio Recording
                        camera.m_bAudioRecOn = reader.GetInt32(i++);
                        camera.m_Record.m_nAudioPreRecTime = (uint)reader.GetInt32(i++);
                        camera.m_Record.m_nAudioPostRecTime = (uint)reader.GetInt32(i++);

                        // Archive
                        camera.m_Record.m_nRemovedScheduleUID = (uint)reader.GetInt32(i++);
                        camera.m_Record.m_RemovedRecDisk = (DRIVE_INDEX)reader.GetInt32(i++);
                        camera.m_Archive.m_ArchiveDisk = (DRIVE_INDEX)reader.GetInt32(i++);

                        // Recovery Backup
                        camera.m_bAutoRecoveryBackupOn = reader.GetInt32(i++);

                        camera.m_MobileVideoSource = (VIDEO_SOURCE)reader.GetInt32(i++);
                        camera.m_nMobileVideoSourceUID = (uint)reader.GetInt32(i++);

                        camera.m_bRecEncryptOn = reader.GetInt32(i++);

                        camera.m_RecordVideoSource2 = (VIDEO_SOURCE)reader.GetInt32(i++);
                        camera.m_nRecordVideoSource2UID = (uint)reader.GetInt32(i++);

                        camera.m_nEventRecordingProfileOn = (uint)reader.GetInt32(i++);

                        // m_bActivated comes from ordinal 48. Only the unapproved state triggers
                        // deletion; cameras in any other activation state are added to aCamera.
                        if (camera.m_bActivated == (int)ACTIVATION_STATE.ACTIVATION_STATE_UNAPPROVED)
                        {
                            //delete unapproved camera
                            NIWOLEDBCommand cmd2 = new NIWOLEDBCommand(m_OleDbConnection, System.Data.CommandType.Text);
                            // The deletes run in this order. First, Unit rows whose ParentPID is
                            // the camera UID, then every Unit row whose ParentPID is the parent
                            // device UID. Next, the Camera row and its CameraAlarmIn,
                            // EmailCameraAlarm, EmailCamera and BackupScheduleCamera rows. Last,
                            // the Device row, its BackupRemoteDevice rows and its own Unit row.
                            // Each statement runs separately, so an exception partway leaves
                            // earlier deletions done and goes to the outer catch.
                            string strSQL = string.Format("DELETE FROM [Unit] WHERE [ParentPID] = {0};", camera.m_nUID);
                            cmd2.CommandTextExecuteNonQuery(strSQL);
                            strSQL = string.Format("DELETE FROM [Unit] WHERE [ParentPID] = {0};", camera.m_nParentPID);
                            cmd2.CommandTextExecuteNonQuery(strSQL);
                            strSQL = string.Format("DELETE FROM [Camera] WHERE [UID] = {0};", camera.m_nUID);
                            cmd2.CommandTextExecuteNonQuery(strSQL);
                            //delete CameraAlarmIn
                            strSQL = string.Format("DELETE FROM [CameraAlarmIn] WHERE [CameraUID] = {0};", camera.m_nUID);
                            cmd2.CommandTextExecuteNonQuery(strSQL);
                            //delete EmailCameraAlarm
                            strSQL = string.Format("DELETE FROM [EmailCameraAlarm] WHERE [CameraUID] = {0};", camera.m_nUID);
                            cmd2.CommandTextExecuteNonQuery(strSQL);
                            //delete EmailCamera
                            strSQL = string.Format("DELETE FROM [EmailCamera] WHERE [CameraUID] = {0};", camera.m_nUID);
                            cmd2.CommandTextExecuteNonQuery(strSQL);
                            //delete BackupScheduleCamera
                            strSQL = string.Format("DELETE FROM [BackupScheduleCamera] WHERE [CameraUID] = {0};", camera.m_nUID);
                            cmd2.CommandTextExecuteNonQuery(strSQL);

                            strSQL = string.Format("DELETE FROM [Device] WHERE [UID] = {0};", camera.m_nParentPID);
                            cmd2.CommandTextExecuteNonQuery(strSQL);
                            //delete BackupRemoteDevice
                            strSQL = string.Format("DELETE FROM [BackupRemoteDevice] WHERE [DeviceUID] = {0};", camera.m_nParentPID);
                            cmd2.CommandTextExecuteNonQuery(strSQL);
                            strSQL = string.Format("DELETE FROM [Unit] WHERE [UID] = {0};", camera.m_nParentPID);
                            cmd2.CommandTextExecuteNonQuery(strSQL);
                            cmd2.Dispose();

                            // Logged at level 1 with the device UID, camera name and camera UID;
                            // the camera itself is left out of aCamera.
                            OutputDebugString(1, "SelectCameraList", string.Format("Delete UnActivatedCamera from Database!!  deviceUID[{0}] Name[{1}] CameraUID[{2}]", camera.m_nParentPID, camera.m_strName, camera.m_nUID));
                        }
                        else
                        {
                            aCamera.Add(camera as BaseObj);
                        }
                    }
                    reader.Close();
                    ret = RET_TYPE.TP_SUCCESS;
                }
                catch (Exception e)
                {
                    OutputDebugString(DEFDebug.DEBUG_LEVEL_ERR, "SelectCameraList", e.ToString());
                    ret = RET_TYPE.TP_ERROR_DB_ADO_EXCEPTION;
                }
                finally
                {
                    cmd.Dispose();
                    DisconnectDB(m_OleDbConnection);
                }
            }
            return ret;
        }

        public override RET_TYPE SelectCameraAlarmInWithCUID(ref List<BaseObj> aAlarmIn, BaseObj qryObj, QUERY_MODE mode)
        {
            RET_TYPE ret = RET_TYPE.TP_ERROR ;
            if (ConnectDB(m_OleDbConnection) == RET_TYPE.TP_SUCCESS)
            {
                NIWOLEDBCommand cmd = new NIWOLEDBCommand(m_OleDbConnection, System.Data.CommandType.StoredProcedure);
                try
                {
                    // Runs the stored procedure that GetSelectCameraAlarmInWithCUIDSP sets up from
                    // qryObj and mode. Only ordinal 0 is read, so each AlarmIn carries just its
                    // UID.
                    GetSelectCameraAlarmInWithCUIDSP(ref cmd, qryObj, mode);
                    OleDbDataReader reader = cmd.ExecuteReader();
                    while (reader.Read())
                    {
                        int i = 0;
                        AlarmIn unit = new AlarmIn();
                        unit.m_nUID = (uint)reader.GetInt32(i++);
                        aAlarmIn.Add(unit as BaseObj);
                    }
                    reader.Close();
                    ret = RET_TYPE.TP_SUCCESS;
                }
                catch (Exception e)
                {
                    OutputDebugString(DEFDebug.DEBUG_LEVEL_ERR, "SelectCameraAlarmInWithCUID", e.ToString());
                    ret = RET_TYPE.TP_ERROR_DB_ADO_EXCEPTION;
                }
                finally
                {
                    cmd.Dispose();
                    DisconnectDB(m_OleDbConnection);
                }
            }

            return ret;
        }

        // User Group을 통해서 접근할 수 있는 Camera를 찾아줌
        public override RET_TYPE SelectUserGroupCameraWithUGUID(ref List<BaseObj> aAuthCam, BaseObj qryObj, QUERY_MODE mode)
        {
            RET_TYPE ret = RET_TYPE.TP_ERROR ;
            if (ConnectDB(m_OleDbConnection) == RET_TYPE.TP_SUCCESS)
            {
                NIWOLEDBCommand cmd = new NIWOLEDBCommand(m_OleDbConnection, System.Data.CommandType.StoredProcedure);
                try
                {
                    // Runs the stored procedure that GetSelectUserGroupCameraWithUGUIDSP sets up
                    // from qryObj and mode. Only ordinal 0 is read, so each Unit carries just the
                    // camera UID and its other fields stay as the Unit constructor leaves them.
                    GetSelectUserGroupCameraWithUGUIDSP(ref cmd, qryObj, mode);
                    OleDbDataReader reader = cmd.ExecuteReader();
                    while (reader.Read())
                    {
                        int i = 0;
                        Unit unit = new Unit();
                        unit.m_nUID = (uint)reader.GetInt32(i++);
                        aAuthCam.Add(unit as BaseObj);
                    }
                    reader.Close();
                    ret = RET_TYPE.TP_SUCCESS;
                }
                catch (Exception e)
                {
                    OutputDebugString(DEFDebug.DEBUG_LEVEL_ERR, "SelectUserGroupCameraWithUGUID", e.ToString());
                    ret = RET_TYPE.TP_ERROR_DB_ADO_EXCEPTION;
                }
                finally
                {
                    cmd.Dispose();
                    DisconnectDB(m_OleDbConnection);
                }
            }

            return ret;
        }

    }
}
