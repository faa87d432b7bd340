using System;

namespace CommonLib.Units
{
    /// <summary>A bookmark on a camera's recording, times as time_t.</summary>
    [Serializable]
    public class Bookmark : Unit
    {
        public uint m_nCameraUID;
        public string m_strCameraOID;
        public uint m_nStartTime;
        public uint m_nEndTime;
        public uint m_nCreatedDate;
        public int m_nOverlapTrackID;
        public uint m_nLockingFlag;

        public Bookmark()
        {
            m_strCameraOID = "";
        }
    }

    /// <summary>Bookmarks of one camera and overlap track within a time range.</summary>
    [Serializable]
    public class BookmarkQuery : BaseObj
    {
        public string m_strCameraOID;
        public uint m_nStartTime;
        public uint m_nEndTime;
        public int m_nOverlapTrackID;

        public BookmarkQuery()
        {
            m_strCameraOID = "";
        }
    }
}
