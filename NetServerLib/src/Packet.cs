using System;
using System.Net.Sockets;

namespace NetServerLib
{
    /// <summary>
    /// Receive buffer of a session. RecvLength counts the bytes received so far; IsDoneRecvPacket
    /// grows Length when a frame needs more room and sets PacketLength when a whole frame is in.
    /// </summary>
    public class RecvPacket
    {
        private byte[] m_Buffer;
        private int m_nRecvLength = 0;
        private int m_nPacketLength = 0;

        public RecvPacket(int nLength)
        {
            m_Buffer = new byte[nLength];
        }

        public byte[] Buffer
        {
            get { return m_Buffer; }
        }

        /// <summary>Size of the buffer; setting it keeps the bytes already received.</summary>
        public int Length
        {
            get { return m_Buffer.Length; }
            set { Array.Resize(ref m_Buffer, value); }
        }

        public int RecvLength
        {
            get { return m_nRecvLength; }
            set { m_nRecvLength = value; }
        }

        public int PacketLength
        {
            get { return m_nPacketLength; }
            set { m_nPacketLength = value; }
        }
    }

    /// <summary>Bytes to send on a session's socket.</summary>
    public class SendPacket
    {
        private Socket m_Client;
        private byte[] m_Buffer;

        public SendPacket(Socket client, byte[] buffer)
        {
            m_Client = client;
            m_Buffer = buffer;
        }

        public Socket Client
        {
            get { return m_Client; }
        }

        public byte[] Buffer
        {
            get { return m_Buffer; }
        }
    }
}
