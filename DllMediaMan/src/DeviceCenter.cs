using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using System.Threading;

using CommonLib;
using CommonLib.Control;
using CommonLib.Units;

namespace DllMediaMan
{
    /// <summary>
    /// Keeps the devices the media manager is given (one DeviceSession each) and their camera SDK
    /// connections; opens and closes media on them and passes their frames to MediaCenter.
    /// </summary>
    internal class DeviceCenter
    {
        public List<DeviceSession> m_lstDevice;
        private Dictionary<uint, XnsClient> m_mapClient;
        private int m_nSeqID;

        private DeviceCenter()
        {
            m_lstDevice = new List<DeviceSession>();
            m_mapClient = new Dictionary<uint, XnsClient>();
            m_nSeqID = 0;
        }

        #region Generate Instance
        public static DeviceCenter m_Instance = new DeviceCenter();
        #endregion

        public static DeviceCenter GetInstance()
        {
            return m_Instance;
        }

        public int GetNextSeqID()
        {
            return Interlocked.Increment(ref m_nSeqID);
        }

        /// <summary>0 when both OIDs are there and their 10 bytes are equal, else -1 or 1 like memcmp.</summary>
        public static int CompareOID(byte[] btOID1, byte[] btOID2)
        {
            if (btOID1 == null || btOID2 == null)
            {
                return -1;
            }
            for (int i = 0; i < 10; i++)
            {
                if (btOID1[i] != btOID2[i])
                {
                    return btOID1[i] < btOID2[i] ? -1 : 1;
                }
            }
            return 0;
        }

        public DeviceSession GetDeviceSession(uint nDeviceUID)
        {
            Monitor.Enter(m_lstDevice);
            foreach (DeviceSession session in m_lstDevice)
            {
                if (session.m_nUID == nDeviceUID)
                {
                    Monitor.Exit(m_lstDevice);
                    return session;
                }
            }
            Monitor.Exit(m_lstDevice);
            return null;
        }

        /// <summary>
        /// Keeps the device with its units and connects it through the SDK at its address and port,
        /// then opens its live media (for its camera and video among the units, else for the device
        /// itself). 0 on success, -1 when it was already there or the connect fails.
        /// </summary>
        public unsafe int Connect(Device device, List<Unit> lstUnit)
        {
            if (GetDeviceSession(device.m_nUID) != null)
            {
                return -1;
            }
            DeviceSession session = new DeviceSession();
            session.m_nUID = device.m_nUID;
            Buffer.BlockCopy(device.m_byteOID, 0, session.m_aOID, 0, session.m_aOID.Length);
            session.AddObject(device);
            foreach (Unit unit in lstUnit)
            {
                session.AddObject(unit);
            }

            XnsClient client = new XnsClient(OnVideo, OnAudio, OnMetaData);
            if (client.Connect(device.m_strAddress, device.m_nDevicePort) != 0)
            {
                NVRUtil.OutputDebugString(TRACE_LEVEL.ERROR, this, string.Format("DeviceCenter::Connect() : device {0} at {1}:{2} failed", device.m_nUID, device.m_strAddress, device.m_nDevicePort));
                return -1;
            }
            session.nStatus = (uint)UNIT_STATUS.CONNECT;

            Monitor.Enter(m_lstDevice);
            m_lstDevice.Add(session);
            m_mapClient[device.m_nUID] = client;
            Monitor.Exit(m_lstDevice);

            RequestObj req = new RequestObj();
            MediaReq media_req = new MediaReq();
            media_req.m_nParentUID = device.m_nUID;
            media_req.m_nUID = device.m_nUID;
            media_req.m_nVideoUID = device.m_nUID;
            foreach (Unit unit in lstUnit)
            {
                if (unit is Camera)
                {
                    media_req.m_nUID = unit.m_nUID;
                }
                else if (unit is Video)
                {
                    media_req.m_nVideoUID = unit.m_nUID;
                }
            }
            media_req.m_aOID = device.m_byteOID;
            media_req.m_nStreamType = STREAM_TYPE.LIVE;
            req.m_nCommand = REQ_TYPE.MEDIA_OPEN;
            req.m_nSeqID = GetNextSeqID();
            req.m_lstData.Add(media_req);
            int nRet = Req_MediaOpen(req);
            NVRUtil.OutputDebugString(TRACE_LEVEL.SUCCESS, this, string.Format("DeviceCenter::Connect() : device {0} at {1}:{2} connected, live media {3}", device.m_nUID, device.m_strAddress, device.m_nDevicePort, media_req.m_nAgentMID));
            return nRet;
        }

        /// <summary>Closes the device's media sessions, then its connection. -1 when it is not there.</summary>
        public int Disconnect(uint nDeviceUID)
        {
            DeviceSession session = GetDeviceSession(nDeviceUID);
            if (session == null)
            {
                return -1;
            }
            MediaCenter center = MediaCenter.GetInstance();
            Monitor.Enter(center.m_lstMedia);
            MediaSession[] aMedia = center.m_lstMedia.ToArray();
            Monitor.Exit(center.m_lstMedia);
            foreach (MediaSession media in aMedia)
            {
                if (media.m_nDeviceUID == nDeviceUID)
                {
                    center.CloseMediaSession(media.m_nMediaID);
                }
            }

            Monitor.Enter(m_lstDevice);
            XnsClient client = m_mapClient[nDeviceUID];
            m_mapClient.Remove(nDeviceUID);
            m_lstDevice.Remove(session);
            Monitor.Exit(m_lstDevice);

            client.Disconnect();
            session.Dispose();
            return 0;
        }

        public void DisconnectAll()
        {
            Monitor.Enter(m_lstDevice);
            DeviceSession[] aDevice = m_lstDevice.ToArray();
            Monitor.Exit(m_lstDevice);
            foreach (DeviceSession session in aDevice)
            {
                Disconnect(session.m_nUID);
            }
        }

        private XnsClient GetClient(uint nDeviceUID)
        {
            Monitor.Enter(m_lstDevice);
            XnsClient client;
            m_mapClient.TryGetValue(nDeviceUID, out client);
            Monitor.Exit(m_lstDevice);
            return client;
        }

        /// <summary>
        /// Opens each requested media (MediaReq) on its device and adds its MediaSession to
        /// MediaCenter under the SDK's media ID, which goes back in m_nAgentMID. The session list is
        /// held meanwhile, so the first frames wait for the session. -1 when any open fails.
        /// </summary>
        public int Req_MediaOpen(RequestObj req)
        {
            int nRet = 0;
            MediaCenter center = MediaCenter.GetInstance();
            foreach (BaseObj obj in req.m_lstData)
            {
                MediaReq media_req = obj as MediaReq;
                XnsClient client = media_req == null ? null : GetClient(media_req.m_nParentUID);
                if (client == null)
                {
                    nRet = -1;
                    continue;
                }

                Monitor.Enter(center.m_lstMedia);
                uint nMID = client.OpenMedia();
                if (nMID != 0)
                {
                    MediaSession session = new MediaSession();
                    session.m_nMediaID = nMID;
                    session.m_nDeviceUID = media_req.m_nParentUID;
                    session.m_nUID = media_req.m_nUID;
                    session.m_nVideoUID = media_req.m_nVideoUID;
                    session.m_nStreamType = media_req.m_nStreamType;
                    if (media_req.m_aOID != null)
                    {
                        Buffer.BlockCopy(media_req.m_aOID, 0, session.m_aOID, 0, session.m_aOID.Length);
                    }
                    center.m_lstMedia.Add(session);
                    media_req.m_nAgentMID = nMID;
                }
                Monitor.Exit(center.m_lstMedia);
                if (nMID == 0)
                {
                    nRet = -1;
                }
            }
            return nRet;
        }

        /// <summary>Sends the close of each media (MediaReq, by m_nAgentMID) to its device. -1 when any fails.</summary>
        public int Req_MediaClose(RequestObj req)
        {
            int nRet = 0;
            foreach (BaseObj obj in req.m_lstData)
            {
                MediaReq media_req = obj as MediaReq;
                XnsClient client = media_req == null ? null : GetClient(media_req.m_nParentUID);
                if (client == null || client.CloseMedia(media_req.m_nAgentMID) != 0)
                {
                    nRet = -1;
                }
            }
            return nRet;
        }

        // The SDK hands each header over; one MediaCenter did not queue is freed here.
        private unsafe int OnVideo(uint nMID, xns_video_header2_tag* pVideo)
        {
            if (MediaCenter.GetInstance().OnVideo(nMID, pVideo) != 0)
            {
                NativeMemory.Free(pVideo);
            }
            return 0;
        }

        private unsafe int OnAudio(uint nMID, xns_audio_header2_tag* pAudio)
        {
            if (MediaCenter.GetInstance().OnAudio(nMID, pAudio) != 0)
            {
                NativeMemory.Free(pAudio);
            }
            return 0;
        }

        private unsafe int OnMetaData(uint nMID, xns_metadata_header_tag* pMetaData)
        {
            if (MediaCenter.GetInstance().OnMetaData(nMID, pMetaData) != 0)
            {
                NativeMemory.Free(pMetaData);
            }
            return 0;
        }
    }
}
