/*
 * Collects log lines from this process and from TCP clients, writes them to rolling log4net files,
 * and prunes the log folder by age and size. The constructor starts two timers, a background
 * writer thread and an asynchronous listener. Socket callbacks split incoming UTF-16 text into
 * records ending in "-End.". Every producer, socket callbacks included, puts its strings on one
 * locked queue through EnqueueLog. The writer thread configures log4net and drains that queue one
 * line at a time, while the hourly timer deletes files by age and the one-minute timer deletes the
 * oldest files when the folder or the disk passes its limits.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using log4net;
using log4net.Appender;
using log4net.Config;
using log4net.Core;
using log4net.Layout;
using CommonLib;
using CommonLib.Control;
using MSLib.MSInfo;

namespace DllLogMan
{
    public partial class DllLogManager
    {
        /// <summary>
        /// Period of the size and free-space check that flushTimer runs: 60,000 ms, one minute.
        /// </summary>
        private const int FLUSH_PERIOD = 60000;
        /// <summary>
        /// Period of the age check that checkTimer runs: 3,600,000 ms, one hour.
        /// </summary>
        private const int CHECK_PERIOD = 3600000;

        /// <summary>
        /// Runs LogEnoughTimer, the pruning by total size and free disk space.
        /// </summary>
        private Timer flushTimer;
        /// <summary>
        /// Runs LogRollingTimer, the pruning by file age.
        /// </summary>
        private Timer checkTimer;
        /// <summary>
        /// Serves as both the logger name and the config-file prefix; the constructor replaces this
        /// default with NVRUtil.GetVersion() before either is used.
        /// </summary>
        private String strLogFileName = "RSLogManager";
        /// <summary>
        /// The repository folder that both pruning timers scan; both check Directory.Exists on the
        /// same path first, since GetFiles throws when the folder is missing.
        /// </summary>
        private DirectoryInfo dirInfo;
        public int PID { get; set; }
        /// <summary>
        /// Lines waiting for the writer thread, filled from socket callbacks, timer threads and
        /// outside callers; every access except the Count check in LoggerCreate_Start holds
        /// m_LogQueueLock.
        /// </summary>
        private Queue<string> m_strLogQueue;
        private object m_LogQueueLock;

        private Socket m_LogManagerSocket;
        private SocketAsyncEventArgs m_SocketAsyncEventArgs;
        /// <summary>
        /// Connected client sockets; accept and receive callbacks run on pool threads, so every
        /// change locks the list itself.
        /// </summary>
        private List<Socket> m_LogRecieveSocketList;
        /// <summary>
        /// Buffer of the most recently accepted connection; each later receive gets a fresh array
        /// instead.
        /// </summary>
        private byte[] m_byteRecieveData; 
        #region 로그매니저 초기 설정

        public DllLogManager()
        {
            PID = System.Diagnostics.Process.GetCurrentProcess().Id;
            strLogFileName = NVRUtil.GetVersion();
            // Created without a due time, so they do not fire until Change below, after the queue
            // and dirInfo their callbacks use exist.
            flushTimer = new Timer(LogEnoughTimer);
            checkTimer = new Timer(LogRollingTimer);

            dirInfo = new DirectoryInfo(MSInfoManager.Path + "Log/Repository");
            m_strLogQueue = new Queue<string>();
            m_LogQueueLock = new object();
            // A due time of 0 runs each check once at start-up on a pool thread, then every
            // period.
            flushTimer.Change(0, FLUSH_PERIOD);
            checkTimer.Change(0, CHECK_PERIOD);
            // The writer loop never ends; IsBackground lets the process exit without stopping it.
            Thread logWriterThread = new Thread(LogWriterProc);
            logWriterThread.Priority = System.Threading.ThreadPriority.BelowNormal;
            logWriterThread.IsBackground = true;
            logWriterThread.Start();
                    
            // Must exist before the first accept, because Accept_Completed reads it.
            m_LogRecieveSocketList = new List<Socket>();
            m_LogManagerSocket = new Socket(AddressFamily.InterNetwork /* IPv4 */, SocketType.Stream, ProtocolType.Tcp);
            // Listens on every IPv4 interface on the shared log port, with a backlog of 10 pending
            // connections.
            var localEp = new IPEndPoint(IPAddress.Any, CommonLib.DEF_NETWORK.DEFAULT_LOG_PORT);
            m_LogManagerSocket.Bind(localEp);
            m_LogManagerSocket.Listen(10);
            m_SocketAsyncEventArgs = new SocketAsyncEventArgs();
            m_SocketAsyncEventArgs.Completed += Accept_Completed;
            // accept             
            if (!this.m_LogManagerSocket.AcceptAsync(m_SocketAsyncEventArgs))
            {
                // Runs on the thread pool rather than inline, so the constructor returns without
                // doing the first connection's receive setup.
                ThreadPool.QueueUserWorkItem(o => Accept_Completed(m_LogManagerSocket, m_SocketAsyncEventArgs));
            }
        }

        /// <summary>
        /// Runs on the finalizer thread: disconnects and disposes each client socket, then the
        /// accept arguments and the listener.
        /// </summary>
        ~DllLogManager()
        {
            foreach (Socket s in m_LogRecieveSocketList)
            {
                if (s.Connected)
                {
                    s.Disconnect(false);
                }
                s.Dispose();
            }

            m_SocketAsyncEventArgs.Dispose();
            m_LogManagerSocket.Dispose();
            
        }
        
        /// <summary>
        /// Sets up receiving for one accepted connection, then re-arms the same
        /// SocketAsyncEventArgs, so one args object serves every accept for the listener's
        /// lifetime.
        /// </summary>
        private void Accept_Completed(object sender, SocketAsyncEventArgs e)
        {
            Socket communicationSocket = e.AcceptSocket;
            if (m_LogRecieveSocketList != null)
            {
                lock (m_LogRecieveSocketList)
                {
                    m_LogRecieveSocketList.Add(communicationSocket);
                }

                // Each connection gets its own receive args, reused for all of that connection's
                // receives.
                SocketAsyncEventArgs recieveEventArgs = new SocketAsyncEventArgs();
                m_byteRecieveData = new byte[10240]; // 10k
                recieveEventArgs.SetBuffer(m_byteRecieveData, 0, 10240);
                // UserToken starts as the list, but Receive_Completed reads it with "as string",
                // which yields null, so the first receive has no carried-over text; afterwards it
                // holds the unfinished tail.
                recieveEventArgs.UserToken = m_LogRecieveSocketList;
                recieveEventArgs.Completed += Receive_Completed;

                // A receive or accept finished at once raises no Completed event: hand it on here.
                if (!communicationSocket.ReceiveAsync(recieveEventArgs))
                {
                    ThreadPool.QueueUserWorkItem(o => Receive_Completed(communicationSocket, recieveEventArgs));
                }
            }

            // A reused args object must have AcceptSocket cleared, or AcceptAsync rejects the
            // connected socket still held there.
            e.AcceptSocket = null;
            if (!this.m_LogManagerSocket.AcceptAsync(e))
            {
                ThreadPool.QueueUserWorkItem(o => Accept_Completed(m_LogManagerSocket, e));
            }
        }


        /// <summary>
        /// Turns one chunk of received bytes into whole log records, keeps unfinished text in
        /// e.UserToken for the next chunk, and re-arms the receive; a zero-byte read or a dropped
        /// connection closes the socket and removes it instead.
        /// </summary>
        private void Receive_Completed(object sender, SocketAsyncEventArgs e)
        {

            try
            {
                Socket communicationSocket = (Socket)sender;
                if (communicationSocket.Connected && e.BytesTransferred > 0)
                {
                    
                    // The whole 10,240-byte buffer is decoded, not just BytesTransferred; the
                    // unused tail stays zero because each receive gets a new array, and Trim('\0')
                    // strips the resulting NUL characters.
                    string strData = Encoding.Unicode.GetString(e.Buffer);
                    string strLogQueue = (e.UserToken as string) + strData.Trim('\0');
                    // Splits at the first "-End." while more than one marker remains; with a
                    // single marker it splits only if today's local date (yyyy-MM-dd) appears
                    // after it. Example: "A-End.B-End.C" gives "A-End." and leaves "B-End.C"; if C
                    // holds today's date, "B-End." is split off and C is carried over, otherwise
                    // the loop stops.
                    while (true)
                    {
                        int nIdx = strLogQueue.IndexOf("-End.");
                        int nLastIdx = strLogQueue.LastIndexOf("-End.");
                        const string titleStr = "-End.";
                        if (nIdx == nLastIdx)
                        {
                            if (nIdx == -1)
                            {
                                //no titleStr
                                break;
                            }
                            else
                            {
                                if (strLogQueue.LastIndexOf(DateTime.Now.ToString("yyyy-MM-dd")) < nIdx)
                                {
                                    //the position between titleStr and date is -1 or titleStr has error content
                                    break;
                                }
                            }
                        }
                        // Keeps the marker in the record: with nIdx 1 and the five-character
                        // marker, the first 6 characters are taken.
                        string strLog = strLogQueue.Substring(0, nIdx + titleStr.Length);
                        EnqueueLog(strLog);
                        strLogQueue = strLogQueue.Substring(nIdx + titleStr.Length);
                    }
                    // A line whose end marker has not come yet waits for the next receive.
                    if (strLogQueue.Contains("-End."))
                    {
                        // Reached when the loop stopped at a lone marker with no date after it, so
                        // the whole remainder, including text after the marker, becomes one
                        // record; in the example, "B-End.C" is enqueued as it is.
                        EnqueueLog(strLogQueue);
                        strLogQueue = "";
                    }
                    // The same args object goes to the next ReceiveAsync, so this carried text
                    // reaches the next call.
                    e.UserToken = strLogQueue;
                    // A new array keeps the zero tail that the Trim above relies on.
                    byte[] byteExam = new byte[10240]; // 10k 
                    e.SetBuffer(byteExam, 0, 10240);
                    if (!communicationSocket.ReceiveAsync(e))
                    {
                        ThreadPool.QueueUserWorkItem(o => Receive_Completed(communicationSocket, e));
                    }
                }
                else
                {
                    //소켓이 끊어진 경우
                    if (communicationSocket.Connected)
                    {
                        communicationSocket.Disconnect(false);
                    }
                    communicationSocket.Dispose();
                    // Removed under the same lock that Accept_Completed adds under.
                    lock (m_LogRecieveSocketList)
                    {
                        m_LogRecieveSocketList.Remove(communicationSocket);
                    }
                    EnqueueLog("[" + DateTime.Now.ToString() + "]\t\t\t" + " LogManager::LogDataRecieve ERROR! :: Socket Disconnected");
                }
            }
            catch (Exception exe)
            {
                // Errors go into the log as ordinary lines through the same queue.
                EnqueueLog("[" + DateTime.Now.ToString() + "]\t\t\t" + " LogManager::LogDataRecieveException! ::" + exe.ToString());
            }

        }

        /// <summary>
        /// Entry point for every producer; the writer thread writes lines one at a time in the
        /// order they were enqueued.
        /// </summary>
        public void EnqueueLog(string msg)
        {
            lock (m_LogQueueLock)
            {
                m_strLogQueue.Enqueue(msg);
            }
        }

        /// <summary>
        /// Configures log4net for the given name each time the writer starts, from an XML file
        /// beside the service binaries when one exists; the start-up line is enqueued afterwards,
        /// so the logger it announces writes it.
        /// </summary>
        private void InitLogSystem(string strProcess)
        {
            FileInfo fiLogConfig = new FileInfo(MSInfoManager.Path + "Bin/Service/" + strProcess + "_config.xml");
            if (fiLogConfig.Exists)
            {
                XmlConfigurator.Configure(fiLogConfig);
                // Sets the MDC key "tab" to a tab character for layouts in the XML file that refer
                // to it.
                log4net.MDC.Set("tab", "\t");
            }
            else
            {
                // Without a config file, log4net's internal diagnostics are switched on before
                // DefaultConfigureLog runs.
                log4net.Util.LogLog.InternalDebugging = true;
                DefaultConfigureLog(strProcess);
            }
            EnqueueLog(string.Format("### {0} LogManager::InitLogSystem()", DateTime.Now));
        }

        /// <summary>
        /// Builds a rolling appender in the repository folder whose file name gains a _yyyy-MM-dd
        /// suffix and rolls both by date and at 10 MB.
        /// </summary>
        private FileAppender GetFileAppender(string strProcess)
        {
            RollingFileAppender fileAppender = new RollingFileAppender();
            fileAppender.Name = strProcess;
            // MinimalLock opens and closes the file for each write, so the file is not held open
            // between writes.
            fileAppender.LockingModel = new FileAppender.MinimalLock();
            fileAppender.File = MSInfoManager.Path + "Log/Repository/" + strProcess;
            fileAppender.DatePattern = "_yyyy-MM-dd";
            fileAppender.StaticLogFileName = false;
            fileAppender.AppendToFile = true;
            fileAppender.RollingStyle = RollingFileAppender.RollingMode.Composite;
            // -1 sets no limit on size backups; only the pruning timers remove old files.
            fileAppender.MaxSizeRollBackups = -1;
            // A positive count direction gives new backups higher numbers instead of renaming
            // older ones.
            fileAppender.CountDirection = 1;
            fileAppender.MaximumFileSize = "10MB";
            fileAppender.Layout = new PatternLayout(@"%message%n");
            fileAppender.Threshold = Level.Debug;
            fileAppender.ActivateOptions();

            return fileAppender;
        }

        /// <summary>
        /// Deletes repository files whose last write is more than LogSaveDays whole days old.
        /// </summary>
        private void LogRollingTimer(object sender)
        {
            int logHoldingDays = 0;
            string LogSessionStr = MSInfoManager.LogSession;
            string logHoldingDaysStr = MSInfoManager.IniReadValue(LogSessionStr, "LogSaveDays");

            // Missing or non-numeric values fall back to 30 days.
            if (int.TryParse(logHoldingDaysStr, out logHoldingDays) == false)
            {
                logHoldingDays = 30;
            }
            EnqueueLog(string.Format("### {0} LogManager::LogRollingTimer() LogSaveDays[{1}]", DateTime.Now, logHoldingDays));
            

            try
            {

                if (Directory.Exists(MSInfoManager.Path + "Log/Repository"))
                {
                    FileInfo[] fileList = dirInfo.GetFiles();
                    DateTime dateNow = DateTime.Now;
                    foreach (FileInfo fi in fileList)
                    {
                        // Days counts whole days only: with a limit of 30, a file last written 30
                        // days 23 hours ago stays, and one written 31 days ago is deleted.
                        if (dateNow.Subtract(fi.LastWriteTime).Days > logHoldingDays)
                        {
                            EnqueueLog(string.Format("delete file[{0}]", fi.Name));
                            fi.Delete();
                            // Resets log4net's repository configuration after each deleted file,
                            // so a pass that deletes three files resets it three times.
                            LogManager.ResetConfiguration();
                        }

                    }

                }
            }
            catch (Exception ex)
            {
                EnqueueLog(string.Format("### LogManager::LogRollingTimer() - " + ex.Message));
                // After a failure the age check waits an hour, then repeats every 12 hours
                // (60·1000·60·12 = 43,200,000 ms); nothing here restores the hourly period.
                checkTimer.Change(CHECK_PERIOD, 60 * 1000 * 60 * 12);
            }
        }

        /// <summary>
        /// Deletes the oldest files first to keep the repository within size and free-space limits,
        /// and never deletes a file last written today.
        /// </summary>
        private void LogEnoughTimer(object sender)
        {
            int logMaxSizeGB = 0;
            int logMinSizeGB = 0;
            int logDiskMinSizeGB = 0;

            string LogSessionStr = MSInfoManager.LogSession;
            string logMaxSizeGBStr = MSInfoManager.IniReadValue(LogSessionStr, "LogSaveMaxSize");
            string logMinSizeGBStr = MSInfoManager.IniReadValue(LogSessionStr, "LogSaveMinSize");
            string logDiskMinSizeGBStr = MSInfoManager.IniReadValue(LogSessionStr, "LogSaveDiskMinSize");

            // Defaults when the ini values are missing or not numbers: 10 GB maximum, 3 GB target,
            // 10 GB minimum free disk.
            if (int.TryParse(logMaxSizeGBStr, out logMaxSizeGB) == false) logMaxSizeGB = 10;
            if (int.TryParse(logMinSizeGBStr, out logMinSizeGB) == false) logMinSizeGB = 3;
            if (int.TryParse(logDiskMinSizeGBStr, out logDiskMinSizeGB) == false) logDiskMinSizeGB = 10;

            try
            {
                if (Directory.Exists(MSInfoManager.Path + "Log/Repository"))
                {
                    FileInfo[] fileList = dirInfo.GetFiles();

                    List<FileInfo> sortFileList = new List<FileInfo>();
                    double remainLogSizeGB = 0;

                    //Add all leftover log files
                    foreach (FileInfo fi in fileList)
                    {
                        sortFileList.Add(fi);
                        // Sizes are summed in GB as floating point, so a 512 MB file adds 0.5.
                        remainLogSizeGB += ((float)fi.Length / 1024.0f / 1024.0f / 1024.0f);
                    }
                    EnqueueLog(string.Format("### {0} LogManager::LogEnoughTimer() remainLogSizeGB[{1}]", DateTime.Now, remainLogSizeGB));
                    // Sorts ascending by last write time, so both loops below start with the
                    // oldest file.
                    sortFileList.Sort(CompareLogCreated);
                   
                    // Copy for the disk pass, from which files deleted in the size pass are
                    // removed.
                    List<FileInfo> tempFileList = new List<FileInfo>(sortFileList);
                    if (remainLogSizeGB > logMaxSizeGB)
                    {
                        EnqueueLog(string.Format("### {0} LogManager::LogEnoughTimer() ==================== Proceed log max size ====================", DateTime.Now));
                        // Once over the maximum, deletion continues until the total falls below
                        // the minimum. Example with limits 10 and 3: older files of 5, 5 and 1 GB
                        // plus 2 GB from today (13 GB) are deleted while the total is 13, 8 and 3,
                        // leaving today's 2 GB.
                        foreach (FileInfo fileInfo in sortFileList)
                        {
                            // Compares local short-date strings, which skips every file last
                            // written today, including the file log4net is writing.
                            if (fileInfo.LastWriteTime.ToShortDateString() == DateTime.Now.ToShortDateString())
                            {
                                continue;
                            }

                            if (remainLogSizeGB < logMinSizeGB)
                            {
                                EnqueueLog(string.Format("### {0} LogManager::LogEnoughTimer() break exceeded logMaxSizeGB. remainLogSizeGB[{1}]", DateTime.Now, remainLogSizeGB));
                                break;
                            }

                            remainLogSizeGB -= ((float)fileInfo.Length / 1024.0f / 1024.0f / 1024.0f);
                            EnqueueLog(string.Format("### delete file[{0}] remainLogSizeGB[{1}]", fileInfo.Name, remainLogSizeGB));
                            tempFileList.Remove(fileInfo);
                            fileInfo.Delete();
                        }
                    }

                    DriveInfo driveInfo = getCurrentDriveInfo();
                    double remainDiskSizeGB = 0;
                    //Check whether the size of disk is enough
                    if (driveInfo == null)
                    {
                        EnqueueLog(string.Format("### LogManager::LogEnoughTimer() - [Exception] driveInfo is null"));
                    }
                    else if (IsEnoughSpace(logDiskMinSizeGB) == false)
                    {
                        remainDiskSizeGB = driveInfo.AvailableFreeSpace / 1024.0f / 1024.0f / 1024.0f;

                        tempFileList.Sort(CompareLogCreated);

                        EnqueueLog(string.Format("### {0} LogManager::LogEnoughTimer() ==================== Proceed disk size[{1}] log list[{2}]====================", DateTime.Now, remainDiskSizeGB, tempFileList.Count));
                        foreach (FileInfo fileInfo in tempFileList)
                        {
                            // Free space is read again before each file, so the stop test sees the
                            // effect of the previous deletion.
                            remainDiskSizeGB = driveInfo.AvailableFreeSpace / 1024.0f / 1024.0f / 1024.0f;
                            if (fileInfo.LastWriteTime.ToShortDateString() == DateTime.Now.ToShortDateString())
                            {
                                continue;
                            }
                            // Both conditions must hold to stop, so while the disk stays short of
                            // space the pass can delete every file not written today.
                            if (remainDiskSizeGB > logDiskMinSizeGB && remainLogSizeGB < logMinSizeGB)
                            {
                                EnqueueLog(string.Format("### {0} LogManager::LogEnoughTimer() break decliend logMinSizeGB. remainLogSizeGB[{1}]", DateTime.Now, remainLogSizeGB));
                                break;
                            }
                            remainLogSizeGB -= ((float)fileInfo.Length / 1024.0f / 1024.0f / 1024.0f);
                            EnqueueLog(string.Format("### delete tick[{2}] file[{0}] remainLogSizeGB[{1}]", fileInfo.Name, remainLogSizeGB, fileInfo.LastWriteTime.Ticks));
                            fileInfo.Delete();
                        }
                    }
                    // remainDiskSizeGB is still 0 here when the disk had enough space.
                    EnqueueLog(string.Format("### {0} LogManager::LogEnoughTimer() After deleting log file, remainDiskSizeGB[{2}] remainLogSizeGB[{1}]", DateTime.Now, remainLogSizeGB, remainDiskSizeGB));
                }
            }
            catch (Exception ex)
            {
                EnqueueLog(string.Format("### LogManager :: LogEnoughTimer() - " + ex.Message));
                // Same back-off as LogRollingTimer: the next check comes in one minute, then every
                // 12 hours.
                flushTimer.Change(FLUSH_PERIOD, 60 * 1000 * 60 * 12);
            }
        }

        /// <summary>
        /// Orders by last write time, oldest first.
        /// </summary>
        private static int CompareLogCreated(FileInfo fi1, FileInfo fi2)
        {
            if (fi1.LastWriteTime.Ticks >= fi2.LastWriteTime.Ticks) return 1;
            else return -1;
        }


        private bool IsEnoughSpace(int logDiskMinSizeGB)
        {
            DriveInfo driveInfo = getCurrentDriveInfo();
            // Integer division truncates to whole GB: 10.9 GB free becomes 10, which does not pass
            // a limit of 10.
            long logDiskCurrentFreeSpace = driveInfo.AvailableFreeSpace / 1024 / 1024 / 1024;
            EnqueueLog(string.Format("### {0} LogManager::IsEnoughSpace() logDiskMinSizeGB[{1}] diskFreeSpace[{2}]", DateTime.Now, logDiskMinSizeGB, logDiskCurrentFreeSpace));
            return (logDiskCurrentFreeSpace > logDiskMinSizeGB);
        }

        /// <summary>
        /// The drive that holds the install folder: on Windows the drive of its letter, elsewhere
        /// the file system the folder is on.
        /// </summary>
        private DriveInfo getCurrentDriveInfo()
        {
            return new DriveInfo(MSInfoManager.Path);
        }

        /// <summary>
        /// While LoggerCreate_Start runs, this loop is blocked inside it; once it returns, the loop
        /// starts it again about a second later.
        /// </summary>
        private void LogWriterProc()
        {
            while (true)
            {
                if (isLoggerAlive == false)
                {
                    LoggerCreate_Start();
                }
                Thread.Sleep(1000);
            }
        }

        /// <summary>
        /// Written only by the writer thread, so it takes no lock.
        /// </summary>
        private bool isLoggerAlive = false;
        private void LoggerCreate_Start()
        {
            String strData = "";
            ILog logger = LogManager.GetLogger(strLogFileName);
            InitLogSystem(strLogFileName);
            
            
            isLoggerAlive = true;
            while (true)
            {
                // Count is read without the lock; only this thread dequeues, so a nonzero count
                // stays nonzero until the Dequeue.
                if (m_strLogQueue.Count > 0)
                {
                    lock (m_LogQueueLock)
                    {
                        strData = m_strLogQueue.Dequeue();
                        // The write happens inside the lock, so producers wait while each line is
                        // written.
                        if (logger.IsDebugEnabled)
                        {
                            logger.Debug(strData);
                        }
                        else
                        {
                            // When debug output is disabled, the line just dequeued is not
                            // written; returning lets LogWriterProc configure log4net again and
                            // start over.
                            isLoggerAlive = false;
                            return;
                        }
                    }
                }
                else
                {
                    Thread.Sleep(200);
                }
            }
        }
    }
#endregion
}
