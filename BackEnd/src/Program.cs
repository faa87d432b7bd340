using System;
using System.IO;
using System.Runtime.InteropServices;
using System.Threading;
using CommonLib;
using CommonLib.Control;
using CommonLib.IManager;
using DllDBMan;
using DllLogMan;
using DllMediaMan;
using DllMstrSysMan;
using DllStrgRecordMan;
using DllStrgSystemMan;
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
        private static DBManager m_DBManager;
        private static MstrSysManager m_MstrSysManager;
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
            new DllLogManager();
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

        /// <summary>Creates, wires and starts the storage server's managers around the hub StrgSystemMan.</summary>
        private static void StartStorage()
        {
            StrgSystemMan hub = StrgSystemMan.GetInstance();
            m_DBManager = DBManager.GetInstance();
            m_DBManager.DBName = "MS_SS_DB";
            m_RecordMan = new StrgRecordMan();
            Join(hub, hub.GetInputSink(m_DBManager.ManType), m_DBManager);
            Join(hub, hub.GetInputSink(m_RecordMan.ManType), m_RecordMan);
            Join(hub, hub.GetInputSink(MAN_TYPE.MEDIA_MAN), MediaMan.GetInstance());

            // The hub starts the DB manager (made from the shipped schema when missing).
            hub.StartService();
            m_RecordMan.StartService();
            MediaMan.GetInstance().StartService();

            // MediaMan takes the media of the devices the storage database names.
            RequestDBObj reqDevices = new RequestDBObj();
            reqDevices.m_nCommand = REQ_TYPE.QUERY_DB;
            reqDevices.m_nQryMode = QUERY_MODE.QM_SELECT_DEVICE_LIST;
            hub.Request(reqDevices);
            RequestObj reqConnect = new RequestObj();
            reqConnect.m_nCommand = REQ_TYPE.DEVICE_CONNECT;
            reqConnect.m_lstData.AddRange(reqDevices.m_lstData);
            hub.GetInput(MAN_TYPE.MEDIA_MAN).Request(reqConnect);
        }

        /// <summary>The manager gets the hub's input, and the hub the input the manager gave it.</summary>
        public static void Join(BaseMan hub, IManInputSink hubSink, BaseMan man)
        {
            man.AcceptInput(hubSink);
            hub.AcceptInput(man.m_lstInputSink[man.m_lstInputSink.Count - 1]);
        }

        private static void StopStorage()
        {
            MediaMan.GetInstance().StopService();
            MediaMan.Release();
            m_RecordMan.StopService();
            StrgSystemMan.GetInstance().StopService();
        }

        #endregion

        #region master

        /// <summary>Creates, wires and starts the master server's managers.</summary>
        private static void StartMaster()
        {
            m_MstrSysManager = new MstrSysManager();
            m_DBManager = DBManager.GetInstance();
            m_DBManager.DBName = "MS_DB";
            Join(m_MstrSysManager, m_MstrSysManager.GetInputSink(), m_DBManager);
            m_DBManager.StartService();
            m_MstrSysManager.StartService();
        }

        private static void StopMaster()
        {
            m_MstrSysManager.StopService();
            m_DBManager.StopService();
        }

        #endregion
    }
}
