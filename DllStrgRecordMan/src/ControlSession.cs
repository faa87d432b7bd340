/*
 * Runs the control link to the record service: after a successful connect it waits briefly on the
 * record manager's cleanup event, then sends a REC_FIRST_INFO request. Incoming bytes are split
 * into frames of a VNP_HEADER plus PayloadLength bytes. Type 2 payloads are deserialized and
 * handed to StrgRecordMan.OnReceive_ControlObject, and outgoing objects are serialized and wrapped
 * in the same header. Every received frame stamps m_tHeartbeat, which IsExpiredHeartBeat compares
 * with the current tick count so a caller can detect a silent link.
 */
using System;
using System.Net.Sockets;
using System.Runtime.InteropServices;

using NetServerLib;
using CommonLib;
using CommonUtil;
using CommonLib.IManager;
using CommonLib.Control;
using CommonLib.Network;

namespace DllStrgRecordMan
{
    public class ControlSession : RecordSession
    {
        /// <summary>
        /// Tick count of the last received frame or of the last successful connect; zero until
        /// either happens.
        /// </summary>
        private UInt32 m_tHeartbeat = 0;

        public ControlSession(BaseMan baseMan)
            : base(baseMan)
        {
        }

        ~ControlSession()
        {
        }

        public override void OnConnected(int nErrCode, object state)
        {
            if (CheckConnect(nErrCode, state))
            {
                // Both socket buffers are 131072 bytes (128 KiB), half the size the media session
                // uses.
                nSendSockBufferSize = 131072;
                nRecvSockBufferSize = 131072;
                // A new link starts its heartbeat now, not at the last frame of the link before.
                m_tHeartbeat = GetTickCount();

                StrgRecordMan recMan = (StrgRecordMan)RecordMan;
                // Blocks the connect callback for at most 10000 ms on the manager's cleanup event;
                // the request below is sent whether or not the event was signalled in time.
                recMan.bExistCleanUp.WaitOne(10000);

                NVRUtil.OutputDebugString(4,
                    this, "--------------------- ControlSession Connected.");
                
                // The first message on a fresh control link is a REC_FIRST_INFO request, which
                // Send frames as a type 2 object.
                RequestObj reqObj = new RequestObj();
                reqObj.m_nCommand = REQ_TYPE.REC_FIRST_INFO;
                Send(reqObj);
            }
        }

        /// <summary>
        /// Same framing rule as the media channel: header plus PayloadLength payload bytes, with the
        /// buffer grown when the frame is incomplete.
        /// </summary>
        protected override bool IsDoneRecvPacket(RecvPacket packet)
        {
            int nHeaderSize = Marshal.SizeOf(typeof(VNP_HEADER));

            // With fewer bytes than one header, returning false makes the receiver wait for more.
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

                // The first three delimiter bytes must read V, N, P; anything else is not accepted
                // as a frame.
                if (header.delimeter[0] != 'V' || header.delimeter[1] != 'N' || header.delimeter[2] != 'P')
                {
                    //-- Delimeter is Wrong
                    return false;
                }

                if (header.PayloadLength > VNP_HEADER.MAX_PAYLOAD)
                    return false;

                // Example: a 100-byte payload with only the header plus 40 bytes received raises
                // the buffer Length to header plus 100 so the rest fits, and false is returned.
                if (packet.RecvLength < (nHeaderSize + (int)header.PayloadLength))
                {
                    if(packet.Length < (nHeaderSize + (int)header.PayloadLength))
                        packet.Length = nHeaderSize + (int)header.PayloadLength;

                    //-- Not enough OBJECT
                    return false;
                }

                // PacketLength marks where this frame ends within the received bytes.
                packet.PacketLength = nHeaderSize + (int)header.PayloadLength; //-- DONE
                return true;
            }
            catch (Exception)
            {
                // Any failure while reading the header is treated as an incomplete frame.
                return false;
            }
        }

        public override void OnReceived(RecvPacket packet)
        {
            int nHeaderSize = Marshal.SizeOf(typeof(VNP_HEADER));
            IntPtr pHeader = Marshal.AllocHGlobal(nHeaderSize);

            Marshal.Copy(packet.Buffer, 0, pHeader, nHeaderSize);

            VNP_HEADER header = (VNP_HEADER)Marshal.PtrToStructure(pHeader, typeof(VNP_HEADER));
            Marshal.FreeHGlobal(pHeader);

            // Only type 2 frames, which carry a serialized object after the header, are forwarded;
            // other types are ignored here but still refresh the heartbeat below.
            if (header.type == 2)
            {
                BaseObj obj;
                // The byte count passed is everything received after the header, not
                // PayloadLength; anything that does not convert to BaseObj is dropped.
                if ((obj = ObjectConvert.BytesToObject(packet.Buffer, nHeaderSize, packet.RecvLength - nHeaderSize) as BaseObj) != null)
                {
                    if (RecordMan != null)
                    {
                        ((StrgRecordMan)RecordMan).OnReceive_ControlObject(obj);
                    }
                }
            }
            
            // Stamped for every frame delivered here, whatever its type, so any traffic keeps the
            // link counted as alive.
            m_tHeartbeat = GetTickCount();
        }

        public override void OnBlockSendBuffer()
        {
        }

        public bool Send(BaseObj baseObj)
        {
            int nHeaderSize = Marshal.SizeOf(typeof(VNP_HEADER));
            byte[] pBuffer = null;

            VNP_HEADER header = new VNP_HEADER();
            header.majorversion = 1;
            header.minorversion = 0;
            

            byte[] sendBuffer = ObjectConvert.ObjectToBytes(baseObj);
            
            // Type 2 marks a serialized object payload, the type OnReceived accepts; the header
            // version is 1.0.
            header.type = 2;
            header.PayloadLength = (UInt32)sendBuffer.Length;

            pBuffer = new byte[nHeaderSize + sendBuffer.Length];

            // The header struct is marshalled into unmanaged memory and copied out to get its wire
            // bytes; the payload follows directly after it.
            IntPtr pHeaderPtr = Marshal.AllocHGlobal(nHeaderSize);
            Marshal.StructureToPtr(header, pHeaderPtr, false);
            Marshal.Copy(pHeaderPtr, pBuffer, 0, nHeaderSize);
            Marshal.FreeHGlobal(pHeaderPtr);

            Buffer.BlockCopy(sendBuffer, 0, pBuffer, nHeaderSize, sendBuffer.Length);

            SendPacket sendPacket = new SendPacket(this.Client, pBuffer);

            // Only a -1 result from the base send counts as failure.
            if (base.Send(sendPacket) != -1)
            {
                return true;
            }
            return false;
        }

        public override void OnSent(SendPacket packet)
        {

        }

        public bool IsExpiredHeartBeat()
        {
            UInt32 tCurMSec = GetTickCount();
            UInt32 tGap = Win32API.GetTickDiff(m_tHeartbeat, tCurMSec);

            // Expired only while connected and when the gap from Win32API.GetTickDiff between the
            // stamp and now exceeds ten times DEF_NETWORK.HEARTBEAT_TIME.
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
