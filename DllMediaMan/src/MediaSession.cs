/*
 * Tracks one media stream's identity and timing, and turns camera timestamps into recording times
 * split into whole seconds and milliseconds. CalculateVideoRecordingTime keeps the last received
 * time, recording time and camera timestamp between frames, and times each new frame against that
 * state. Frames of one stream must therefore pass through the same instance in arrival order. The
 * timing methods and the last-time getters lock the instance itself with Monitor.
 * IsValidFrameSequence tracks the position within a GOP on its own, and CalibrateRecTimeMeta
 * places metadata frames on a time base anchored to the current video recording time.
 */
using System;
using System.Linq;
using System.Threading;
using System.Collections.Concurrent;
using CommonLib;
using CommonUtil;
using MSLib;
using CommonLib.Control;
namespace DllMediaMan
{
    partial class MediaSession : IDisposable
    {
        public static int DIFF_CHECK_PERIOD = 3600;
        

        public MediaSession()
        {

            m_nMediaID = 0;
            m_nDeviceUID = 0;
            m_nUID = 0;
            m_nVideoUID = 0;
            m_nStreamType = 0;
            m_nStatus = 0;
            m_nVideoSequence = 0;
            m_nAudioSequence = 0;
            m_nMetaDataSequence = 0;
            m_nBaseDiff = 0;
            m_nStartRecTime = 0;
            m_nStartTimeStamp = 0;
            m_nLastTimeStamp = 0;
            m_nCurrentVideoRecTime = 0;
            m_nStartRecTimeMeta = 0;
            m_nStartTimeStampMeta = 0;
            m_nCalibrationValueMeta = 0;
            m_nLastTimeStampMeta = 0;
            m_nLastXnsVideoSequence = 0;
            m_nFrameCount = 0;
            m_bCovert = false;
            m_bVideoOn = true;
            m_bAudioOn = true;
            m_bTimeReverse = false;
            m_nReplaySequencePre = 0;
            m_bReplaySequenceErr = false;
            m_timeAdjuster = 0;
            
            m_aOID = new byte[10];
            m_sName = "";
            m_nTimeReverseCnt = 0;
            m_nTimeLongDelayCnt = 0;
            m_nLastCheckRecTime = 0;
            m_nLastRSTime = 0;
            m_nCorrectionValue = 0;
            m_nCorrectionValueLevel = 0;
            m_bIsDSTOn = false;

        }

        private void Finalize()
        {
			
        }

        public uint m_nMediaID;
        public uint m_nDeviceUID;
        public uint m_nUID;
        public uint m_nVideoUID;
        public byte[] m_aOID;
        public STREAM_TYPE m_nStreamType;
        public uint m_nStatus;
        public ushort m_nVideoSequence;
        public ushort m_nAudioSequence;
        public ushort m_nMetaDataSequence;

        public long m_nCorrectionValue;
        public long m_nCorrectionValueLevel;

        public long m_nBaseDiff;
        public long m_nLastCheckRecTime;

        public long m_nLastRSTime;

        
        public uint m_nStartRecTime;
        public uint m_nStartCamTimeStamp;
        public uint m_nStartTimeStamp;
        public int m_nCalibrationValue;
        public uint m_nLastTimeStamp;
        public uint m_nCurrentVideoRecTime;

        public uint m_nStartRecTimeMeta;
        public uint m_nStartTimeStampMeta;
        public int m_nCalibrationValueMeta;
        public uint m_nLastTimeStampMeta;

        public uint m_nLastXnsVideoSequence;
        public ushort m_nFrameCount;

        public bool m_bCovert;

        public bool m_bVideoOn;
        public bool  m_bAudioOn;

        public bool m_bTimeReverse;
        public bool  m_bIsDSTOn = false;

        public string m_sName;

        public uint m_nAudioCnt;

        public uint m_nReplaySequenceSkipCnt;
        public uint m_nReplaySequenceDropCnt;
        public uint m_nTimeReverseCnt;
        public uint m_nTimeLongDelayCnt;

        public uint m_nVideoCnt;
        public uint m_nReplaySequencePre;
        public bool m_bReplaySequenceErr;

        /// <summary>
        /// Accepts I-frames unconditionally and checks P- and B-frames against the last accepted
        /// sequence and the GOP length. Rejected frames leave m_nLastXnsVideoSequence unchanged.
        /// The gap uses uint subtraction, so a sequence lower than the last wraps to a huge value
        /// and is rejected: last 10 and next 9 gives 4294967295. A gap of 0 passes.
        /// </summary>
        public bool IsValidFrameSequence(ushort nFrameType, ushort nGOPSize, ushort nPGroupCount,uint nSequence)
        {
            switch (nFrameType)
            {
                case (ushort)XNS_VF_HEADER.XNSVF_I_FRAME:
                    m_nFrameCount = 1;
                    break;
                case (ushort)XNS_VF_HEADER.XNSVF_P_FRAME:
                    // Because || short-circuits, m_nFrameCount++ runs only when the gap test
                    // passes, and it still counts if the GOP test then rejects the frame. With
                    // nGOPSize 30, the I-frame sets the count to 1 and P-frames seeing 1 through
                    // 29 pass. The next P-frame sees 30 and fails, so one I-frame plus 29 P-frames
                    // fill the GOP.
                    if (((nSequence - m_nLastXnsVideoSequence) > nPGroupCount) || m_nFrameCount++ >= nGOPSize)
                    {
                        return false;
                    }
                    break;
                case (ushort)XNS_VF_HEADER.XNSVF_B_FRAME:
                    // A B-frame must follow the last accepted sequence directly or repeat it. A
                    // gap of 2 or more rejects it.
                    if (((nSequence - m_nLastXnsVideoSequence) > 1) || m_nFrameCount++ >= nGOPSize)
                    {
                        return false;
                    }
                    break;
                default:
                    return false;
            }

            m_nLastXnsVideoSequence = nSequence;
            
            return true;
        }

        public void TimeChanged()
        {
            // Only the start recording time is cleared. The metadata anchor and the frame timing
            // state used by CalculateVideoRecordingTime stay as they are.
            m_nStartRecTime = 0;
        }


        public bool CalibrateRecTime(uint nRecTime, uint nTimeStamp, ref uint nRecTimeHigh, ref uint nRecTimeLow, uint uid, MEDIA_TYPE mediaType, uint replaySequencePre, uint replaySequence)
        {
            // Forwards to the overload with its final argument set to false.
            return this.CalibrateRecTime(nRecTime, nTimeStamp, ref nRecTimeHigh, ref nRecTimeLow, uid, mediaType, replaySequencePre, replaySequence, false);
        }

        public bool CalibrateRecTimeMeta(uint nTimeStamp, ref uint nRecTimeHigh, ref uint nRecTimeLow, uint uid)
        {

            // This check runs before the lock is taken. No metadata time is produced while the
            // current video recording time is 0.
            if (m_nCurrentVideoRecTime == 0)
            {
                return false;
            }

            Monitor.Enter(this);

            long nTmpRecTime;

            // The anchor is reset on the first metadata frame, or when the timestamp runs
            // backwards, by pairing the current video recording time with this timestamp.
            if (m_nStartRecTimeMeta == 0 || nTimeStamp < m_nLastTimeStampMeta)
            {
                m_nStartRecTimeMeta = m_nCurrentVideoRecTime;
                m_nStartTimeStampMeta = nTimeStamp;
                m_nLastTimeStampMeta = nTimeStamp;
                
            }

            // Timestamps count as milliseconds from the anchor. For example, an anchor of 1000 s
            // at timestamp 5000, a current timestamp of 7500 and m_nCalibrationValue 0 give
            // 1,002,500 ms, so high is 1002 and low is 500.
            nTmpRecTime = (long)m_nStartRecTimeMeta * 1000 + (long)nTimeStamp - (long)m_nStartTimeStampMeta + (long)m_nCalibrationValue;
            nRecTimeHigh = (uint)(nTmpRecTime / 1000);       //RecTimeHigh UTC
            nRecTimeLow = (uint)(nTmpRecTime - ((long)nRecTimeHigh * 1000)); //RecTimeLow

            m_nLastTimeStampMeta = nTimeStamp;

            Monitor.Exit(this);

            return true;
        }

        private static DateTime TIME_EPOCH = new DateTime(1970, 1, 1, 0, 0, 0, DateTimeKind.Utc);
        private TimeSpan m_lastVideoReceivedTime = new TimeSpan();
        private TimeSpan m_lastVideoRecordingTime = new TimeSpan();
        private uint m_lastRecTimeHigh = 0;
        private uint m_lastRecTimeLow = 0;
        private uint m_lastCameraTimestamp = 0;
        private int m_timeAdjuster = 0;

        /// <summary>
        /// RsTimeTick is a DateTime tick count (100 ns units since year 1), turned here into time
        /// since the Unix epoch. Every path returns true.
        /// </summary>
        public unsafe bool CalculateVideoRecordingTime(xns_video_header2_tag* pVideo, long RsTimeTick, ref uint nRecTimeHigh,
            ref uint nRecTimeLow)
        {
            Monitor.Enter(this);
            
            DateTime receivedTime = new DateTime(RsTimeTick);
            TimeSpan incomingTimestamp = (receivedTime - TIME_EPOCH);
            uint cameraTimestamp = pVideo->m_nCameraTimestamp;
            TimeSpan adjustedTime = new TimeSpan();

            // In timestamp mode the recording time advances by the camera's millisecond timestamp
            // deltas and falls back to the received time when the two drift apart. In the other
            // mode it comes from the camera's wall-clock time.
            if (pVideo->m_wMotionDetectOn == (ushort)XNS_MD.XNSMD_TIMESTAMP)
            {
                if(m_lastVideoRecordingTime.Equals(TimeSpan.Zero))
                {
                    //if lastRecoringTime is not initialize, get a adjusted time from received time
                    adjustedTime = incomingTimestamp;
                }
                else if(m_lastVideoReceivedTime.TotalSeconds > incomingTimestamp.TotalSeconds)
                {
                    //if incomingTimestamp is invalid, get a recoring time from real received timestamp 
                    //this shouldn't be happened when the time travel isn't involved
                    adjustedTime = incomingTimestamp;
                    m_timeAdjuster = 0;
                }
                 else if(m_lastVideoReceivedTime.TotalSeconds + 2 < incomingTimestamp.TotalSeconds)
                {
                    //if last received time and incomingtimestamp is so big, I think this is kind of time travel
                    adjustedTime = incomingTimestamp;
                    m_timeAdjuster = 0;
                }
                else 
                {

                    // m_timeAdjuster is added to the previous camera timestamp with uint
                    // arithmetic, so a negative value wraps and in effect subtracts. With last
                    // 10000, adjuster -5 and current 10040, cameraDiff is 9995 and diff is 45 ms.
                    // Each frame then advances 5 ms more than the camera did, and a positive
                    // adjuster does the reverse.
                    uint cameraDiff = m_lastCameraTimestamp + (uint)m_timeAdjuster;

                    if (cameraTimestamp > (cameraDiff))
                    {
                        uint diff = cameraTimestamp - cameraDiff;
                        uint DIFF_THRESHOLD = 2000;
                     
                        // A jump of 2000 ms or more advances the recording time by only 1 ms.
                        if (diff >= DIFF_THRESHOLD)
                        {
                            adjustedTime = m_lastVideoRecordingTime + TimeSpan.FromMilliseconds(1);
                        }
                        else
                        {
                            adjustedTime = m_lastVideoRecordingTime + TimeSpan.FromMilliseconds(diff);
                        }

                        // error is how far the computed time runs ahead of the received time. When
                        // error is between 200 and 1000 ms in either direction, the adjuster keeps
                        // its previous value.
                        Double error = (adjustedTime - incomingTimestamp).TotalMilliseconds;
                        if (error >= 1000)
                        {
                            m_timeAdjuster = -5;

                            if (error >= 1500)
                            {
                                m_timeAdjuster = -10;
                            }
                        }
                        else if (error <= -1000)
                        {
                            m_timeAdjuster = 5;
                            if (error <= -1500)
                            {
                                m_timeAdjuster = 10;
                            }
                        }
                        else if (error <= 200 && error >= -200)
                        {
                            m_timeAdjuster = 0;
                        }
                    }
                    else
                    {
                        // A camera timestamp at or below the adjusted previous one still moves the
                        // recording time forward by 1 ms.
                        adjustedTime = m_lastVideoRecordingTime + TimeSpan.FromMilliseconds(1);
                    }
                    
                    // Within this branch, a result 2 s or more away from the received time is
                    // replaced by the received time, and the adjuster is cleared.
                    if (adjustedTime.TotalSeconds >= incomingTimestamp.TotalSeconds + 2 || adjustedTime.TotalSeconds <= incomingTimestamp.TotalSeconds - 2)
                    {
                        adjustedTime = incomingTimestamp;
                        m_timeAdjuster = 0;
                    }

                }
                nRecTimeHigh = (uint)adjustedTime.TotalSeconds;
                // Milliseconds is the 0–999 component and the TotalSeconds cast truncates, so the
                // two values together give the time to the millisecond.
                nRecTimeLow = (uint)adjustedTime.Milliseconds;
            }
            else
            {
                // The camera's wall-clock time is converted to whole Unix seconds. That second,
                // with 0 milliseconds, is the fallback result.
                uint camTimestamp = (uint)CommonLib.Control.NVRUtil.ConvertDateTimeToTimeT(CommonLib.Control.NVRUtil.ConvertCameraTimeTToDateTime(pVideo->m_nCameraTime, TimeZoneInfo.Utc, m_bIsDSTOn));
                adjustedTime = TimeSpan.FromSeconds(camTimestamp);
                uint diff = 0;

                // On the first frame the previous camera timestamp is set to the current one, so
                // diff is 0. A timestamp lower than the previous one also leaves diff at 0.
                if (m_lastVideoRecordingTime.Equals(TimeSpan.Zero))
                {
                    m_lastCameraTimestamp = cameraTimestamp;
                }

                uint tmpCamTimestamp = m_lastCameraTimestamp;
                if (cameraTimestamp >= tmpCamTimestamp)
                {
                    diff = cameraTimestamp - tmpCamTimestamp;
                }

                TimeSpan tmpAdjustedTime = m_lastVideoRecordingTime + TimeSpan.FromMilliseconds(diff);

                // The finer time is used only if it falls in the same whole second as the camera
                // clock. For example, a previous time of 100.950 s plus 30 ms gives 100.980, which
                // is kept when the camera second is 100. Plus 80 ms gives 101.030, which is kept
                // only if the camera second is 101.
                if((uint)tmpAdjustedTime.TotalSeconds == camTimestamp)
                {
                    adjustedTime = tmpAdjustedTime;
                }

                nRecTimeHigh = (uint)adjustedTime.TotalSeconds;
                nRecTimeLow = (uint)adjustedTime.Milliseconds;

            }

             // The next frame is measured against the state saved here, and m_lastRecTimeHigh and
             // m_lastRecTimeLow are what the getters below return.
             m_lastVideoReceivedTime = incomingTimestamp;
            m_lastVideoRecordingTime = adjustedTime;
            m_lastCameraTimestamp = cameraTimestamp;
			m_lastRecTimeHigh = nRecTimeHigh;
			m_lastRecTimeLow = nRecTimeLow;
            m_bReplaySequenceErr = false;
            m_nReplaySequencePre = (uint)pVideo->m_nReplaySequence;

            m_nVideoCnt++;

            Monitor.Exit(this);

            return true;
        }


        /// <summary>
        /// Each getter takes the lock on its own. Reading high and then low can therefore return
        /// values from two different frames if a frame is timed between the calls.
        /// </summary>
        unsafe public uint GetLastVideoRecTimeHigh()
        {
            uint tmpRecTimeH;
            Monitor.Enter(this);

            tmpRecTimeH = m_lastRecTimeHigh;

            Monitor.Exit(this);

            return tmpRecTimeH;
        }
        unsafe public uint GetLastVideoRecTimeLow()
        {
            uint tmpRecTimeL;

            Monitor.Enter(this);
            
            tmpRecTimeL = m_lastRecTimeLow;

            Monitor.Exit(this);

            return tmpRecTimeL;

        }

        /// <summary>
        /// Only the finalizer path calls Finalize, which is empty, so Dispose(true) releases
        /// nothing here.
        /// </summary>
        protected virtual void Dispose(bool disposing)
        {
            if (!disposing)
            {
                Finalize();
            }
          
        }

        public void Dispose()
        {
            this.Dispose(true);
            GC.SuppressFinalize(this);
        }

    }

    public class XnsReqData
    {
        /// <summary>
        /// m_tRegTime is stamped when the object is built, so any age computed from it counts from
        /// construction.
        /// </summary>
        public XnsReqData()
        {
            m_nSeqID = 0;
            m_tRegTime = Win32API.GetTickCount();
        }
        public uint m_nSeqID;      //UI에 Request보낼때 사용할 시퀀스 아이디 
        public uint m_nXnsCmd;     //수행중인 명령 구분 
        public RequestObj m_ReqObj;  //수행중인 명령정보(명령 요청 정보 or 완료된 명령 정보) 
        public uint m_tRegTime;    //등록 시각(TickCount)
    }
}
