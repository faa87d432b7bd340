namespace CommonLib
{
    /// <summary>Fixed network, account and timing values shared by the parts.</summary>
    public static class DEF_NETWORK
    {
        /// <summary>The port the log manager listens on for log lines.</summary>
        public const int DEFAULT_LOG_PORT = 47100;
        public const string DEFAULT_MULTICAST_ADDRESS = "239.255.47.1";
        /// <summary>Heartbeat period in milliseconds; a session is dropped after ten of them pass silently.</summary>
        public const int HEARTBEAT_TIME = 1000;
        public const int PEER_ADDRESS_COUNT = 4;
        public const uint LOCAL_STORAGE_UID = 1;
        public const uint DEFAULT_ADMIN_UID = 2;
        public const string DEFAULT_PASSWORD = "admin";
        /// <summary>The stand-in database has no password, so there is nothing to hide here.</summary>
        public const string DATABASE_ENCRYPTED_PASSWORD = "";
    }

    /// <summary>Debug levels passed to NVRUtil.OutputDebugString.</summary>
    public static class DEFDebug
    {
        public const int DEBUG_LEVEL_ERR = 2;
    }

    public static class TRACE_LEVEL
    {
        public const int ERROR = 2;
        public const int SUCCESS = 3;
    }

    public static class MSG_LEVEL
    {
        public const int MSG_ERROR = 2;
    }

    public enum PRINT_LEVEL
    {
        LEV_ERROR = 2,
    }
}

namespace CommonUtil
{
    public static class Win32API
    {
        /// <summary>Milliseconds since the system started, wrapping after about 49.7 days.</summary>
        public static uint GetTickCount()
        {
            return (uint)System.Environment.TickCount64;
        }

        /// <summary>Milliseconds from tStart to tEnd, across one wrap of the tick counter.</summary>
        public static uint GetTickDiff(uint tStart, uint tEnd)
        {
            return unchecked(tEnd - tStart);
        }
    }
}
