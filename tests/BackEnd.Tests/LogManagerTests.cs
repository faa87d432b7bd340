using System;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Reflection;
using System.Text;
using System.Threading;
using CommonLib;
using CommonLib.Control;
using DllLogMan;
using MSLib.MSInfo;
using Xunit;

namespace BackEnd.Tests
{
    /// <summary>
    /// The log manager binds DEFAULT_LOG_PORT for the life of the process, so it is
    /// started once, on a temp install folder: LogSaveDays 7, LogSaveMaxSize 4 GB, LogSaveMinSize
    /// 3 GB, LogSaveDiskMinSize 0; Log/Repository holds old.log (10 days old) and gb1..gb5 (1.25 GB
    /// sparse, 1..5 days old).
    /// </summary>
    [Collection("Settings")]
    public class LogManagerTests
    {
        private static readonly string s_strRoot = Path.Combine(Path.GetTempPath(), "logman_" + Guid.NewGuid().ToString("N")) + "/";
        private static readonly string s_strRepository = s_strRoot + "Log/Repository/";
        private static readonly Lazy<DllLogManager> s_LogManager = new Lazy<DllLogManager>(Start);

        private static DllLogManager Start()
        {
            Directory.CreateDirectory(s_strRepository);
            File.WriteAllText(s_strRoot + "MSInfo.ini", "[Log]\nLogSaveDays=7\nLogSaveMaxSize=4\nLogSaveMinSize=3\nLogSaveDiskMinSize=0\n");
            MakeFile("old.log", 10, 100);
            for (int i = 1; i <= 5; i++)
            {
                MakeFile("gb" + i, i, 5L << 28);
            }
            return new DllLogManager();
        }

        private static void MakeFile(string strName, int nDaysOld, long lSize)
        {
            using (FileStream fs = File.Create(s_strRepository + strName))
            {
                fs.SetLength(lSize);
            }
            File.SetLastWriteTime(s_strRepository + strName, DateTime.Now.AddDays(-nDaysOld));
        }

        private static string Line(string strMsg)
        {
            return MSLib.Diagnostics.SOLRALIXDebug.FormatLine(strMsg, "Test", "Test", 3);
        }

        private static void Send(string strText)
        {
            using (Socket s = new Socket(AddressFamily.InterNetwork, SocketType.Stream, ProtocolType.Tcp))
            {
                s.Connect(new IPEndPoint(IPAddress.Loopback, DEF_NETWORK.DEFAULT_LOG_PORT));
                s.Send(Encoding.Unicode.GetBytes(strText));
            }
        }

        /// <summary>The text of the files in Log/Repository whose name starts with strPrefix.</summary>
        private static string ReadLogs(string strPrefix)
        {
            StringBuilder sb = new StringBuilder();
            foreach (string strFile in Directory.GetFiles(s_strRepository, strPrefix + "*"))
            {
                using (FileStream fs = new FileStream(strFile, FileMode.Open, FileAccess.Read, FileShare.ReadWrite | FileShare.Delete))
                using (StreamReader sr = new StreamReader(fs))
                {
                    sb.Append(sr.ReadToEnd());
                }
            }
            return sb.ToString();
        }

        /// <summary>
        /// Sends attempt n (send returns the text it expects) until that text shows in the files
        /// strPrefix*, and returns it; null when it never does. The writer drops the line it meets
        /// right after a reset of the log configuration, then starts the log system again.
        /// </summary>
        private static string SendUntilLogged(Func<int, string> send, string strPrefix)
        {
            for (int n = 0; n < 20; n++)
            {
                string strWanted = send(n);
                for (int nWait = 0; nWait < 10; nWait++)
                {
                    Thread.Sleep(100);
                    if (ReadLogs(strPrefix).Contains(strWanted))
                    {
                        return strWanted;
                    }
                }
            }
            return null;
        }

        [Fact]
        public void TcpLinesLandInRollingFile_CutAtEnd_ConfigXmlWhenPresent()
        {
            MSInfoManager.Path = s_strRoot;
            DllLogManager logManager = s_LogManager.Value;
            string strName = NVRUtil.GetVersion();

            // Built-in configuration: Log/Repository/<name>_yyyy-MM-dd.0, one line per "-End.".
            Assert.NotNull(SendUntilLogged(n =>
            {
                string strFirst = Line("first " + n), strSecond = Line("second " + n);
                Send(strFirst + strSecond);
                return strFirst + Environment.NewLine + strSecond + Environment.NewLine;
            }, strName));
            Assert.True(File.Exists(s_strRepository + strName + "_" + DateTime.Now.ToString("yyyy-MM-dd") + ".0"));

            // The programs' own lines: NVRUtil.OutputDebugString, category from the object's type.
            Assert.NotNull(SendUntilLogged(n =>
            {
                NVRUtil.OutputDebugString(TRACE_LEVEL.SUCCESS, new NicInfo(), "debug " + n);
                return "\tCommonLib\t3\tdebug " + n + "-End." + Environment.NewLine;
            }, strName));

            // Bin/Service/<name>_config.xml is used when the log system starts again (as after
            // LogRollingTimer deletes a file and resets the configuration).
            string strXml = s_strRoot + "Bin/Service/" + strName + "_config.xml";
            Directory.CreateDirectory(s_strRoot + "Bin/Service");
            File.WriteAllText(strXml, "<log4net><appender name=\"x\" type=\"log4net.Appender.FileAppender\"><file value=\"" + s_strRepository + "xml.log\" />"
                + "<lockingModel type=\"log4net.Appender.FileAppender+MinimalLock\" /><layout type=\"log4net.Layout.PatternLayout\"><conversionPattern value=\"XML %message%newline\" /></layout></appender>"
                + "<root><level value=\"DEBUG\" /><appender-ref ref=\"x\" /></root></log4net>");
            log4net.LogManager.ResetConfiguration(typeof(DllLogManager).Assembly);
            Assert.NotNull(SendUntilLogged(n =>
            {
                string strThird = Line("third " + n);
                Send(strThird);
                return "XML " + strThird + Environment.NewLine;
            }, "xml"));

            // Without it, the next start is the built-in configuration again.
            File.Delete(strXml);
            log4net.LogManager.ResetConfiguration(typeof(DllLogManager).Assembly);
            Assert.NotNull(SendUntilLogged(n =>
            {
                string strFourth = Line("fourth " + n);
                Send(strFourth);
                return strFourth + Environment.NewLine;
            }, strName));
        }

        [Fact]
        public void FilesPastLogSaveDays_OverMaxSize_OnLowDiskDeleted()
        {
            MSInfoManager.Path = s_strRoot;
            DllLogManager logManager = s_LogManager.Value;

            // Both checks run as the manager starts. 6.25 GB is over 4 GB: the oldest go while at
            // least LogSaveMinSize (3 GB) is left, leaving gb2 and gb1 (2.5 GB).
            for (int nWait = 0; nWait < 100 && (File.Exists(s_strRepository + "old.log") || File.Exists(s_strRepository + "gb3")); nWait++)
            {
                Thread.Sleep(100);
            }
            Thread.Sleep(300);
            Assert.Equal(new bool[] { true, true, false, false, false, false },
                new bool[] { File.Exists(s_strRepository + "gb1"), File.Exists(s_strRepository + "gb2"), File.Exists(s_strRepository + "gb3"),
                    File.Exists(s_strRepository + "gb4"), File.Exists(s_strRepository + "gb5"), File.Exists(s_strRepository + "old.log") });

            // LogSaveDiskMinSize above this disk's free space: the minute's check (its timer's
            // callback) deletes the oldest logs that are not today's, gb2 then gb1, and keeps today's.
            File.WriteAllText(s_strRoot + "MSInfo.ini", "[Log]\nLogSaveDays=7\nLogSaveMaxSize=4\nLogSaveMinSize=3\nLogSaveDiskMinSize=1000000000\n");
            typeof(DllLogManager).GetMethod("LogEnoughTimer", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(logManager, new object[] { null });
            string strName = NVRUtil.GetVersion();
            Assert.Equal(new bool[] { false, false, true },
                new bool[] { File.Exists(s_strRepository + "gb1"), File.Exists(s_strRepository + "gb2"),
                    File.Exists(s_strRepository + strName + "_" + DateTime.Now.ToString("yyyy-MM-dd") + ".0") });
            Assert.True(RecordLinkTests.Hub.Wait(() => ReadLogs(strName).Contains("file[gb1]")));
            string strLog = ReadLogs(strName);
            Assert.InRange(strLog.IndexOf("Proceed disk size"), 0, strLog.IndexOf("file[gb2]"));
            Assert.InRange(strLog.IndexOf("file[gb2]"), 0, strLog.IndexOf("file[gb1]"));
            Assert.DoesNotContain("LogEnoughTimer() - ", strLog);
        }
    }
}
