using System;
using System.Runtime.InteropServices;
using CommonLib;

namespace NetServerLib
{
    public enum SESSION_STAT
    {
        STAT_INIT = 0,
        STAT_CONNECTING = 1,
        STAT_CONNECTED = 2,
        STAT_DISCONNECTING = 3,
        STAT_DISCONNECTED = 4,
    }

    /// <summary>
    /// Frame header: "VNP", versions, frame type (2 serialized object, 4 media) and the length of the
    /// payload that follows. Pack = 1: 10 bytes on the wire.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    public struct VNP_HEADER
    {
        /// <summary>The largest payload a frame may declare; a longer one is not framed.</summary>
        public const UInt32 MAX_PAYLOAD = 16 * 1024 * 1024;

        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 3)]
        public byte[] delimeter;
        public byte majorversion;
        public byte minorversion;
        public byte type;
        public UInt32 PayloadLength;

        public VNP_HEADER()
        {
            delimeter = new byte[] { (byte)'V', (byte)'N', (byte)'P' };
            majorversion = 0;
            minorversion = 0;
            type = 0;
            PayloadLength = 0;
        }
    }

    /// <summary>The record service asks a media session its type; the session answers with it filled in.</summary>
    [Serializable]
    public class ReqMediaType : BaseObj
    {
        private ObjectConvert.MEDIA_SESSION_TYPE m_nMediaSessType = ObjectConvert.MEDIA_SESSION_TYPE.NONE;

        public ObjectConvert.MEDIA_SESSION_TYPE MediaSessType
        {
            get { return m_nMediaSessType; }
            set { m_nMediaSessType = value; }
        }
    }

    public class MediaTypeException : Exception
    {
        public MediaTypeException(string strMessage)
            : base(strMessage)
        {
        }
    }
}
