/*
 * Defines the master server unit; the constructor creates a ten-byte OID, a NetworkInfo with an
 * empty NIC list and empty multicast address, and an empty peer-address list.
 */
using System;
using System.Collections.Generic;
using CommonLib.Control;

namespace CommonLib.Units
{
    /// <summary>The master server: its OID, network settings and peer addresses.</summary>
    [Serializable]
    public class MasterServer : Unit
    {
        public byte[] m_byteOID;
        public NetworkInfo m_NetworkInfo;
        public List<string> m_lstPeerAddress;

        public MasterServer()
        {
            m_byteOID = new byte[10];
            m_NetworkInfo = new NetworkInfo();
            m_NetworkInfo.m_lstNicInfo = new List<NicInfo>();
            m_NetworkInfo.m_strMulticastAddress = "";
            m_lstPeerAddress = new List<string>();
        }
    }
}
