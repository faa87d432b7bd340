using System;

namespace CommonLib.Control
{
    /// <summary>A network (NAS) disk of a storage server with its share and Windows accounts.</summary>
    [Serializable]
    public class NetworkDiskInfo : DiskInfo
    {
        public string nas_path;
        public string nas_id;
        public string nas_pw;
        public string windows_id;
        public string windows_pw;
        public int retry_time;
        public int retry_count;

        public NetworkDiskInfo()
        {
            m_nDriveType = DRIVE_TYPE.NETWORK_DRIVE;
            m_strName = "";
            nas_path = "";
            nas_id = "";
            nas_pw = "";
            windows_id = "";
            windows_pw = "";
        }
    }
}
