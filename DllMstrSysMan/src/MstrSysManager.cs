using System;
using System.Collections.Generic;
using System.Threading;
using CommonLib;
using CommonLib.Control;
using CommonLib.IManager;

namespace DllMstrSysMan
{
    /******************************************************************************
     Class name     :   MstrSysManager
     Description    :   The master server's hub (SYSTEM_MAN). The managers joined to it get its
                        input (GetInputSink) through their AcceptInput; it keeps theirs by
                        MAN_TYPE. On start it loads the object list from the DB manager and
                        connects to the storage servers in it.
     * *****************************************************************************/
    public class MstrSysManager : BaseMan
    {
        private ManInputSink m_ISysManSink;
        private Dictionary<MAN_TYPE, IManInput> m_dicInput = new Dictionary<MAN_TYPE, IManInput>();
        private SystemControl m_SystemControl;
        private int m_nSeqID = 0;

        public MstrSysManager()
        {
            m_nManType = MAN_TYPE.SYSTEM_MAN;
            // Only Request and OnEvent are routed through the sink, and both go to this instance.
            m_ISysManSink = new ManInputSink(MAN_TYPE.SYSTEM_MAN, new DeleRequest(this.Request), null, new DeleOnEvent(this.OnEvent), null);
            m_SystemControl = new SystemControl(this);
        }

        /// <summary>The hub's input, handed to each manager joined to it.</summary>
        public IManInputSink GetInputSink()
        {
            return m_ISysManSink;
        }

        public int GetNextSeqID()
        {
            // Thread-safe. The first ID is 1, and after int.MaxValue it wraps to int.MinValue.
            return Interlocked.Increment(ref m_nSeqID);
        }

        /// <summary>The input of the manager of that type joined to the hub, or null.</summary>
        public IManInput GetInput(MAN_TYPE manType)
        {
            // Locked because AcceptInput may add entries at the same time.
            lock (m_dicInput)
            {
                IManInput input = null;
                m_dicInput.TryGetValue(manType, out input);
                return input;
            }
        }

        public override int StartService()
        {
            NVRUtil.OutputDebugString(TRACE_LEVEL.SUCCESS, this, "[Start Service] MstrSysManager");
            // StartService returns SystemControl's result as an int.
            return (int)m_SystemControl.StartService();
        }

        public override int StopService()
        {
            NVRUtil.OutputDebugString(TRACE_LEVEL.SUCCESS, this, "[Stop Service] MstrSysManager");
            m_SystemControl.StopService();
            // Always returns 0, whatever SystemControl did.
            return 0;
        }

        /// <summary>
        /// Pausing and continuing do nothing and report 0.
        /// </summary>
        public override int PauseService()
        {
            return 0;
        }

        public override int ContinueService()
        {
            return 0;
        }

        /// <summary>Keeps the input of a manager joined to the hub, by its type.</summary>
        public override int AcceptInput(IManInput input)
        {
            lock (m_dicInput)
            {
                // A later manager of the same type replaces the earlier one's input.
                m_dicInput[input.ManType] = input;
            }
            return 0;
        }

        /// <summary>Requests to the hub: from the joined managers and from the storage servers.</summary>
        public override int Request(RequestObj reqObj)
        {
            // Everything is handed to SystemControl, and its result is returned unchanged.
            return m_SystemControl.Request(reqObj);
        }

        public int OnEvent(EventObj evtObj)
        {
            return m_SystemControl.OnEvent(evtObj);
        }
    }
}
