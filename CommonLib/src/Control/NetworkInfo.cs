/*
 * Serializable network settings: the NIC list and count, service port numbers, protocol, multicast
 * settings, and user and channel limits. Initialize writes defaults and replaces the NIC list with
 * two default NicInfo entries. It then overrides the search and backup channel counts from the INI
 * common section when a value is present. Copy is shallow.
 */
using System;
using System.Collections.Generic;

namespace CommonLib.Control
{
    [Serializable]
    public class NetworkInfo : BaseObj
    {
        public int m_nNicUseCount;
        /// <summary>
        /// Not created in this class; Initialize clears it, so it must exist first.
        /// </summary>
        public List<NicInfo> m_lstNicInfo;

       public int m_nRecordControlPort;
        public int m_nRecordMediaPort;
        public int m_nRecordMediaPort2;
        public int m_nRecordMediaPort3;
        public int m_nRecordMediaPort4;

        public int m_nStorageRemotePort;

        public int m_nMasterControlPort;

        public int m_nStorageControlPort;
        public int m_nStorageMediaPort;

        public int m_nReservedPort;

        public int m_nHTTPPort;

        public int m_nRTSPPort;
        public int m_SSLControlMasterPort;
        public int m_SSLControlStoragePort;
        public int m_SSLMediaStoragePort;

        public int m_nRecordTCPSocketSize;
        public int m_nMaxUserCount;
        public CLIENT_PROTOCOL_TYPE m_nProtocolType;
        public string m_strMulticastAddress;
        public int m_nMulticastPort;
        public int m_nMulticastTTL;
        public int m_nSearchUserCount;
        public int m_nSearchChannelCount;
        public int m_nBackupChannelCount;

      

        public void Initialize()
        {
            // Only one NIC is counted as in use, although two entries are added below.
            m_nNicUseCount = 1;
            m_nRecordControlPort = 4501;
            m_nRecordMediaPort = 4502;
            m_nRecordMediaPort2 = 4500;
            m_nRecordMediaPort3 = 4499;
            m_nRecordMediaPort4 = 4498;
            m_nStorageRemotePort = 4508;
            m_nMasterControlPort = 4505;
            m_nStorageControlPort = 4506;
            m_nStorageMediaPort = 4507;
            m_nReservedPort = 4509;
            this.m_nHTTPPort = 80;
            m_nRTSPPort = 1554;
            m_SSLControlMasterPort = 14505;
            m_SSLControlStoragePort = 14506;
            m_SSLMediaStoragePort = 14507;
            m_nMaxUserCount = 10;
            m_nProtocolType = CLIENT_PROTOCOL_TYPE.TCP;

            String strValueBuffer = null;

            m_strMulticastAddress = String.Format(DEF_NETWORK.DEFAULT_MULTICAST_ADDRESS);

            m_nMulticastPort = 4504;
            m_nMulticastTTL = 3;
            m_lstNicInfo.Clear();
            m_lstNicInfo.Add(new NicInfo());
            m_lstNicInfo.Add(new NicInfo());

            m_nSearchUserCount = 16;
            m_nSearchChannelCount = 4;

            // A non-empty value replaces the default of 4. Convert.ToInt32 throws FormatException
            // for non-numeric text, and a null result passes the check and converts to 0.
            strValueBuffer = MSLib.MSInfo.MSInfoManager.IniReadValue(MSLib.MSInfo.MSInfoManager.CommonSession, "SearchChannel");
            if (strValueBuffer != ""){
                this.m_nSearchChannelCount = Convert.ToInt32(strValueBuffer);
            }

            // This method gives m_nBackupChannelCount no default, so without an INI value it keeps
            // its earlier value, which is 0 on a new object.
            strValueBuffer = MSLib.MSInfo.MSInfoManager.IniReadValue(MSLib.MSInfo.MSInfoManager.CommonSession, "BackupChannel");
            if (strValueBuffer != "")
            {
                this.m_nBackupChannelCount = Convert.ToInt32(strValueBuffer);
            }
                    
        }

        /// <summary>
        /// Shallow copy: m_lstNicInfo and its NicInfo objects are shared with the original.
        /// </summary>
        public NetworkInfo Copy()
        {
            return (NetworkInfo)this.MemberwiseClone();
        }
    }
}
