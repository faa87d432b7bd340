using System;
using System.Diagnostics;
using System.Net;
using System.Net.Sockets;
using System.Text;

namespace MSLib.Diagnostics
{
    /// <summary>
    /// Hands debug lines to the log manager: Unicode text over TCP to DEF_NETWORK.DEFAULT_LOG_PORT
    /// on this machine, each line carrying today's date and ending with "-End.".
    /// </summary>
    public static class SOLRALIXDebug
    {
        private static object m_Lock = new object();
        private static Socket m_Socket;

        public static string FormatLine(string strMsg, string strService, string strCategory, int nLevel)
        {
            return string.Format("[{0:yyyy-MM-dd HH:mm:ss.fff}]\t{1}\t{2}\t{3}\t{4}-End.", DateTime.Now, strService, strCategory, nLevel, strMsg.TrimEnd('\n'));
        }

        /// <summary>Sends the line to the log manager; when none listens, the line is dropped.</summary>
        public static void WriteLine(string strMsg, string strService, string strCategory, int nLevel)
        {
            byte[] data = Encoding.Unicode.GetBytes(FormatLine(strMsg, strService, strCategory, nLevel));
            lock (m_Lock)
            {
                try
                {
                    if (m_Socket == null || !m_Socket.Connected)
                    {
                        m_Socket = new Socket(AddressFamily.InterNetwork, SocketType.Stream, ProtocolType.Tcp);
                        m_Socket.Connect(new IPEndPoint(IPAddress.Loopback, CommonLib.DEF_NETWORK.DEFAULT_LOG_PORT));
                    }
                    m_Socket.Send(data);
                }
                catch (SocketException)
                {
                    m_Socket.Close();
                    m_Socket = null;
                }
            }
        }

        /// <summary>Writes the line to the debug trace.</summary>
        public static void WriteDebugLine(string strMsg, string strService, string strCategory, int nLevel)
        {
            Debug.WriteLine(FormatLine(strMsg, strService, strCategory, nLevel));
        }
    }
}
