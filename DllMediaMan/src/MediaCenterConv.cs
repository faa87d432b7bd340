/*
 * Turns frames from the camera SDK into MediaObj. SendMedia queues each frame's header with its
 * arrival time and a copy of its bytes in m_lstMediaObj. The Conv methods find a queued
 * MediaHeader's MediaSession by media ID, ask it for the recording time and build the MediaObj
 * through NewMediaObj, returning null to drop the frame. OnTimer loops while m_bMediaThread is set
 * and resets every session's timing when the wall clock jumps. SendMedia and OnTimer hold Monitor
 * locks on m_lstMediaObj and m_lstMedia around their access.
 */
using System;
using System.Runtime.InteropServices;
using System.Threading;

using CommonLib;
using CommonLib.Control;
using CommonUtil;

namespace DllMediaMan
{
    /// <summary>
    /// The other half of MediaCenter: queuing the SDK's frames, turning them into MediaObj and
    /// watching the system clock.
    /// </summary>
    internal partial class MediaCenter
    {
        /// <summary>
        /// Queues one frame with the time it came in. The header is kept (MediaHeader.Clear frees
        /// it); the frame bytes are copied, as the SDK's buffer lives only during its callback.
        /// </summary>
        public unsafe void SendMedia(uint nMID, xns_video_header2_tag* pVideo, xns_audio_header2_tag* pAudio, xns_metadata_header_tag* pMetaData)
        {
            MediaHeader pHeader = new MediaHeader();
            pHeader.m_nMID = nMID;
            // UTC ticks, in 100 ns units, so the arrival time does not depend on the local time
            // zone. The audio path later converts it to seconds.
            pHeader.m_i64Time = DateTime.UtcNow.Ticks;
            pHeader.m_pVideo = pVideo;
            pHeader.m_pAudio = pAudio;
            pHeader.m_pMetaData = pMetaData;

            // The first non-null header, in the order video, audio, metadata, supplies the bytes
            // and size to copy.
            byte* pData;
            uint nSize;
            if (pVideo != null)
            {
                pData = pVideo->m_pData;
                nSize = pVideo->m_nDataSize;
            }
            else if (pAudio != null)
            {
                pData = pAudio->m_pData;
                nSize = pAudio->m_nDataSize;
            }
            else
            {
                pData = pMetaData->m_pData;
                nSize = pMetaData->m_nDataSize;
            }
            // A size of 0 gives an empty array, and the copy then moves no bytes.
            pHeader.m_btFrameData = new byte[nSize];
            Marshal.Copy((IntPtr)pData, pHeader.m_btFrameData, 0, (int)nSize);

            Monitor.Enter(m_lstMediaObj);
            m_lstMediaObj.Enqueue(pHeader);
            Monitor.Exit(m_lstMediaObj);
        }

        /// <summary>
        /// A video frame of an open session whose sequence is valid, timed by
        /// CalculateVideoRecordingTime; null when it is dropped.
        /// </summary>
        public unsafe MediaObj ConvVideoMediaObj2(MediaHeader pHeader)
        {
            xns_video_header2_tag* pVideo = pHeader.m_pVideo;
            // The session is found by the SDK's media ID. A frame whose session was closed after
            // it was queued, or whose video is switched off, is dropped here.
            MediaSession session = GetMediaSession(pHeader.m_nMID);
            if (session == null || !session.m_bVideoOn)
            {
                return null;
            }
            // The frame type, GOP size, P-group count and SDK sequence go to the session's check.
            // A rejected frame is logged and dropped before any sequence number is used.
            if (!session.IsValidFrameSequence(pVideo->m_wFrameType, pVideo->m_wGOPSize, pVideo->m_wPGroupCount, pVideo->m_nSequence))
            {
                NVRUtil.OutputDebugString(4, this, string.Format("MediaCenter::ConvVideoMediaObj2() : MID {0} drops frame {1}", pHeader.m_nMID, pVideo->m_nSequence));
                return null;
            }

            uint nRecTimeHigh = 0;
            uint nRecTimeLow = 0;
            // The time comes back as two uints through ref. The high part is also kept as the
            // session's latest video time.
            session.CalculateVideoRecordingTime(pVideo, pHeader.m_i64Time, ref nRecTimeHigh, ref nRecTimeLow);
            session.m_nCurrentVideoRecTime = nRecTimeHigh;

            MediaObj pMedia = NewMediaObj(session, pHeader, MEDIA_TYPE.VIDEO, nRecTimeHigh, nRecTimeLow);
            // Pre-increment, so the first accepted frame gets sequence 1. Video, audio and
            // metadata each count separately.
            pMedia.m_nFrameSequence = ++session.m_nVideoSequence;
            switch (pVideo->m_wFrameType)
            {
                case (ushort)XNS_VF_HEADER.XNSVF_I_FRAME:
                    pMedia.m_nFrameType = FRAME_TYPE.I_FRAME;
                    break;
                case (ushort)XNS_VF_HEADER.XNSVF_P_FRAME:
                    pMedia.m_nFrameType = FRAME_TYPE.P_FRAME;
                    break;
                default:
                    pMedia.m_nFrameType = FRAME_TYPE.B_FRAME;
                    break;
            }
            pMedia.m_bUseGOP = true;
            pMedia.m_nWidth = pVideo->m_wWidth;
            pMedia.m_nHeight = pVideo->m_wHeight;
            pMedia.m_nFrameRate = pVideo->m_wFrameRate;
            // The array copied in SendMedia is handed over by reference, not copied again.
            pMedia.m_lstFrameData.Add(pHeader.m_btFrameData);
            return pMedia;
        }

        /// <summary>An audio frame timed by CalibrateRecTime from the time it came in; null when dropped.</summary>
        public unsafe MediaObj ConvAudioMediaObj2(MediaHeader pHeader)
        {
            xns_audio_header2_tag* pAudio = pHeader.m_pAudio;
            MediaSession session = GetMediaSession(pHeader.m_nMID);
            if (session == null || !session.m_bAudioOn)
            {
                return null;
            }

            uint nRecTimeHigh = 0;
            uint nRecTimeLow = 0;
            // Arrival ticks are converted to seconds since 1970 UTC. For example, 1970-01-01
            // 00:00:10 UTC gives 10.
            uint nRecTime = (uint)NVRUtil.ConvertDateTimeToTimeT(new DateTime(pHeader.m_i64Time, DateTimeKind.Utc));
            // Takes the arrival seconds, the camera timestamp and the previous and current replay
            // sequence numbers. A false result drops the frame before its sequence number is
            // taken.
            if (!session.CalibrateRecTime(nRecTime, pAudio->m_nCameraTimestamp, ref nRecTimeHigh, ref nRecTimeLow, session.m_nUID, MEDIA_TYPE.AUDIO, session.m_nReplaySequencePre, (uint)pAudio->m_nReplaySequence))
            {
                return null;
            }

            MediaObj pMedia = NewMediaObj(session, pHeader, MEDIA_TYPE.AUDIO, nRecTimeHigh, nRecTimeLow);
            pMedia.m_nFrameSequence = ++session.m_nAudioSequence;
            pMedia.m_nSampling = pAudio->m_nSampling;
            pMedia.m_nBits = pAudio->m_wBits;
            pMedia.m_nChannel = pAudio->m_wChannel;
            pMedia.m_lstFrameData.Add(pHeader.m_btFrameData);
            return pMedia;
        }

        /// <summary>A metadata frame timed by CalibrateRecTimeMeta; null until a video time exists.</summary>
        public unsafe MediaObj ConvMetaDataMediaObj2(MediaHeader pHeader)
        {
            xns_metadata_header_tag* pMetaData = pHeader.m_pMetaData;
            MediaSession session = GetMediaSession(pHeader.m_nMID);
            // Unlike video and audio, metadata is not gated by an on flag.
            if (session == null)
            {
                return null;
            }

            uint nRecTimeHigh = 0;
            uint nRecTimeLow = 0;
            // Only the camera timestamp is passed here, not the arrival time.
            if (!session.CalibrateRecTimeMeta(pMetaData->m_nCameraTimestamp, ref nRecTimeHigh, ref nRecTimeLow, session.m_nUID))
            {
                return null;
            }

            MediaObj pMedia = NewMediaObj(session, pHeader, MEDIA_TYPE.METADATA, nRecTimeHigh, nRecTimeLow);
            pMedia.m_nFrameSequence = ++session.m_nMetaDataSequence;
            // Metadata bytes go into m_btMetaData rather than into the frame-data list.
            pMedia.m_btMetaData = pHeader.m_btFrameData;
            return pMedia;
        }

        /// <summary>
        /// Fills the fields shared by all three media types. The OID copy uses the length of the
        /// MediaObj's array, so the session's OID must be at least that long.
        /// </summary>
        private MediaObj NewMediaObj(MediaSession session, MediaHeader pHeader, MEDIA_TYPE nMediaType, uint nRecTimeHigh, uint nRecTimeLow)
        {
            MediaObj pMedia = new MediaObj();
            Buffer.BlockCopy(session.m_aOID, 0, pMedia.m_aOID, 0, pMedia.m_aOID.Length);
            pMedia.m_nUID = session.m_nUID;
            pMedia.m_nMediaID = session.m_nMediaID;
            pMedia.m_nStreamType = session.m_nStreamType;
            pMedia.m_bCovert = session.m_bCovert;
            pMedia.m_nMediaType = nMediaType;
            pMedia.m_i64Time = pHeader.m_i64Time;
            pMedia.m_nRecTimeHigh = nRecTimeHigh;
            pMedia.m_nRecTimeLow = nRecTimeLow;
            return pMedia;
        }

        /// <summary>
        /// Once a second compares the system clock with the tick count; when the clock moved by
        /// more than 2 s against it (set by hand or by time sync), every session restarts its
        /// video time (TimeChanged).
        /// </summary>
        public void OnTimer()
        {
            uint nTickPre = Win32API.GetTickCount();
            while (m_bMediaThread)
            {
                // Wakes every 100 ms, but nTickPre moves forward only after a check, so ticks
                // accumulate until at least 1000 ms have passed.
                Thread.Sleep(100);
                uint nTick = Win32API.GetTickCount();
                uint nElapsed = Win32API.GetTickDiff(nTickPre, nTick);
                if (nElapsed < 1000)
                {
                    continue;
                }

                int tCurTime = NVRUtil.ConvertDateTimeToTimeT(DateTime.UtcNow);
                // m_tCurTimePre is 0 before the first check, so no comparison is made then. For
                // example, from 1000 to 1001 over 1000 ms gives 1001-1000-1 = 0, so nothing
                // happens. A clock set back to 900 gives |900-1000-1| = 101, which is over 2, so
                // every session is reset. The division truncates, so 1900 ms counts as 1 s.
                if (m_tCurTimePre != 0 && Math.Abs((long)tCurTime - m_tCurTimePre - nElapsed / 1000) > 2)
                {
                    NVRUtil.OutputDebugString(TRACE_LEVEL.SUCCESS, this, string.Format("MediaCenter::OnTimer() : time changed by {0} s", (long)tCurTime - m_tCurTimePre - nElapsed / 1000));
                    Monitor.Enter(m_lstMedia);
                    // The list stays locked for the whole loop, so no session is added or removed
                    // while TimeChanged runs.
                    foreach (MediaSession session in m_lstMedia)
                    {
                        session.TimeChanged();
                    }
                    Monitor.Exit(m_lstMedia);
                }
                // The baseline moves forward on every check, whether or not a jump was found, so
                // one jump triggers the reset only once.
                m_tCurTimePre = tCurTime;
                nTickPre = nTick;
            }
        }
    }
}
