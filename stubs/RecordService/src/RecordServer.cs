// Stand-in for the record service the storage links to (ControlSession / MediaSession of
// DllStrgRecordMan): accepts control and media sessions in the VNP framing, answers
// REC_FIRST_INFO with the media requests it holds, asks each media session its type, keeps the
// media it receives (a line per frame) and sends the control objects and frames it is told to.
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Threading;

using CommonLib;
using CommonLib.Control;
using NetServerLib;

namespace RecordService
{
    public class RecordServer
    {
        private const int MAX_KEPT_MEDIA = 1000;

        private TcpListener m_ControlListener;
        private TcpListener m_MediaListener;
        private ManualResetEvent m_hStopEvent = new ManualResetEvent(false);
        private uint m_nFrameSequence = 0;

        public List<ServiceSession> m_lstSession = new List<ServiceSession>();
        /// <summary>Media requests held, by video UID: opened by the storage or by a command.</summary>
        public SortedDictionary<uint, MediaReq> m_dicMediaReq = new SortedDictionary<uint, MediaReq>();
        public List<KeptMedia> m_lstMedia = new List<KeptMedia>();
        public int m_nControlAccepted = 0;
        public bool m_bHeartBeat = true;
        public TextWriter m_Output = Console.Out;

        public int ControlPort
        {
            get { return ((IPEndPoint)m_ControlListener.LocalEndpoint).Port; }
        }

        public int MediaPort
        {
            get { return ((IPEndPoint)m_MediaListener.LocalEndpoint).Port; }
        }

        /// <summary>Listens on both ports (0: any free port) and sends a heartbeat every HEARTBEAT_TIME.</summary>
        public void Start(int nControlPort, int nMediaPort)
        {
            m_ControlListener = new TcpListener(IPAddress.Loopback, nControlPort);
            m_ControlListener.Start();
            m_MediaListener = new TcpListener(IPAddress.Loopback, nMediaPort);
            m_MediaListener.Start();
            StartThread(() => AcceptProc(m_ControlListener, false));
            StartThread(() => AcceptProc(m_MediaListener, true));
            StartThread(HeartBeatProc);
        }

        public void Stop()
        {
            m_hStopEvent.Set();
            m_ControlListener.Stop();
            m_MediaListener.Stop();
            Drop();
        }

        /// <summary>Ends every session.</summary>
        public void Drop()
        {
            foreach (ServiceSession session in Sessions())
                session.DisConnect();
        }

        public List<ServiceSession> Sessions()
        {
            lock (m_lstSession)
            {
                return new List<ServiceSession>(m_lstSession);
            }
        }

        /// <summary>
        /// req REQ_TYPE [videoUID[@deviceUID] ...] | event EVENT_TYPE | frame videoUID length | heartbeat on|off | drop.
        /// False when the line is no command.
        /// </summary>
        public bool Command(string strLine)
        {
            string[] words = strLine.Split(new char[] { ' ', '\t' }, StringSplitOptions.RemoveEmptyEntries);
            try
            {
                if (words.Length >= 2 && words[0] == "req")
                {
                    RequestObj reqObj = new RequestObj();
                    reqObj.m_nCommand = (REQ_TYPE)Enum.Parse(typeof(REQ_TYPE), words[1]);
                    for (int i = 2; i < words.Length; i++)
                    {
                        string[] aUID = words[i].Split('@');
                        MediaReq mediaReq = NewMediaReq(Convert.ToUInt32(aUID[0]));
                        if (aUID.Length > 1)
                            mediaReq.m_nParentUID = Convert.ToUInt32(aUID[1]);
                        reqObj.m_lstData.Add(mediaReq);
                    }
                    KeepMediaReq(reqObj);
                    SendControl(reqObj);
                }
                else if (words.Length == 2 && words[0] == "event")
                {
                    EventObj evtObj = new EventObj();
                    evtObj.m_nEventType = (EVENT_TYPE)Enum.Parse(typeof(EVENT_TYPE), words[1]);
                    SendControl(evtObj);
                }
                else if (words.Length == 3 && words[0] == "frame")
                {
                    SendFrame(Convert.ToUInt32(words[1]), Convert.ToInt32(words[2]));
                }
                else if (words.Length == 2 && words[0] == "heartbeat")
                {
                    m_bHeartBeat = words[1] == "on";
                }
                else if (words.Length == 1 && words[0] == "drop")
                {
                    Drop();
                }
                else
                {
                    return false;
                }
            }
            catch (Exception ex)
            {
                m_Output.WriteLine("error: " + ex.Message);
                return false;
            }
            return true;
        }

        internal void OnControlObject(ServiceSession session, BaseObj obj)
        {
            ReqMediaType reqMediaType = obj as ReqMediaType;
            if (reqMediaType != null)
            {
                session.m_nMediaSessType = reqMediaType.MediaSessType;
                m_Output.WriteLine("media session type {0}", reqMediaType.MediaSessType);
                return;
            }

            RequestObj reqObj = obj as RequestObj;
            if (reqObj == null)
            {
                m_Output.WriteLine("control {0}", obj.GetType().Name);
                return;
            }

            m_Output.WriteLine("control {0} seq {1} data {2}", reqObj.m_nCommand, reqObj.m_nSeqID, reqObj.m_lstData.Count);
            KeepMediaReq(reqObj);
            if (reqObj.m_nCommand == REQ_TYPE.REC_FIRST_INFO)
            {
                RequestObj resObj = new RequestObj();
                resObj.m_nCommand = REQ_TYPE.REC_FIRST_INFO;
                resObj.m_nSeqID = reqObj.m_nSeqID;
                lock (m_dicMediaReq)
                {
                    resObj.m_lstData.AddRange(m_dicMediaReq.Values);
                }
                session.Send(resObj);
                m_Output.WriteLine("first info: {0} media requests", resObj.m_lstData.Count);
            }
        }

        internal void OnMediaFrame(ServiceSession session, KeptMedia media)
        {
            lock (m_lstMedia)
            {
                if (m_lstMedia.Count == MAX_KEPT_MEDIA)
                    m_lstMedia.RemoveAt(0);
                m_lstMedia.Add(media);
            }
            m_Output.WriteLine("media {0} oid {1} {2} seq {3} len {4}", media.m_nSessType,
                BitConverter.ToString(media.m_Header.m_aWVNP_OID), media.m_Header.m_nFrameType,
                media.m_Header.m_nFrameSequence, media.m_btFrame.Length);
        }

        internal void OnSessionClosed(ServiceSession session)
        {
            lock (m_lstSession)
            {
                m_lstSession.Remove(session);
            }
            m_Output.WriteLine("{0} session closed", session.m_bMedia ? "media " + session.m_nMediaSessType : "control");
        }

        private void AcceptProc(TcpListener listener, bool bMedia)
        {
            try
            {
                while (true)
                {
                    Socket client = listener.AcceptSocket();
                    ServiceSession session = new ServiceSession(this, bMedia);
                    lock (m_lstSession)
                    {
                        m_lstSession.Add(session);
                        if (!bMedia)
                            m_nControlAccepted++;
                    }
                    m_Output.WriteLine("{0} session from {1}", bMedia ? "media" : "control", client.RemoteEndPoint);
                    session.Attach(client);
                    if (bMedia)
                        session.Send(new ReqMediaType());
                }
            }
            catch (Exception)
            {
            }
        }

        private void HeartBeatProc()
        {
            while (!m_hStopEvent.WaitOne(DEF_NETWORK.HEARTBEAT_TIME))
            {
                if (!m_bHeartBeat)
                    continue;
                RequestObj heartBeat = new RequestObj();
                heartBeat.m_nCommand = REQ_TYPE.RECORD_HEARTBEAT;
                foreach (ServiceSession session in Sessions())
                    session.Send(heartBeat);
            }
        }

        private void SendControl(BaseObj obj)
        {
            foreach (ServiceSession session in Sessions())
            {
                if (!session.m_bMedia)
                    session.Send(obj);
            }
        }

        /// <summary>A video frame of nLength bytes for the video's OID, with the next sequence number.</summary>
        private void SendFrame(uint nVideoUID, int nLength)
        {
            MEDIA_OBJECT_HEADER header = new MEDIA_OBJECT_HEADER();
            header.m_aWVNP_OID = NewMediaReq(nVideoUID).m_aOID;
            header.m_nUID = nVideoUID;
            header.m_nMediaType = MEDIA_TYPE.VIDEO;
            header.m_nFrameSequence = Interlocked.Increment(ref m_nFrameSequence);
            header.m_nFrameType = header.m_nFrameSequence % 30 == 1 ? FRAME_TYPE.I_FRAME : FRAME_TYPE.P_FRAME;
            header.m_i64Time = DateTime.UtcNow.Ticks;
            byte[] btFrame = new byte[nLength];
            for (int i = 0; i < nLength; i++)
                btFrame[i] = (byte)(header.m_nFrameSequence + i);

            foreach (ServiceSession session in Sessions())
            {
                if (session.m_nMediaSessType == ObjectConvert.MEDIA_SESSION_TYPE.VIDEO)
                    session.SendMedia(header, btFrame, new byte[0]);
            }
        }

        private void KeepMediaReq(RequestObj reqObj)
        {
            lock (m_dicMediaReq)
            {
                foreach (BaseObj obj in reqObj.m_lstData)
                {
                    MediaReq mediaReq = obj as MediaReq;
                    if (mediaReq == null)
                        continue;
                    if (reqObj.m_nCommand == REQ_TYPE.MEDIA_OPEN)
                        m_dicMediaReq[mediaReq.m_nVideoUID] = mediaReq;
                    else if (reqObj.m_nCommand == REQ_TYPE.MEDIA_CLOSE)
                        m_dicMediaReq.Remove(mediaReq.m_nVideoUID);
                }
            }
        }

        private static MediaReq NewMediaReq(uint nVideoUID)
        {
            MediaReq mediaReq = new MediaReq();
            mediaReq.m_nVideoUID = nVideoUID;
            mediaReq.m_aOID = new byte[10];
            Buffer.BlockCopy(BitConverter.GetBytes(nVideoUID), 0, mediaReq.m_aOID, 0, 4);
            mediaReq.m_nStreamType = STREAM_TYPE.LIVE;
            return mediaReq;
        }

        private static Thread StartThread(ThreadStart start)
        {
            Thread thread = new Thread(start);
            thread.IsBackground = true;
            thread.Start();
            return thread;
        }
    }
}
