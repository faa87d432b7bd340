using System;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using CommonLib;
using CommonLib.Control;
using NetServerLib;

namespace DllMstrSysMan
{
    /// <summary>
    /// The link between the master and its storage servers, one TCP connection per message: the
    /// sender writes the object (a RequestObj or an EventObj) as a 4-byte length followed by its
    /// binary formatter bytes; the receiver hands it on and answers with the 4-byte result.
    /// </summary>
    public static class RemotingLink
    {
        /// <summary>Connect, send and answer timeout in milliseconds.</summary>
        public const int TIMEOUT = 10000;

        /// <summary>Sends one object and returns the result the other side answered.</summary>
        public static int Send(string strAddress, int nPort, BaseObj obj)
        {
            using (TcpClient client = new TcpClient())
            {
                client.SendTimeout = TIMEOUT;
                client.ReceiveTimeout = TIMEOUT;
                if (!client.ConnectAsync(strAddress, nPort).Wait(TIMEOUT))
                {
                    throw new TimeoutException(String.Format("connect {0}:{1}", strAddress, nPort));
                }
                NetworkStream stream = client.GetStream();
                WriteObject(stream, obj);
                return BitConverter.ToInt32(ReadBytes(stream, 4), 0);
            }
        }

        public static void WriteObject(Stream stream, object obj)
        {
            byte[] buffer = ObjectConvert.ObjectToBytes(obj);
            stream.Write(BitConverter.GetBytes(buffer.Length), 0, 4);
            stream.Write(buffer, 0, buffer.Length);
        }

        public static object ReadObject(Stream stream)
        {
            byte[] buffer = ReadBytes(stream, BitConverter.ToInt32(ReadBytes(stream, 4), 0));
            return ObjectConvert.BytesToObject(buffer, 0, buffer.Length);
        }

        private static byte[] ReadBytes(Stream stream, int nCount)
        {
            byte[] buffer = new byte[nCount];
            stream.ReadExactly(buffer);
            return buffer;
        }
    }

    /// <summary>
    /// The master's end of the link: takes the objects the storage servers send and answers each
    /// with the result of its handler.
    /// </summary>
    public class RemotingListener
    {
        private TcpListener m_Listener;
        private Func<BaseObj, int> m_deleReceive;

        public void Start(IPAddress address, int nPort, Func<BaseObj, int> deleReceive)
        {
            m_deleReceive = deleReceive;
            m_Listener = new TcpListener(address, nPort);
            m_Listener.Start();
            Thread thread = new Thread(AcceptLoop);
            thread.IsBackground = true;
            thread.Start();
        }

        public void Stop()
        {
            if (m_Listener != null)
            {
                m_Listener.Stop();
            }
        }

        private void AcceptLoop()
        {
            try
            {
                while (true)
                {
                    TcpClient client = m_Listener.AcceptTcpClient();
                    Thread thread = new Thread(() => Serve(client));
                    thread.IsBackground = true;
                    thread.Start();
                }
            }
            catch (SocketException)
            {
                // Stop closed the listener.
            }
            catch (ObjectDisposedException)
            {
            }
            catch (InvalidOperationException)
            {
                // Stop came before the first accept.
            }
        }

        private void Serve(TcpClient client)
        {
            using (client)
            {
                try
                {
                    NetworkStream stream = client.GetStream();
                    BaseObj obj = RemotingLink.ReadObject(stream) as BaseObj;
                    int nRet = (int)RET_TYPE.ERROR;
                    try
                    {
                        if (obj != null)
                        {
                            nRet = m_deleReceive(obj);
                        }
                    }
                    catch (Exception ex)
                    {
                        NVRUtil.OutputDebugString(TRACE_LEVEL.ERROR, this, String.Format("RemotingListener: {0}", ex));
                    }
                    stream.Write(BitConverter.GetBytes(nRet), 0, 4);
                }
                catch (Exception ex)
                {
                    NVRUtil.OutputDebugString(TRACE_LEVEL.ERROR, this, String.Format("RemotingListener: {0}", ex.Message));
                }
            }
        }
    }
}
