/*
 * Runs one process-wide media hub: constructing the singleton starts a dispatch thread and a timer
 * thread, and OnVideo, OnAudio and OnMetaData hand native frame headers to SendMedia.
 * SendMediaProc drains the m_lstMediaObj queue, converts each MediaHeader to a MediaObj, frees its
 * native buffers and forwards the result to MediaMan. Sessions live in m_lstMedia, and every
 * access to it is guarded by a Monitor on the list itself. Release clears the static
 * m_bMediaThread flag, which is the only way the dispatch loop ends.
 */
using System;
using System.Collections.Generic;
using System.Threading;

using CommonLib;
using DllMediaMan;
using CommonLib.Control;

namespace DllMediaMan
{
    internal partial class MediaCenter : IDisposable
    {
        public List<MediaSession> m_lstMedia;
        public CommonLib.BANDWIDTH_TYPE m_nBandWidthType;
        public Queue<MediaHeader> m_lstMediaObj;
        public Thread m_OnMediaThread;
        public Thread m_OnTimerThread;
        /// <summary>
        /// Static, so it is shared by every instance. SendMediaProc checks it once per pass.
        /// </summary>
        public static bool m_bMediaThread;
        public int m_tCurTimePre;

        private MediaCenter()
        {
            // Both collections are created before the threads start, so SendMediaProc never sees a
            // null queue.
            m_lstMedia = new List<MediaSession>();
            m_bMediaThread = true;
            m_lstMediaObj = new Queue<MediaHeader>();
            m_OnMediaThread = new Thread(new ThreadStart(SendMediaProc));
            m_OnMediaThread.Start();
            m_OnTimerThread = new Thread(new ThreadStart(OnTimer));
            m_OnTimerThread.Start();
            m_tCurTimePre = 0;
        }

        #region Generate Instance
        /// <summary>
        /// The static initializer runs the private constructor, so both threads start the first
        /// time the class is used.
        /// </summary>
        public static MediaCenter m_Instance = new MediaCenter();
        #endregion

        public static MediaCenter GetInstance()
        {
            return m_Instance;
        }

        public static void Release()
        {
            // This does not join or abort the threads. SendMediaProc stops only after finishing
            // its current pass and rereading the flag.
            m_bMediaThread = false;
        }

        /// <summary>
        /// Returns 0 once SendMedia returns, and -1 after logging if it throws. OnAudio and
        /// OnMetaData follow the same pattern for their own header type.
        /// </summary>
        public unsafe int OnVideo(uint nMID, xns_video_header2_tag* pVideo)
        {
            try
            {
                SendMedia(nMID, pVideo, null, null);
                return 0;
            }
            catch (Exception ex)
            {
                NVRUtil.OutputDebugString(TRACE_LEVEL.ERROR, this, string.Format("[EXCEPTION] MediaCenter::OnVideo() : {0}", ex.Message));
            }
            return -1;
        }

        public unsafe int OnAudio(uint nMID, xns_audio_header2_tag* pAudio)
        {
            try
            {
                SendMedia(nMID, null, pAudio, null);
                return 0;
            }
            catch (Exception ex)
            {
                NVRUtil.OutputDebugString(TRACE_LEVEL.ERROR, this, string.Format("[EXCEPTION] MediaCenter::OnAudio() : {0}", ex.Message));
            }
            return -1;
        }

        public unsafe int OnMetaData(uint nMID, xns_metadata_header_tag* pMetadata)
        {
            try
            {
                SendMedia(nMID, null, null, pMetadata);
                return 0;
            }
            catch (Exception ex)
            {
                NVRUtil.OutputDebugString(TRACE_LEVEL.ERROR, this, string.Format("[EXCEPTION] MediaCenter::OnMetaData() : {0}", ex.Message));
            }
            return -1;
        }

        /// <summary>
        /// Returns the first session matching both the video UID and the stream type, or null. The
        /// lock is released on both exit paths.
        /// </summary>
        public MediaSession GetMediaSession(uint nVideoUID, CommonLib.STREAM_TYPE nType)
        {
            Monitor.Enter(m_lstMedia);
            foreach (MediaSession media in m_lstMedia)
            {
                if (media.m_nVideoUID == nVideoUID && media.m_nStreamType == nType)
                {
                    Monitor.Exit(m_lstMedia);
                    return media;
                }
            }
            Monitor.Exit(m_lstMedia);
            return null;
        }

        public MediaSession GetMediaSession(uint nMediaID)
        {
            Monitor.Enter(m_lstMedia);
            foreach (MediaSession media in m_lstMedia)
            {
                if (media.m_nMediaID == nMediaID)
                {
                    Monitor.Exit(m_lstMedia);
                    return media;
                }
            }
            Monitor.Exit(m_lstMedia);
            return null;
        }

        /// <summary>
        /// Returns -1 if no session has this media ID. Otherwise the session is removed from the
        /// list before the close request is sent, so lookups made during the request no longer find
        /// it.
        /// </summary>
        public int CloseMediaSession(uint nMediaID)
        {
            MediaSession session = GetMediaSession(nMediaID);
            if (session == null)
            {
                return -1;
            }
            RequestObj req = new RequestObj();
            MediaReq media_req = new MediaReq();
            media_req.m_nParentUID = session.m_nDeviceUID;
            media_req.m_nUID = session.m_nUID;
            media_req.m_nVideoUID = session.m_nVideoUID;
            media_req.m_nAgentMID = session.m_nMediaID;
            media_req.m_nStreamType = session.m_nStreamType;

            req.m_nCommand = REQ_TYPE.TRANSFER_MEDIA_CLOSE;
            req.m_nSeqID = DeviceCenter.GetInstance().GetNextSeqID();
            req.m_lstData.Add(media_req);

            media_req.m_nParentUID = session.m_nDeviceUID;
            media_req.m_nUID = session.m_nUID;
            media_req.m_nVideoUID = session.m_nVideoUID;
            media_req.m_nStreamType = session.m_nStreamType;

            DeleteMediaSession(nMediaID);
            DeviceCenter.GetInstance().Req_MediaClose(req);
            return 0;
        }

        public int DeleteMediaSession(uint nVideoUID, CommonLib.STREAM_TYPE nType)
        {
            // GetMediaSession enters the same Monitor again. This is allowed because Monitor is
            // reentrant on the owning thread, so the lookup and the removal happen under one lock.
            Monitor.Enter(m_lstMedia);
            MediaSession pSession = GetMediaSession(nVideoUID, nType);
            if (pSession == null)
            {
                Monitor.Exit(m_lstMedia);
                return -1;
            }
            m_lstMedia.Remove(pSession);
            Monitor.Exit(m_lstMedia);
            return 0;
        }

        public int DeleteMediaSession(uint nMediaID)
        {
            Monitor.Enter(m_lstMedia);
            MediaSession pSession = GetMediaSession(nMediaID);
            if (pSession == null)
            {
                Monitor.Exit(m_lstMedia);
                return -1;
            }
            m_lstMedia.Remove(pSession);
            Monitor.Exit(m_lstMedia);
            return 0;
        }

        public void DeleteAllMediaSession()
        {
            // The bound is the count when the loop starts, and each pass rechecks the list under
            // the lock and removes index 0. For example, with 3 sessions, if another thread
            // deletes one, the third pass finds the list empty and breaks. Sessions added during
            // the loop beyond the starting count are left in place.
            for (int i = m_lstMedia.Count - 1; i >= 0; i--)
            {
                Monitor.Enter(m_lstMedia);
                if (m_lstMedia.Count <= 0)
                {
                    Monitor.Exit(m_lstMedia);
                    break;
                }
                MediaSession pSession = m_lstMedia[0];
                m_lstMedia.RemoveAt(0);
                // The lock is released before the close request is sent, so Req_MediaClose never
                // runs while the session list is held.
                Monitor.Exit(m_lstMedia);

                RequestObj req = new RequestObj();
                MediaReq media_req = new MediaReq();

                req.m_nCommand = REQ_TYPE.TRANSFER_MEDIA_CLOSE;
                req.m_nSeqID = DeviceCenter.GetInstance().GetNextSeqID();
                req.m_lstData.Add(media_req);

                media_req.m_nParentUID = pSession.m_nDeviceUID;
                media_req.m_nUID = pSession.m_nUID;
                media_req.m_nVideoUID = pSession.m_nVideoUID;
                media_req.m_nAgentMID = pSession.m_nMediaID;
                media_req.m_nStreamType = pSession.m_nStreamType;

                DeviceCenter.GetInstance().Req_MediaClose(req);
            }
        }

        public unsafe void SendMediaProc()
        {
            // The loop polls instead of waiting on a signal. When the queue is empty it releases
            // the lock and sleeps 1 ms, and it never blocks indefinitely.
            while (m_bMediaThread)
            {
                Monitor.Enter(m_lstMediaObj);
                if (m_lstMediaObj.Count > 0)
                {
                    MediaHeader pHeader = m_lstMediaObj.Dequeue();
                    // The lock is released right after dequeuing, so producers can enqueue while
                    // the frame is converted and delivered.
                    Monitor.Exit(m_lstMediaObj);
                    // Only the first non-null pointer is handled, checked in the order video,
                    // audio, metadata. A header with none set is dropped without calling Clear.
                    if (null != pHeader.m_pVideo)
                    {
                        MediaObj pMedia = ConvVideoMediaObj2(pHeader);
                        // The native buffers are freed right after conversion, whether or not
                        // conversion returned an object, and before OnMediaEx runs.
                        pHeader.Clear();
                        if (null != pMedia)
                        {
                            MediaMan.GetInstance().OnMediaEx(pMedia);
                        }
                    }
                    else if (null != pHeader.m_pAudio)
                    {
                        MediaObj pMedia = ConvAudioMediaObj2(pHeader);
                        pHeader.Clear();
                        if (null != pMedia)
                        {
                            MediaMan.GetInstance().OnMediaEx(pMedia);
                        }
                    }
                    else if (null != pHeader.m_pMetaData)
                    {
                        MediaObj pMedia = ConvMetaDataMediaObj2(pHeader);
                        pHeader.Clear();
                        if (null != pMedia)
                        {
                            MediaMan.GetInstance().OnMediaEx(pMedia);
                        }
                    }
                }
                else
                {
                    Monitor.Exit(m_lstMediaObj);
                    Thread.Sleep(1);
                }
            }
        }

        protected virtual void Dispose(bool disposing)
        {
            if (disposing)
            {
                // Disposing only stops the dispatch loop through the shared static flag. No other
                // state is released.
                Release();
            }
        }

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }
    }
}
