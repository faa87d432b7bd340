/*
 * Runs one media link to the record service, tagged with a session type that is fixed at
 * construction and may not be NONE. Frames are a VNP_HEADER plus PayloadLength bytes, and
 * IsDoneRecvPacket decides when one is complete. Type 4 frames carry a MEDIA_OBJECT_HEADER
 * followed by the frame bytes and then the metadata bytes. OnReceived unpacks them into a MediaObj
 * for StrgRecordMan.OnReceive_MediaObject, and Send builds the same layout from a MediaObj. Type 2
 * frames carry serialized objects; only ReqMediaType is answered, sent back with this session's
 * type filled in.
 */
using System;
using System.Collections.Generic;

using System.Net.Sockets;
using System.Runtime.InteropServices;

using NetServerLib;
using CommonLib;
using CommonUtil;
using CommonLib.Control;
using CommonLib.IManager;
using CommonLib.Network;

namespace DllStrgRecordMan
{
    public class MediaSession : RecordSession
    {
        /// <summary>
        /// Session type reported to the peer in ReqMediaType replies; the constructor never leaves
        /// it NONE, though the setter accepts any value.
        /// </summary>
        private ObjectConvert.MEDIA_SESSION_TYPE m_sessType = ObjectConvert.MEDIA_SESSION_TYPE.NONE;
        public ObjectConvert.MEDIA_SESSION_TYPE MediaSessType
        {
            get { return m_sessType; }
            set { m_sessType = value; }
        }
        
        /// <summary>
        /// Tick count of the last received frame or successful connect; read by IsExpiredHeartBeat.
        /// </summary>
        private UInt32 m_tHeartbeat = 0;

        public MediaSession(BaseMan baseMan, ObjectConvert.MEDIA_SESSION_TYPE type)
            : base(baseMan)
        {
            // A NONE type is rejected with MediaTypeException, so every constructed session has a
            // type to report.
            if (type == ObjectConvert.MEDIA_SESSION_TYPE.NONE)
            {
                throw new MediaTypeException(String.Format("MediaSessType is None. Please set another value."));
            }

            m_sessType = type;
        }

        ~MediaSession(){}

        public override void OnConnected(int nErrCode, object state)
        {
            if (CheckConnect(nErrCode, state))
            {
                // 262144 bytes (256 KiB) per socket buffer, twice the control session's size.
                nSendSockBufferSize = 262144;
                nRecvSockBufferSize = 262144;
                // A new link starts its heartbeat now, not at the last frame of the link before.
                m_tHeartbeat = GetTickCount();

                NVRUtil.OutputDebugString(4,
                    this, 
                    "--------------------- MediaSession Connected.");
            }
        }

        public override void OnReceived(RecvPacket packet)
        {
            int nHeaderSize = Marshal.SizeOf(typeof(VNP_HEADER));
            int nMediaHeaderSize = Marshal.SizeOf(typeof(MEDIA_OBJECT_HEADER));
            IntPtr pHeader = Marshal.AllocHGlobal(nHeaderSize);

            Marshal.Copy(packet.Buffer, 0, pHeader, nHeaderSize);

            VNP_HEADER header = (VNP_HEADER)Marshal.PtrToStructure(pHeader, typeof(VNP_HEADER));
            Marshal.FreeHGlobal(pHeader);

            // Stamped before the type is checked, so any frame counts as traffic, including frames
            // dropped below.
            m_tHeartbeat = GetTickCount();

            // Type 4 layout after the VNP header: MEDIA_OBJECT_HEADER, then m_nFrameLength frame
            // bytes, then m_nMetadataLength metadata bytes.
            if (header.type == 4)
            {
                // Bytes left after both headers; a negative value means the media header itself is
                // incomplete, and the frame is dropped.
                int nAvailable = packet.RecvLength - nHeaderSize - nMediaHeaderSize;
                if (nAvailable < 0)
                {
                    return;
                }

                IntPtr pMediaHeader = Marshal.AllocHGlobal(nMediaHeaderSize);
                Marshal.Copy(packet.Buffer, nHeaderSize, pMediaHeader, nMediaHeaderSize);

                MEDIA_OBJECT_HEADER objHeader = (MEDIA_OBJECT_HEADER)Marshal.PtrToStructure(pMediaHeader, typeof(MEDIA_OBJECT_HEADER));
                Marshal.FreeHGlobal(pMediaHeader);

                long nFrameLength = objHeader.m_nFrameLength;
                long nMetadataLength = objHeader.m_nMetadataLength;
                // Both lengths must be non-negative and must fit together in the bytes left.
                // Example: with 1000 bytes available, a 900-byte frame leaves 100, so a metadata
                // length of 150 drops the frame.
                if (nFrameLength < 0 || nMetadataLength < 0 ||
                    nFrameLength > nAvailable ||
                    nMetadataLength > nAvailable - nFrameLength)
                {
                    return;
                }

                MediaObj mediaObj = new MediaObj();
                // The OID array is ten bytes, the same size Send allocates for the header's
                // m_aWVNP_OID.
                mediaObj.m_aOID = new byte[10];

                Buffer.BlockCopy(objHeader.m_aWVNP_OID, 0, mediaObj.m_aOID, 0, objHeader.m_aWVNP_OID.Length);

                mediaObj.m_bCovert = objHeader.m_bCovert;
                mediaObj.m_bUseGOP = objHeader.m_bUseGOP;
                mediaObj.m_i64Time = objHeader.m_i64Time;
                mediaObj.m_nBits = objHeader.m_nBits;
                mediaObj.m_nChannel = objHeader.m_nChannel;
                mediaObj.m_nCodecType = objHeader.m_nCodecType;
                mediaObj.m_nFrameRate = objHeader.m_nFrameRate;
                mediaObj.m_nFrameSequence = objHeader.m_nFrameSequence;
                mediaObj.m_nFrameType = objHeader.m_nFrameType;
                mediaObj.m_nHeight = objHeader.m_nHeight;
                mediaObj.m_nMediaCtrlID = objHeader.m_nMediaCtrlID;
                mediaObj.m_nMediaID = objHeader.m_nMediaID;
                mediaObj.m_nMediaType = objHeader.m_nMediaType;
                mediaObj.m_nMetadataType = objHeader.m_nMetadataType;
                mediaObj.m_nPtclType = objHeader.m_nPtclType;
                mediaObj.m_nRecTimeHigh = objHeader.m_nRecTimeHigh;
                mediaObj.m_nRecTimeLow = objHeader.m_nRecTimeLow;
                mediaObj.m_nSampling = objHeader.m_nSampling;
                mediaObj.m_nSpeed = objHeader.m_nSpeed;
                mediaObj.m_nStreamType = objHeader.m_nStreamType;
                mediaObj.m_nUID = objHeader.m_nUID;
                mediaObj.m_nWidth = objHeader.m_nWidth;

                // The frame becomes the single entry of m_lstFrameData; Send reads only the first
                // entry, so the two directions match.
                if (objHeader.m_nFrameLength > 0)
                {
                    if (mediaObj.m_lstFrameData == null)
                    {
                        mediaObj.m_lstFrameData = new List<byte[]>();
                    }

                    byte[] frameData = new byte[objHeader.m_nFrameLength];
                    Buffer.BlockCopy(packet.Buffer, nHeaderSize + nMediaHeaderSize, frameData, 0, objHeader.m_nFrameLength);
                    mediaObj.m_lstFrameData.Add(frameData);
                }

                if (objHeader.m_nMetadataLength > 0)
                {
                    mediaObj.m_btMetaData = new byte[objHeader.m_nMetadataLength];
                    // Metadata starts right after the frame bytes: header size plus media header
                    // size plus frame length.
                    Buffer.BlockCopy(
                        packet.Buffer,
                        nHeaderSize + nMediaHeaderSize + objHeader.m_nFrameLength,
                        mediaObj.m_btMetaData,
                        0,
                        objHeader.m_nMetadataLength);
                }

                // With no record manager attached, the parsed object is discarded.
                if (RecordMan != null)
                {
                    ((StrgRecordMan)RecordMan).OnReceive_MediaObject(mediaObj);
                }
            }
            else if (header.type == 2)
            {
                BaseObj obj;
                // As on the control link, the byte count is all received bytes after the header.
                if ((obj = ObjectConvert.BytesToObject(packet.Buffer, nHeaderSize, packet.RecvLength - nHeaderSize) as BaseObj) != null)
                {
                    // The type match is exact, so a subclass of ReqMediaType is not answered; the
                    // same object is returned with MediaSessType set.
                    if(obj.GetType() == typeof(ReqMediaType))
                    {
                        NVRUtil.OutputDebugString(4,
                        this, String.Format("---------------- Send MediaSession Type : [{0}]", m_sessType));
                        ReqMediaType reqObj = obj as ReqMediaType;
                        if (reqObj != null)
                        {
                            reqObj.MediaSessType = m_sessType;
                            // The reply goes through Send's non-media branch, so it travels as a
                            // type 2 serialized object.
                            Send(reqObj);
                        }
                    }
                }
            }
        }

        public override void OnBlockSendBuffer()
        {
        }

        /// <summary>
        /// Frame boundary check: a frame is the header plus PayloadLength payload bytes. Returns false
        /// to keep receiving more data.
        /// </summary>
        protected override bool IsDoneRecvPacket(RecvPacket packet)
        {
            int nHeaderSize = Marshal.SizeOf(typeof(VNP_HEADER));

            if (packet.RecvLength < nHeaderSize)
            {
                //-- Not enough HEADER
                return false;
            }

            try
            {
                IntPtr pHeader = Marshal.AllocHGlobal(nHeaderSize);

                Marshal.Copy(packet.Buffer, 0, pHeader, nHeaderSize);

                VNP_HEADER header = (VNP_HEADER)Marshal.PtrToStructure(pHeader, typeof(VNP_HEADER));
                Marshal.FreeHGlobal(pHeader);

                if (header.delimeter[0] != 'V' || header.delimeter[1] != 'N' || header.delimeter[2] != 'P')
                {
                    //-- Delimeter is Wrong
                    return false;
                }

                // The receive buffer is grown to fit the whole frame before waiting for more bytes,
                // up to MAX_PAYLOAD; a longer one is not framed, and the session ends the link once
                // its buffer is full.
                if (header.PayloadLength > VNP_HEADER.MAX_PAYLOAD)
                    return false;

                // Example: a 100-byte payload with the header plus 40 bytes received raises Length
                // to header plus 100, and false is returned until the other 60 bytes arrive.
                if (packet.RecvLength < (nHeaderSize + (int)header.PayloadLength))
                {
                    if (packet.Length < (nHeaderSize + (int)header.PayloadLength))
                        packet.Length = nHeaderSize + (int)header.PayloadLength;

                    //-- Not enough OBJECT
                    return false;
                }

                // PacketLength ends this frame; any bytes past it belong to the next one.
                packet.PacketLength = nHeaderSize + (int)header.PayloadLength; //-- DONE
                return true;
            }
            catch (Exception)
            {
                // A failure while reading the header counts as not yet complete.
                return false;
            }
        }

        /// <summary>
        /// Returns the base send's result unchanged, whereas ControlSession.Send reduces it to a
        /// bool.
        /// </summary>
        public int Send(BaseObj baseObj)
        {
            int nHeaderSize = Marshal.SizeOf(typeof(VNP_HEADER));
            int nMediaHeaderSize = Marshal.SizeOf(typeof(MEDIA_OBJECT_HEADER));
            byte[] pBuffer = null;

            VNP_HEADER header = new VNP_HEADER();
            header.majorversion = 1;
            header.minorversion = 0;

            // Media objects go out as type 4 with the binary media header; everything else is
            // serialized as type 2.
            if (baseObj is MediaObj)
            {
                MediaObj mediaObj = baseObj as MediaObj;

                MEDIA_OBJECT_HEADER objHeader = new MEDIA_OBJECT_HEADER();
                // mediaObj.m_aOID must exist and hold at most ten bytes to fit this array.
                objHeader.m_aWVNP_OID = new byte[10];
                Buffer.BlockCopy(
                    mediaObj.m_aOID,
                    0,
                    objHeader.m_aWVNP_OID,
                    0,
                    mediaObj.m_aOID.Length);

                objHeader.m_bCovert = mediaObj.m_bCovert;
                objHeader.m_bUseGOP = mediaObj.m_bUseGOP;
                objHeader.m_i64Time = mediaObj.m_i64Time;
                objHeader.m_nBits = mediaObj.m_nBits;
                objHeader.m_nChannel = mediaObj.m_nChannel;
                objHeader.m_nCodecType = mediaObj.m_nCodecType;
                objHeader.m_nFrameRate = mediaObj.m_nFrameRate;
                objHeader.m_nFrameSequence = mediaObj.m_nFrameSequence;
                objHeader.m_nFrameType = mediaObj.m_nFrameType;
                objHeader.m_nHeight = mediaObj.m_nHeight;
                objHeader.m_nMediaCtrlID = mediaObj.m_nMediaCtrlID;
                objHeader.m_nMediaID = mediaObj.m_nMediaID;
                objHeader.m_nMediaType = mediaObj.m_nMediaType;
                objHeader.m_nMetadataType = mediaObj.m_nMetadataType;
                objHeader.m_nPtclType = mediaObj.m_nPtclType;
                objHeader.m_nRecTimeHigh = mediaObj.m_nRecTimeHigh;
                objHeader.m_nRecTimeLow = mediaObj.m_nRecTimeLow;
                objHeader.m_nSampling = mediaObj.m_nSampling;
                objHeader.m_nSpeed = mediaObj.m_nSpeed;
                objHeader.m_nStreamType = mediaObj.m_nStreamType;
                objHeader.m_nUID = mediaObj.m_nUID;
                objHeader.m_nWidth = mediaObj.m_nWidth;
                // m_lstFrameData must not be null, and only its first entry is sent; null metadata
                // is sent as length 0.
                objHeader.m_nFrameLength = mediaObj.m_lstFrameData.Count > 0 ? mediaObj.m_lstFrameData[0].Length : 0;
                objHeader.m_nMetadataLength = mediaObj.m_btMetaData != null ? mediaObj.m_btMetaData.Length : 0;

                header.type = 4;
                // Example: a 5000-byte frame with 200 bytes of metadata gives a payload of the
                // media header size plus 5200.
                header.PayloadLength = (UInt32)(nMediaHeaderSize + objHeader.m_nFrameLength + objHeader.m_nMetadataLength);

                pBuffer = new byte[nHeaderSize + header.PayloadLength];

                // Both headers are marshalled through unmanaged memory to get their bytes, then
                // written back to back: the VNP header at offset 0 and the media header right
                // after it.
                IntPtr pHeaderPtr = Marshal.AllocHGlobal(nHeaderSize);
                Marshal.StructureToPtr(header, pHeaderPtr, false);
                Marshal.Copy(pHeaderPtr, pBuffer, 0, nHeaderSize);
                Marshal.FreeHGlobal(pHeaderPtr);

                IntPtr pMediaHeaderPtr = Marshal.AllocHGlobal(nMediaHeaderSize);
                Marshal.StructureToPtr(objHeader, pMediaHeaderPtr, false);
                Marshal.Copy(pMediaHeaderPtr, pBuffer, nHeaderSize, nMediaHeaderSize);
                Marshal.FreeHGlobal(pMediaHeaderPtr);

                // Frame and metadata follow in the order OnReceived reads them: frame first,
                // metadata after it.
                if (objHeader.m_nFrameLength > 0)
                {
                    Buffer.BlockCopy(mediaObj.m_lstFrameData[0], 0,
                        pBuffer, nHeaderSize + nMediaHeaderSize, objHeader.m_nFrameLength);
                }

                if (objHeader.m_nMetadataLength > 0)
                {
                    Buffer.BlockCopy(mediaObj.m_btMetaData, 0,
                        pBuffer, nHeaderSize + nMediaHeaderSize + objHeader.m_nFrameLength, 
                        objHeader.m_nMetadataLength);
                }
            
            }
            else
            {
                byte[] sendBuffer = ObjectConvert.ObjectToBytes(baseObj);
                
                // Non-media objects use type 2, the type OnReceived deserializes.
                header.type = 2;
                header.PayloadLength = (UInt32)sendBuffer.Length;

                pBuffer = new byte[nHeaderSize + sendBuffer.Length];

                IntPtr pHeaderPtr = Marshal.AllocHGlobal(nHeaderSize);
                Marshal.StructureToPtr(header, pHeaderPtr, false);
                Marshal.Copy(pHeaderPtr, pBuffer, 0, nHeaderSize);
                Marshal.FreeHGlobal(pHeaderPtr);

                Buffer.BlockCopy(sendBuffer, 0, pBuffer, nHeaderSize, sendBuffer.Length);
            }

            SendPacket sendPacket = new SendPacket(this.Client, pBuffer);

            return base.Send(sendPacket);
        }

        public override void OnSent(SendPacket packet)
        {

        }

        public bool IsExpiredHeartBeat()
        {
            UInt32 tCurMSec = GetTickCount();
            UInt32 tGap = Win32API.GetTickDiff(m_tHeartbeat, tCurMSec);

            // Expired only while connected and when the gap from Win32API.GetTickDiff exceeds ten
            // times DEF_NETWORK.HEARTBEAT_TIME.
            if (this.IsConnected &&
                tGap > (UInt32)DEF_NETWORK.HEARTBEAT_TIME * 10)
            {
                NVRUtil.OutputDebugString(1,
                        this, String.Format("[ERROR] RecordServiceHeartBeat is EXPIRED. Gap[{0}] HeartBeat[{1}] Cur[{2}]",
                        tGap, m_tHeartbeat, tCurMSec));

                return true;
            }

            return false;
        }
    }
}
