// Stand-in for the record service's side of a storage link (control or media session): reads
// and writes VNP frames with NetServerLib's BaseSession and ObjectConvert.
using System;
using System.Runtime.InteropServices;

using CommonLib;
using NetServerLib;

namespace RecordService
{
    /// <summary>One accepted session of the record service stand-in.</summary>
    public class ServiceSession : BaseSession
    {
        private RecordServer m_Server;
        public bool m_bMedia;
        /// <summary>The type the media session announced; NONE until it answered ReqMediaType.</summary>
        public ObjectConvert.MEDIA_SESSION_TYPE m_nMediaSessType = ObjectConvert.MEDIA_SESSION_TYPE.NONE;

        public ServiceSession(RecordServer server, bool bMedia)
        {
            m_Server = server;
            m_bMedia = bMedia;
        }

        protected override bool IsDoneRecvPacket(RecvPacket packet)
        {
            return ObjectConvert.CheckRecvPacket(packet);
        }

        public override void OnReceived(RecvPacket packet)
        {
            int nHeaderSize = Marshal.SizeOf(typeof(VNP_HEADER));
            VNP_HEADER header = BytesToStruct<VNP_HEADER>(packet.Buffer, 0);

            if (header.type == 2)
            {
                BaseObj obj = ObjectConvert.BytesToObject(packet.Buffer, nHeaderSize, packet.RecvLength - nHeaderSize) as BaseObj;
                if (obj != null)
                    m_Server.OnControlObject(this, obj);
            }
            else if (header.type == 4)
            {
                int nMediaHeaderSize = Marshal.SizeOf(typeof(MEDIA_OBJECT_HEADER));
                int nAvailable = packet.RecvLength - nHeaderSize - nMediaHeaderSize;
                if (nAvailable < 0)
                    return;

                KeptMedia media = new KeptMedia();
                media.m_nSessType = m_nMediaSessType;
                media.m_Header = BytesToStruct<MEDIA_OBJECT_HEADER>(packet.Buffer, nHeaderSize);
                if (media.m_Header.m_nFrameLength < 0 || media.m_Header.m_nMetadataLength < 0 ||
                    (long)media.m_Header.m_nFrameLength + media.m_Header.m_nMetadataLength > nAvailable)
                    return;

                media.m_btFrame = new byte[media.m_Header.m_nFrameLength];
                Buffer.BlockCopy(packet.Buffer, nHeaderSize + nMediaHeaderSize, media.m_btFrame, 0, media.m_btFrame.Length);
                media.m_btMetaData = new byte[media.m_Header.m_nMetadataLength];
                Buffer.BlockCopy(packet.Buffer, nHeaderSize + nMediaHeaderSize + media.m_btFrame.Length, media.m_btMetaData, 0, media.m_btMetaData.Length);
                m_Server.OnMediaFrame(this, media);
            }
        }

        public override void OnDisConnected()
        {
            m_Server.OnSessionClosed(this);
        }

        public int Send(BaseObj obj)
        {
            return SendFrame(2, ObjectConvert.ObjectToBytes(obj));
        }

        /// <summary>Sends a media frame: media header, frame bytes, metadata.</summary>
        public int SendMedia(MEDIA_OBJECT_HEADER mediaHeader, byte[] btFrame, byte[] btMetaData)
        {
            mediaHeader.m_nFrameLength = btFrame.Length;
            mediaHeader.m_nMetadataLength = btMetaData.Length;
            byte[] btHeader = StructToBytes(mediaHeader);
            byte[] payload = new byte[btHeader.Length + btFrame.Length + btMetaData.Length];
            Buffer.BlockCopy(btHeader, 0, payload, 0, btHeader.Length);
            Buffer.BlockCopy(btFrame, 0, payload, btHeader.Length, btFrame.Length);
            Buffer.BlockCopy(btMetaData, 0, payload, btHeader.Length + btFrame.Length, btMetaData.Length);
            return SendFrame(4, payload);
        }

        private int SendFrame(byte type, byte[] payload)
        {
            VNP_HEADER header = new VNP_HEADER();
            header.majorversion = 1;
            header.minorversion = 0;
            header.type = type;
            header.PayloadLength = (UInt32)payload.Length;

            byte[] btHeader = StructToBytes(header);
            byte[] buffer = new byte[btHeader.Length + payload.Length];
            Buffer.BlockCopy(btHeader, 0, buffer, 0, btHeader.Length);
            Buffer.BlockCopy(payload, 0, buffer, btHeader.Length, payload.Length);
            return Send(new SendPacket(this.Client, buffer));
        }

        public static byte[] StructToBytes(object value)
        {
            int nSize = Marshal.SizeOf(value);
            byte[] buffer = new byte[nSize];
            IntPtr ptr = Marshal.AllocHGlobal(nSize);
            Marshal.StructureToPtr(value, ptr, false);
            Marshal.Copy(ptr, buffer, 0, nSize);
            Marshal.FreeHGlobal(ptr);
            return buffer;
        }

        public static T BytesToStruct<T>(byte[] buffer, int nOffset)
        {
            int nSize = Marshal.SizeOf(typeof(T));
            IntPtr ptr = Marshal.AllocHGlobal(nSize);
            Marshal.Copy(buffer, nOffset, ptr, nSize);
            T value = (T)Marshal.PtrToStructure(ptr, typeof(T));
            Marshal.FreeHGlobal(ptr);
            return value;
        }
    }

    /// <summary>A media frame the stand-in received.</summary>
    public class KeptMedia
    {
        public ObjectConvert.MEDIA_SESSION_TYPE m_nSessType;
        public MEDIA_OBJECT_HEADER m_Header;
        public byte[] m_btFrame;
        public byte[] m_btMetaData;
    }
}
