using System;
using System.IO;
using System.Runtime.InteropServices;
using System.Runtime.Serialization.Formatters.Binary;

namespace NetServerLib
{
    /// <summary>
    /// Objects to bytes and back with the binary formatter the [Serializable] types are made for,
    /// and the VNP frame rule.
    /// </summary>
    public static class ObjectConvert
    {
        /// <summary>What a media session carries; NONE is no type.</summary>
        public enum MEDIA_SESSION_TYPE
        {
            NONE = 0,
            VIDEO = 1,
            AUDIO = 2,
            METADATA = 3,
        }

        public static byte[] ObjectToBytes(object obj)
        {
            BinaryFormatter formatter = new BinaryFormatter();
            using (MemoryStream stream = new MemoryStream())
            {
                formatter.Serialize(stream, obj);
                return stream.ToArray();
            }
        }

        /// <summary>The object in buffer[nOffset..nOffset+nLength), or null when it is not one.</summary>
        public static object BytesToObject(byte[] buffer, int nOffset, int nLength)
        {
            try
            {
                BinaryFormatter formatter = new BinaryFormatter();
                using (MemoryStream stream = new MemoryStream(buffer, nOffset, nLength))
                {
                    return formatter.Deserialize(stream);
                }
            }
            catch (Exception)
            {
                return null;
            }
        }

        /// <summary>
        /// A frame is a VNP_HEADER plus PayloadLength payload bytes. False while the header is short,
        /// the delimiter is wrong, the payload is over MAX_PAYLOAD or not all in (the buffer is
        /// grown to hold it);
        /// true with PacketLength set when the whole frame is in.
        /// </summary>
        public static bool CheckRecvPacket(RecvPacket packet)
        {
            int nHeaderSize = Marshal.SizeOf(typeof(VNP_HEADER));

            if (packet.RecvLength < nHeaderSize)
            {
                return false;
            }

            IntPtr pHeader = Marshal.AllocHGlobal(nHeaderSize);
            Marshal.Copy(packet.Buffer, 0, pHeader, nHeaderSize);
            VNP_HEADER header = (VNP_HEADER)Marshal.PtrToStructure(pHeader, typeof(VNP_HEADER));
            Marshal.FreeHGlobal(pHeader);

            if (header.delimeter[0] != 'V' || header.delimeter[1] != 'N' || header.delimeter[2] != 'P')
            {
                return false;
            }

            if (header.PayloadLength > VNP_HEADER.MAX_PAYLOAD)
                return false;

            int nFrameLength = nHeaderSize + (int)header.PayloadLength;
            if (packet.RecvLength < nFrameLength)
            {
                if (packet.Length < nFrameLength)
                    packet.Length = nFrameLength;
                return false;
            }

            packet.PacketLength = nFrameLength;
            return true;
        }
    }
}
