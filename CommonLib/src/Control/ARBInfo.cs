using System;

namespace CommonLib.Control
{
    /// <summary>
    /// An auto-recovery backup record: one camera's disconnection, when it came back and the state
    /// of recovering the recording made meanwhile. m_nUID is the camera's UID, m_nID the record's.
    /// </summary>
    [Serializable]
    public class ARBInfo : BaseObj
    {
        public int m_nID;
        public uint m_nOID;
        public DateTime m_tDisConnTime;
        public DateTime m_tReConnTime;
        public uint m_nCameraStatus;
        public uint m_nProcStatus;
        public uint m_nExcepStatus;
        public uint m_nVideoSourceUID;
        public uint m_nReConnT;
        public int m_nTrackID;
        public bool m_bIsDSTOn;
        public bool m_bIsDSTOverlap;
    }
}
