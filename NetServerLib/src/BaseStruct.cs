/*
 * Declares shared network-server types: session callbacks, a protocol selector and a packed media
 * header for marshaling to and from an unmanaged byte layout.
 */
using System;
using System.Runtime.InteropServices;
using CommonLib;

namespace NetServerLib
{
    /// <summary>
    /// Session callbacks: adding takes the session object, while deleting and ID generation work
    /// with 32-bit session IDs.
    /// </summary>
    public delegate void Dele_AddSession(BaseSession session);
    public delegate void Dele_DeleteSession(UInt32 nSessID);
    public delegate UInt32 Dele_GetNextSessionID();

    public enum PROTOCOL_TYPE
    {
        NONE = 0,
        TCP = 1,
        UDP = 2,
        UDP_MULTICAST = 3,
        TCP_SSL = 4,
    }

    /// <summary>
    /// Pack = 1 removes padding, so fields sit back to back in declaration order; reordering or
    /// retyping any field changes the marshaled layout.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    public struct MEDIA_OBJECT_HEADER
    {
        /// <summary>
        /// Marshaled as exactly ten inline bytes.
        /// </summary>
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 10)]
        public Byte[] m_aWVNP_OID;
        /// <summary>
        /// Boolean fields marshal by default as four-byte values, not one byte.
        /// </summary>
        public Boolean m_bCovert;
        public Boolean m_bUseGOP;
        public long m_i64Time;
        public Int32 m_nBits;
        public Int32 m_nChannel;
        public CODEC_TYPE m_nCodecType;
        public Int32 m_nFrameRate;
        public UInt32 m_nFrameSequence;
        public FRAME_TYPE m_nFrameType;
        public Int32 m_nHeight;
        public UInt32 m_nMediaCtrlID;
        public UInt32 m_nMediaID;
        public MEDIA_TYPE m_nMediaType;
        public METADATA_TYPE m_nMetadataType;
        public CLIENT_PROTOCOL_TYPE m_nPtclType;
        public UInt32 m_nRecTimeHigh;
        public UInt32 m_nRecTimeLow;
        public Int32 m_nSampling;
        public Int32 m_nSpeed;
        public STREAM_TYPE m_nStreamType;
        public UInt32 m_nUID;
        public Int32 m_nWidth;
        public Int32 m_nMetadataLength;
        public Int32 m_nFrameLength;
    };
}
