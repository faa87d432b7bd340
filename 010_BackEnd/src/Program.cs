using System;
using System.IO;
using System.Runtime.InteropServices;
using System.Threading;
using CommonLib;
using CommonLib.Control;
using DllLogMan;
using DllStrgRecordMan;
using MSLib.MSInfo;

namespace BackEnd
{
    /// <summary>
    /// The start program: "BackEnd storage [installFolder]" or "BackEnd master [installFolder]".
    /// The install folder holds MSInfo.ini; by default it is the sample folder Install/ beside
    /// the executable. Runs until Ctrl+C or SIGTERM.
    /// </summary>
    public class Program
    {
        private static DllLogManager m_LogManager;
        private static StrgRecordMan m_RecordMan;

        public static int Main(string[] args)
        {
            if (args.Length < 1 || (args[0] != "storage" && args[0] != "master"))
            {
                Console.WriteLine("usage: BackEnd storage|master [installFolder]");
                return 1;
            }
            string strProgram = args[0];
            MSInfoManager.Path = Path.GetFullPath(args.Length > 1 ? args[1] : Path.Combine(AppContext.BaseDirectory, "Install"));
            NVRUtil.SetServiceName(strProgram == "storage" ? "StorageServer" : "MasterServer");

            ManualResetEvent evtStop = new ManualResetEvent(false);
            using PosixSignalRegistration sigInt = PosixSignalRegistration.Create(PosixSignal.SIGINT, ctx => { ctx.Cancel = true; evtStop.Set(); });
            using PosixSignalRegistration sigTerm = PosixSignalRegistration.Create(PosixSignal.SIGTERM, ctx => { ctx.Cancel = true; evtStop.Set(); });

            // The log manager comes first: it collects the lines every part sends through NVRUtil.OutputDebugString.
            m_LogManager = new DllLogManager();
            NVRUtil.OutputDebugString(TRACE_LEVEL.SUCCESS, null, string.Format("BackEnd {0} starting, install folder {1}, version {2}", strProgram, MSInfoManager.Path, NVRUtil.GetVersion()));

            if (strProgram == "storage")
            {
                StartStorage();
            }
            else
            {
                StartMaster();
            }

            NVRUtil.OutputDebugString(TRACE_LEVEL.SUCCESS, null, string.Format("BackEnd {0} started", strProgram));
            Console.WriteLine("BackEnd {0} running, install folder {1}; Ctrl+C to stop", strProgram, MSInfoManager.Path);
            evtStop.WaitOne();

            NVRUtil.OutputDebugString(TRACE_LEVEL.SUCCESS, null, string.Format("BackEnd {0} stopping", strProgram));
            if (strProgram == "storage")
            {
                StopStorage();
            }
            else
            {
                StopMaster();
            }
            NVRUtil.OutputDebugString(TRACE_LEVEL.SUCCESS, null, string.Format("BackEnd {0} stopped", strProgram));
            // The log manager has no stop of its own: give its writer time to write the last lines.
            Thread.Sleep(1500);
            return 0;
        }

        #region storage

        /// <summary>Creates, wires and starts the storage server's managers.</summary>
        private static void StartStorage()
        {
            // Later issues add here: DBManager on MS_SS_DB, StrgRecordMan, MediaMan and the hub
            // StrgSystemMan, wired through AcceptInput and started.
            m_RecordMan = new StrgRecordMan();
            m_RecordMan.StartService();
        }

        private static void StopStorage()
        {
            // Later issues add here: StopService of the storage server's managers.
            m_RecordMan.StopService();
        }

        #endregion

        #region master

        /// <summary>Creates, wires and starts the master server's managers.</summary>
        private static void StartMaster()
        {
            // The master issue adds here: DBManager on MS_DB and the hub MstrSysManager.
        }

        private static void StopMaster()
        {
            // The master issue adds here: StopService of the master server's managers.
        }

        #endregion
    }
}
