/*
 * Turns a camera timestamp into a recording time split into whole seconds and milliseconds, under
 * the session's monitor so concurrent frames share one anchor. The anchor (start second, start
 * timestamp, calibration offset) is reset on a newer replay sequence, a timestamp going backwards,
 * or a predicted time 2000 ms or more from the arrival second. Otherwise, every DIFF_CHECK_PERIOD
 * seconds the drift is folded into the calibration offset.
 */
using System;
using System.Threading;
using CommonLib;
using CommonLib.Control;

namespace DllMediaMan
{
    partial class MediaSession
    {
        /// <summary>
        /// Recording time of a frame from its camera timestamp (ms), as CalibrateRecTimeMeta does:
        /// the timestamp's step from an anchor second taken at nRecTime (the second the frame came
        /// in), corrected for drift every DIFF_CHECK_PERIOD seconds. A frame of an older replay
        /// sequence is dropped (false).
        /// </summary>
        public bool CalibrateRecTime(uint nRecTime, uint nTimeStamp, ref uint nRecTimeHigh, ref uint nRecTimeLow, uint uid, MEDIA_TYPE mediaType, uint replaySequencePre, uint replaySequence, bool bReset)
        {
            Monitor.Enter(this);

            // A frame of an older replay sequence leaves the anchor as it is, and the monitor must
            // be released on this early return.
            if (replaySequence < replaySequencePre)
            {
                m_nReplaySequenceDropCnt++;
                m_bReplaySequenceErr = true;
                Monitor.Exit(this);
                return false;
            }
            if (replaySequence > replaySequencePre)
            {
                m_nReplaySequenceSkipCnt++;
                bReset = true;
            }
            if (m_nStartRecTime != 0 && nTimeStamp < m_nLastTimeStamp)
            {
                m_bTimeReverse = true;
                m_nTimeReverseCnt++;
                bReset = true;
            }

            // Example: start second 100, start stamp 5000, offset 0 and stamp 6500 give 101500 ms;
            // arriving in second 101, nDiff is -500, inside the 2000 ms window.
            long nTmpRecTime = (long)m_nStartRecTime * 1000 + (long)nTimeStamp - (long)m_nStartTimeStamp + (long)m_nCalibrationValue;
            long nDiff = (long)nRecTime * 1000 - nTmpRecTime;
            if (!bReset && m_nStartRecTime != 0 && (nDiff >= 2000 || nDiff <= -2000))
            {
                m_nTimeLongDelayCnt++;
                NVRUtil.OutputDebugString(4, this, string.Format("MediaSession::CalibrateRecTime() : UID {0} {1} off by {2} ms", uid, mediaType, nDiff));
                bReset = true;
            }

            // A reset anchors the frame at the start of its arrival second, so its millisecond
            // part is 0.
            if (bReset || m_nStartRecTime == 0)
            {
                m_nStartRecTime = nRecTime;
                m_nStartTimeStamp = nTimeStamp;
                m_nCalibrationValue = 0;
                m_nLastCheckRecTime = nRecTime;
                nTmpRecTime = (long)nRecTime * 1000;
            }
            else if (nRecTime - m_nLastCheckRecTime >= DIFF_CHECK_PERIOD)
            {
                // Adding nDiff makes this frame's time exactly nRecTime * 1000, and later frames
                // carry the same correction.
                m_nCalibrationValue += (int)nDiff;
                m_nLastCheckRecTime = nRecTime;
                nTmpRecTime += nDiff;
            }

            // Example: 101500 ms gives high 101 and low 500.
            nRecTimeHigh = (uint)(nTmpRecTime / 1000);
            nRecTimeLow = (uint)(nTmpRecTime - ((long)nRecTimeHigh * 1000));

            m_nLastTimeStamp = nTimeStamp;
            m_nLastRSTime = nRecTime;
            if (mediaType == MEDIA_TYPE.AUDIO)
            {
                m_nAudioCnt++;
            }

            Monitor.Exit(this);

            return true;
        }
    }
}
