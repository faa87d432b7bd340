using System;
using System.Collections.Generic;
using System.Threading;

using NetServerLib;
using CommonLib;
using CommonLib.Control;
using CommonLib.IManager;
using MSLib.MSInfo;

namespace DllStrgRecordMan
{
    /// <summary>
    /// Record manager: links the storage to the record service with one control session and one
    /// media session per MEDIA_SESSION_TYPE. What arrives goes to the system manager through the
    /// input it was given; its requests and media go out on the sessions. Address and ports come
    /// from the [Record] section (RecordServiceIP, RecordControlPort, RecordMediaPort).
    /// </summary>
    public class StrgRecordMan : BaseMan
    {
        /// <summary>Set while no cleanup runs; the control session waits on it before asking first info.</summary>
        public ManualResetEvent bExistCleanUp = new ManualResetEvent(true);

        public ControlSession m_ControlSession = null;
        public List<MediaSession> m_lstMediaSession = new List<MediaSession>();
        /// <summary>Open media requests, by video UID.</summary>
        public MediaCenter m_MediaCenter = new MediaCenter();

        private ManInputSink m_ISysManSink;
        private Thread m_HeartBeatThread = null;
        private ManualResetEvent m_hStopEvent = new ManualResetEvent(false);

        public StrgRecordMan()
        {
            m_nManType = MAN_TYPE.RECORD_MAN;
            m_ISysManSink = new ManInputSink(MAN_TYPE.RECORD_MAN, new DeleRequest(this.Request), null, null, new DeleOnMedia(this.OnMedia));
        }

        public override int StartService()
        {
            NetworkInfo netInfo = new NetworkInfo();
            netInfo.m_lstNicInfo = new List<NicInfo>();
            netInfo.Initialize();

            string strValue = MSInfoManager.IniReadValue(MSInfoManager.RecordSession, "RecordServiceIP");
            netInfo.m_lstNicInfo[0].m_strIPAddress = strValue != "" ? strValue : "127.0.0.1";
            strValue = MSInfoManager.IniReadValue(MSInfoManager.RecordSession, "RecordControlPort");
            if (strValue != "")
                netInfo.m_nRecordControlPort = Convert.ToInt32(strValue);
            strValue = MSInfoManager.IniReadValue(MSInfoManager.RecordSession, "RecordMediaPort");
            if (strValue != "")
                netInfo.m_nRecordMediaPort = Convert.ToInt32(strValue);

            m_hStopEvent.Reset();
            m_ControlSession = new ControlSession(this);
            m_ControlSession.Connect(netInfo, netInfo.m_nRecordControlPort);

            foreach (ObjectConvert.MEDIA_SESSION_TYPE type in Enum.GetValues(typeof(ObjectConvert.MEDIA_SESSION_TYPE)))
            {
                if (type == ObjectConvert.MEDIA_SESSION_TYPE.NONE)
                    continue;
                MediaSession mediaSession = new MediaSession(this, type);
                lock (m_lstMediaSession)
                {
                    m_lstMediaSession.Add(mediaSession);
                }
                mediaSession.Connect(netInfo, netInfo.m_nRecordMediaPort);
            }

            m_HeartBeatThread = new Thread(new ThreadStart(HeartBeatProc));
            m_HeartBeatThread.IsBackground = true;
            m_HeartBeatThread.Start();
            return 0;
        }

        public override int StopService()
        {
            m_hStopEvent.Set();
            if (m_ControlSession != null)
                m_ControlSession.Close();
            lock (m_lstMediaSession)
            {
                foreach (MediaSession mediaSession in m_lstMediaSession)
                    mediaSession.Close();
                m_lstMediaSession.Clear();
            }
            return 0;
        }

        public override int PauseService()
        {
            return 0;
        }

        public override int ContinueService()
        {
            return 0;
        }

        public override int AcceptInput(IManInput input)
        {
            switch (input.ManType)
            {
                case MAN_TYPE.MANTYPE_SYSTEM:
                    this.m_lstInputSink.Add(m_ISysManSink);
                    m_ISysManSink.AcceptInput(input);
                    break;
                default:
                    return -1;
            }
            return 0;
        }

        /// <summary>A request from the system manager goes to the record service on the control session.</summary>
        public override int Request(RequestObj reqObj)
        {
            if (m_ControlSession == null || !m_ControlSession.Send(reqObj))
                return -1;

            KeepMediaReq(reqObj);
            return 0;
        }

        /// <summary>Media from the system manager goes out on the media session of its kind.</summary>
        public int OnMedia(MediaObj medObj)
        {
            ObjectConvert.MEDIA_SESSION_TYPE type = ObjectConvert.MEDIA_SESSION_TYPE.VIDEO;
            if (medObj.m_nMediaType == MEDIA_TYPE.AUDIO)
                type = ObjectConvert.MEDIA_SESSION_TYPE.AUDIO;
            else if (medObj.m_nMediaType == MEDIA_TYPE.METADATA)
                type = ObjectConvert.MEDIA_SESSION_TYPE.METADATA;

            MediaSession mediaSession;
            lock (m_lstMediaSession)
            {
                mediaSession = m_lstMediaSession.Find(s => s.MediaSessType == type);
            }
            // Sent outside the lock, so a stuck link cannot keep the heartbeat from dropping it.
            if (mediaSession == null || mediaSession.Send(medObj) == -1)
                return -1;
            return 0;
        }

        public void OnReceive_ControlObject(BaseObj obj)
        {
            if (obj is RequestObj)
            {
                RequestObj resObj = (RequestObj)obj;
                // A heartbeat only keeps the link alive.
                if (resObj.m_nCommand == REQ_TYPE.RECORD_HEARTBEAT)
                    return;

                KeepMediaReq(resObj);
                foreach (IManInputSink sink in m_lstInputSink)
                    sink.OnResponse(resObj);
            }
            else if (obj is EventObj)
            {
                foreach (IManInputSink sink in m_lstInputSink)
                    sink.OnEvent((EventObj)obj);
            }
        }

        public void OnReceive_MediaObject(MediaObj mediaObj)
        {
            foreach (IManInputSink sink in m_lstInputSink)
                sink.OnMedia(mediaObj);
        }

        /// <summary>
        /// When the control session drops, the media requests it opened are closed: the system
        /// manager gets a MEDIA_CLOSE event with them. First info is asked again after this.
        /// </summary>
        public void Evt_SessionDisconnected(RecordSession session)
        {
            if (session != m_ControlSession)
                return;

            bExistCleanUp.Reset();
            try
            {
                List<MediaReq> lstMediaReq = m_MediaCenter.ToList();
                m_MediaCenter.DeleteUnitAll();
                if (lstMediaReq.Count > 0)
                {
                    EventObj evtObj = new EventObj();
                    evtObj.m_nEventType = EVENT_TYPE.MEDIA_CLOSE;
                    evtObj.m_lstData.AddRange(lstMediaReq);
                    foreach (IManInputSink sink in m_lstInputSink)
                        sink.OnEvent(evtObj);
                }
            }
            finally
            {
                bExistCleanUp.Set();
            }
        }

        /// <summary>Media requests opened (or listed in first info) are kept; closed ones are dropped.</summary>
        private void KeepMediaReq(RequestObj reqObj)
        {
            foreach (BaseObj obj in reqObj.m_lstData)
            {
                MediaReq mediaReq = obj as MediaReq;
                if (mediaReq == null)
                    continue;

                if (reqObj.m_nCommand == REQ_TYPE.MEDIA_OPEN || reqObj.m_nCommand == REQ_TYPE.REC_FIRST_INFO)
                    m_MediaCenter.UpdateUnit(mediaReq);
                else if (reqObj.m_nCommand == REQ_TYPE.MEDIA_CLOSE)
                    m_MediaCenter.DeleteUnit(mediaReq.m_nVideoUID);
            }
        }

        /// <summary>Drops each session whose heartbeat expired; the session then reconnects.</summary>
        private void HeartBeatProc()
        {
            while (!m_hStopEvent.WaitOne(DEF_NETWORK.HEARTBEAT_TIME))
            {
                if (m_ControlSession.IsExpiredHeartBeat())
                    m_ControlSession.DisConnect();

                lock (m_lstMediaSession)
                {
                    foreach (MediaSession mediaSession in m_lstMediaSession)
                    {
                        if (mediaSession.IsExpiredHeartBeat())
                            mediaSession.DisConnect();
                    }
                }
            }
        }
    }
}
