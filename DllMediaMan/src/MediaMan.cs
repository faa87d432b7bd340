using System;
using System.Collections.Generic;

using CommonLib;
using CommonLib.Control;
using CommonLib.IManager;
using CommonLib.Units;

namespace DllMediaMan
{
    /// <summary>
    /// The media manager: takes the cameras' frames (DeviceCenter, MediaCenter) and hands them as
    /// MediaObj to the hub through its input sink. The hub's requests: DEVICE_CONNECT (devices,
    /// each followed by its units), DEVICE_DISCONNECT, MEDIA_OPEN and MEDIA_CLOSE (MediaReq).
    /// </summary>
    public class MediaMan : BaseMan
    {
        private static readonly MediaMan m_Instance = new MediaMan();
        private ManInputSink m_ISysManSink;

        private MediaMan()
        {
            m_nManType = MAN_TYPE.MEDIA_MAN;
            m_ISysManSink = new ManInputSink(MAN_TYPE.MEDIA_MAN, new DeleRequest(this.Request), null, null, null);
        }

        public static MediaMan GetInstance()
        {
            return m_Instance;
        }

        /// <summary>Ends MediaCenter's threads; the media manager cannot start again in this process.</summary>
        public static void Release()
        {
            MediaCenter.Release();
        }

        public override int StartService()
        {
            MediaCenter.GetInstance();
            DeviceCenter.GetInstance();
            return 0;
        }

        /// <summary>Closes every media session (with its close request), then every device.</summary>
        public override int StopService()
        {
            MediaCenter.GetInstance().DeleteAllMediaSession();
            DeviceCenter.GetInstance().DisconnectAll();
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
            if (input.ManType != MAN_TYPE.SYSTEM_MAN)
            {
                return -1;
            }
            m_lstInputSink.Add(m_ISysManSink);
            m_ISysManSink.AcceptInput(input);
            return 0;
        }

        /// <summary>0 when every part of the request succeeded, -1 otherwise or for another command.</summary>
        public override int Request(RequestObj reqObj)
        {
            int nRet = 0;
            switch (reqObj.m_nCommand)
            {
                case REQ_TYPE.DEVICE_CONNECT:
                    for (int i = 0; i < reqObj.m_lstData.Count; i++)
                    {
                        Device device = reqObj.m_lstData[i] as Device;
                        if (device == null)
                        {
                            continue;
                        }
                        List<Unit> lstUnit = new List<Unit>();
                        while (i + 1 < reqObj.m_lstData.Count && !(reqObj.m_lstData[i + 1] is Device) && reqObj.m_lstData[i + 1] is Unit)
                        {
                            lstUnit.Add((Unit)reqObj.m_lstData[++i]);
                        }
                        if (DeviceCenter.GetInstance().Connect(device, lstUnit) != 0)
                        {
                            nRet = -1;
                        }
                    }
                    return nRet;
                case REQ_TYPE.DEVICE_DISCONNECT:
                    foreach (BaseObj obj in reqObj.m_lstData)
                    {
                        if (DeviceCenter.GetInstance().Disconnect(obj.m_nUID) != 0)
                        {
                            nRet = -1;
                        }
                    }
                    return nRet;
                case REQ_TYPE.MEDIA_OPEN:
                    return DeviceCenter.GetInstance().Req_MediaOpen(reqObj);
                case REQ_TYPE.MEDIA_CLOSE:
                    foreach (BaseObj obj in reqObj.m_lstData)
                    {
                        MediaReq media_req = obj as MediaReq;
                        if (media_req == null || MediaCenter.GetInstance().CloseMediaSession(media_req.m_nAgentMID) != 0)
                        {
                            nRet = -1;
                        }
                    }
                    return nRet;
                default:
                    return -1;
            }
        }

        /// <summary>Hands a media object to the hub through the input sink.</summary>
        public int OnMediaEx(MediaObj pMedia)
        {
            int nRet = -1;
            foreach (IManInputSink sink in m_lstInputSink)
            {
                nRet = sink.OnMedia(pMedia);
            }
            return nRet;
        }
    }
}
