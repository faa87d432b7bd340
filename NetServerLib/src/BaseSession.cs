/*
 * Runs one TCP link per instance on background threads. Connect starts a thread that dials, stores
 * the socket in m_Client, applies the stored buffer sizes, reports through OnConnected and then
 * reads on that same thread; Attach stores an accepted socket and starts a reading thread for it.
 * RecvProc collects bytes into a single growing RecvPacket, lets the derived IsDoneRecvPacket find
 * whole frames, hands each one out as its own copy, and closes the socket when reading stops. Send
 * runs on the caller's thread, and m_SendLock keeps concurrent sends from interleaving.
 */
using System;
using System.Net.Sockets;
using System.Threading;
using CommonUtil;

namespace NetServerLib
{
    /// <summary>
    /// TCP session. Connect dials on its own thread and reports through OnConnected; a connected
    /// (or attached, accepted) socket is read on that thread: received bytes grow a RecvPacket,
    /// IsDoneRecvPacket cuts it into frames and each frame goes to OnReceived. When the link ends,
    /// OnDisConnected is called once.
    /// </summary>
    public abstract class BaseSession
    {
        /// <summary>
        /// Starting size of the receive buffer. IsDoneRecvPacket may enlarge it through
        /// RecvPacket.Length when a frame needs more room, as ObjectConvert.CheckRecvPacket does.
        /// </summary>
        private const int DEFAULT_RECV_PACKET_SIZE = 65536;

        private Socket m_Client = null;
        private object m_SendLock = new object();
        /// <summary>
        /// Kept so that ConnectProc can apply both sizes to a socket it dials. Attach does not
        /// apply them.
        /// </summary>
        private int m_nSendSockBufferSize = 65536;
        private int m_nRecvSockBufferSize = 65536;

        public Socket Client
        {
            get { return m_Client; }
        }

        public bool IsConnected
        {
            get
            {
                // Reads the field once, so the null check and Connected look at the same socket
                // even if another thread replaces m_Client.
                Socket client = m_Client;
                return client != null && client.Connected;
            }
        }

        public int nSendSockBufferSize
        {
            get { return m_nSendSockBufferSize; }
            set
            {
                m_nSendSockBufferSize = value;
                // If the socket rejects the size, for example because it is already closed, the
                // error is swallowed and the value is still kept.
                try
                {
                    if (m_Client != null)
                        m_Client.SendBufferSize = value;
                }
                catch (Exception)
                {
                }
            }
        }

        public int nRecvSockBufferSize
        {
            get { return m_nRecvSockBufferSize; }
            set
            {
                m_nRecvSockBufferSize = value;
                try
                {
                    if (m_Client != null)
                        m_Client.ReceiveBufferSize = value;
                }
                catch (Exception)
                {
                }
            }
        }

        public UInt32 GetTickCount()
        {
            return Win32API.GetTickCount();
        }

        #region Callbacks
        /// <summary>
        /// Must return true only when a whole frame starts at Buffer[0], with PacketLength set to
        /// its length. It is called again after each frame is cut out, so it must return false once
        /// the remaining bytes hold no complete frame.
        /// </summary>
        protected abstract bool IsDoneRecvPacket(RecvPacket packet);

        /// <summary>
        /// Runs on the receive thread. The packet is a private copy whose Buffer is exactly
        /// PacketLength bytes long.
        /// </summary>
        public abstract void OnReceived(RecvPacket packet);

        /// <summary>nErrCode is 0 when connected, else the socket error.</summary>
        public virtual void OnConnected(int nErrCode, object state)
        {
        }

        public virtual void OnSent(SendPacket packet)
        {
        }

        /// <summary>Called before a send that has to wait for room in the socket's send buffer.</summary>
        public virtual void OnBlockSendBuffer()
        {
        }

        public virtual void OnDisConnected()
        {
        }
        #endregion

        /// <summary>Starts dialing strIP:nPort and returns 0; the result comes to OnConnected.</summary>
        public int Connect(string strIP, int nPort, object state)
        {
            // Returns before dialing starts, so a failed dial is reported only through
            // OnConnected.
            Thread thread = new Thread(() => ConnectProc(strIP, nPort, state));
            thread.IsBackground = true;
            thread.Start();
            return 0;
        }

        /// <summary>Takes an accepted socket and starts reading it.</summary>
        public void Attach(Socket client)
        {
            m_Client = client;
            Thread thread = new Thread(() => RecvProc(client));
            thread.IsBackground = true;
            thread.Start();
        }

        public void DisConnect()
        {
            // Closing the socket makes the blocked Receive in RecvProc fail, which ends that
            // thread and triggers OnDisConnected. Shutdown can throw on a socket that is not
            // connected, so it is guarded on its own before Close.
            Socket client = m_Client;
            if (client == null)
                return;

            try
            {
                client.Shutdown(SocketShutdown.Both);
            }
            catch (Exception)
            {
            }
            client.Close();
        }

        /// <summary>Sends the whole buffer; returns its length, or -1 when the socket fails.</summary>
        public int Send(SendPacket packet)
        {
            // Writes to the socket held by the packet, not to m_Client.
            Socket client = packet.Client;
            if (client == null || packet.Buffer == null)
                return -1;

            try
            {
                lock (m_SendLock)
                {
                    // A zero-timeout write poll returns false when the send buffer is full. The
                    // hook then runs inside the lock, before Send may block.
                    if (!client.Poll(0, SelectMode.SelectWrite))
                        OnBlockSendBuffer();

                    int nSent = 0;
                    // Socket.Send can accept fewer bytes than asked. For example, with a
                    // 100000-byte buffer, a first call that takes 65536 leaves 34464 to send from
                    // offset 65536.
                    while (nSent < packet.Buffer.Length)
                    {
                        nSent += client.Send(packet.Buffer, nSent, packet.Buffer.Length - nSent, SocketFlags.None);
                    }
                }
            }
            catch (Exception)
            {
                return -1;
            }

            // Called outside the lock, and only after every byte has been handed to the socket.
            OnSent(packet);
            return packet.Buffer.Length;
        }

        private void ConnectProc(string strIP, int nPort, object state)
        {
            Socket client = new Socket(AddressFamily.InterNetwork, SocketType.Stream, ProtocolType.Tcp);
            try
            {
                client.Connect(strIP, nPort);
            }
            catch (Exception ex)
            {
                client.Close();
                SocketException sockEx = ex as SocketException;
                // Passes the SocketError value, or -1 for any other exception.
                OnConnected(sockEx != null ? (int)sockEx.SocketErrorCode : -1, state);
                return;
            }

            // Stored before OnConnected, so the handler can already use Client and IsConnected.
            m_Client = client;
            // Assigning each property to itself runs its setter, which pushes the stored size onto
            // the new socket.
            nSendSockBufferSize = m_nSendSockBufferSize;
            nRecvSockBufferSize = m_nRecvSockBufferSize;
            OnConnected(0, state);
            RecvProc(client);
        }

        private void RecvProc(Socket client)
        {
            RecvPacket packet = new RecvPacket(DEFAULT_RECV_PACKET_SIZE);

            try
            {
                // A full buffer that IsDoneRecvPacket neither cut nor grew cannot be framed: end the link.
                while (packet.RecvLength < packet.Length)
                {
                    int nRecv = client.Receive(packet.Buffer, packet.RecvLength, packet.Length - packet.RecvLength, SocketFlags.None);
                    if (nRecv <= 0)
                        break;

                    packet.RecvLength += nRecv;

                    // Repeats so that several frames that arrive in one Receive are all delivered
                    // before the next read.
                    while (IsDoneRecvPacket(packet))
                    {
                        int nPacketLength = packet.PacketLength;
                        RecvPacket donePacket = new RecvPacket(nPacketLength);
                        Buffer.BlockCopy(packet.Buffer, 0, donePacket.Buffer, 0, nPacketLength);
                        donePacket.RecvLength = nPacketLength;
                        donePacket.PacketLength = nPacketLength;

                        // Example: with RecvLength 150 and a 100-byte frame, 100 bytes are copied
                        // out, RecvLength drops to 50 and bytes 100..149 move to 0..49.
                        // Buffer.BlockCopy handles the overlapping ranges.
                        packet.RecvLength -= nPacketLength;
                        Buffer.BlockCopy(packet.Buffer, nPacketLength, packet.Buffer, 0, packet.RecvLength);
                        packet.PacketLength = 0;

                        // An exception thrown here lands in the catch below and ends the link.
                        OnReceived(donePacket);
                    }
                }
            }
            catch (Exception)
            {
            }

            // Reached when the peer closes (Receive returns 0), on any error, on a full buffer
            // that cannot be framed, or after DisConnect.
            client.Close();
            OnDisConnected();
        }
    }
}
