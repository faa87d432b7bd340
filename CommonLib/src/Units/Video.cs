/*
 * Holds one camera video stream as a Unit: a 10-byte OID, capability values and codec information,
 * which the constructor fills with an empty list and token.
 */
using System;
using System.Collections.Generic;
using CommonLib.Control;

namespace CommonLib.Units
{
    /// <summary>A video stream of a camera with its capabilities and codec information.</summary>
    [Serializable]
    public class Video : Unit
    {
        public byte[] m_byteOID;
        public UNIT_CAP m_nUnitCap;
        public int m_nResolutionCap;
        public int m_nFrameRateCap;
        public int m_nQualityCap;
        public VideoGetInfo m_VideoGetInfo;

        public Video()
        {
            m_byteOID = new byte[10];
            m_VideoGetInfo = new VideoGetInfo();
            m_VideoGetInfo.m_lstCodecInfo = new List<CodecInfo>();
            m_VideoGetInfo.m_strProfileToken = "";
        }

        public Video Copy()
        {
            // MemberwiseClone is shallow, so the copy shares the same m_byteOID array with the
            // original.
            return (Video)this.MemberwiseClone();
        }
    }
}
