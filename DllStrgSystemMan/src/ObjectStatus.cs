/*
 * Holds one object's event state as plain public uint fields: an ID, an event duration, values for
 * several event kinds, eight alarm entries and an IV event type. The constructor sets these to
 * zero and allocates the alarm array.
 */
using CommonLib;
using CommonLib.Units;
using CommonLib.Control;

namespace DllStrgSystemMan
{
    #region entity_class
    class ObjectStatus 
    {
        public uint m_nUID;
        public uint m_nEventDuration;
        public uint m_nMotionEventTime;
        public uint m_nAudioDetectionTime;
        public uint m_nVideoLossEventTime;
        /// <summary>
        /// The constructor gives this array exactly eight slots, so valid indexes run from 0 to 7.
        /// </summary>
        public uint[] m_arAlarmEventTime;

        public uint m_nIVEventTime;
        public uint m_nFaceDetectionOccurEventTime;
        public uint m_nDefocusedEventTime;
        public uint m_nDigitalAutoTrackingEventTime;

        public uint m_nIVEventType;

        /// <summary>
        /// m_nUID and m_nIVEventTime are not assigned here, but as uint fields they still start at
        /// zero.
        /// </summary>
        public ObjectStatus()
        {
            m_nEventDuration = 0;
            m_nMotionEventTime = 0;
            m_nAudioDetectionTime = 0;
            m_nVideoLossEventTime = 0;
            m_nFaceDetectionOccurEventTime = 0;
            m_nDefocusedEventTime = 0;
            m_nDigitalAutoTrackingEventTime = 0;

            m_arAlarmEventTime = new uint[8];
            for (int n = 0; n < 8; n++)
            {
                m_arAlarmEventTime[n] = 0;
            }

            m_nIVEventType = 0;

        }
    }
    #endregion
}
