/*
 * Base for the record-service links. It keeps the owning manager, a copy of the network info and
 * port, a session state and an exit event. Connect and ReConnect dial the first NIC address of the
 * stored info, and CheckConnect, called from a subclass's OnConnected, either accepts the link or
 * starts a reconnect. After a drop, OnDisConnected notifies the manager and reconnects only if the
 * link had been connected. Close sets the exit event so that ReConnect stops dialing.
 */
using System.Net.Sockets;
using System.Threading;

using NetServerLib;
using CommonLib;
using CommonUtil;
using CommonLib.IManager;
using CommonLib.Control;
using CommonLib.Network;

namespace DllStrgRecordMan
{
    public abstract class RecordSession : BaseSession
    {
        private BaseMan m_BaseMan;
        public BaseMan RecordMan
        {
            get { return m_BaseMan; }
        }

        private NetworkInfo m_RecordNetInfo = null;
        private SESSION_STAT m_sessStat = SESSION_STAT.STAT_INIT;
        private ManualResetEvent m_hExitEvent = null;
        private int m_nNextAddrIndex = 0;
        private int m_nPort = 0;

        public RecordSession(BaseMan baseMan)
        {
            m_BaseMan = baseMan;
            m_sessStat = SESSION_STAT.STAT_INIT;
            m_hExitEvent = new ManualResetEvent(false);
        }

        protected override bool IsDoneRecvPacket(RecvPacket packet)
        {
            return NetServerLib.ObjectConvert.CheckRecvPacket(packet);
        }

        public int Connect(NetworkInfo RecordNetInfo, int nPort)
        {
            m_sessStat = SESSION_STAT.STAT_CONNECTING;
            m_nNextAddrIndex = 0;
            // A copy is kept so ReConnect dials with the same settings even if the caller's object
            // changes later.
            m_RecordNetInfo = RecordNetInfo.Copy();
            m_nPort = nPort;

            NVRUtil.OutputDebugString(4,
                this, "--------------------- RecordSession Connecting.");

            return Connect(RecordNetInfo.m_lstNicInfo[0].m_strIPAddress, m_nPort, RecordNetInfo);
        }

        public int ReConnect()
        {
            // Waits up to 3000 ms first; if Close sets the exit event meanwhile, it returns 1311
            // without dialing.
            if (m_hExitEvent.WaitOne(3000, false))
            {
                return 1311;
            }

            m_sessStat = SESSION_STAT.STAT_CONNECTING;
            m_nNextAddrIndex = 0;

            NVRUtil.OutputDebugString(4,
                this, "--------------------- RecordSession ReConnecting.");

            return Connect(m_RecordNetInfo.m_lstNicInfo[0].m_strIPAddress, m_nPort, m_RecordNetInfo);
        }

        public bool CheckConnect(int nErrCode, object state)
        {
            // The state must be exactly a NetworkInfo; anything else, including null, ends the
            // link, and the disconnecting state keeps OnDisConnected from reconnecting.
            if (state == null || state.GetType() != typeof(NetworkInfo))
            {
                m_sessStat = SESSION_STAT.STAT_DISCONNECTING;
                DisConnect();
                return false;
            }

            if (nErrCode == 0)
            {
                m_sessStat = SESSION_STAT.STAT_CONNECTED;
                return true;
            }

            m_nNextAddrIndex = (m_nNextAddrIndex + 1) % 65536;
            // A failed attempt retries from within the connect callback, after ReConnect's wait of
            // up to 3 s.
            ReConnect();
            return false;
        }

        /// <summary>Ends the link for good: no reconnect follows.</summary>
        public void Close()
        {
            // The event is set first so that a ReConnect already waiting on it returns at once
            // instead of dialing.
            m_hExitEvent.Set();
            m_sessStat = SESSION_STAT.STAT_DISCONNECTING;
            DisConnect();
        }

        public override void OnDisConnected()
        {

            SESSION_STAT preSessState = m_sessStat;
            m_sessStat = SESSION_STAT.STAT_DISCONNECTED;

            if (m_BaseMan != null)
            {
                ((StrgRecordMan)m_BaseMan).Evt_SessionDisconnected(this);
            }

            // Only a link that was connected reconnects; a drop after Close or after a rejected
            // connect leaves the session down.
            if (preSessState == SESSION_STAT.STAT_CONNECTED)
            {
                ReConnect();
            }
        }
    }
}
