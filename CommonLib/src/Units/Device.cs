/*
 * Holds the settings of one networked device as public serializable fields: identity, vendor
 * details, address, ports, login and counters. The constructor sets strings to empty rather than
 * null, and Copy makes a shallow duplicate that shares reference fields with its source.
 */
using System;
using System.Text;

namespace CommonLib.Units
{
    [Serializable]
    public class Device : Unit
    {
        /// <summary>
        /// This is a reference field, so a Copy shares this same array with its source, and writing
        /// into one device's bytes changes the other's.
        /// </summary>
        public Byte[]       m_byteOID;                              // Device의 OID

        public UNIT_CAP     m_nUnitCap;
        
        public string       m_strVendorName;                        // VendorName
        public string       m_strModelName;                         // ModelName
        public string       m_strVersion;                           // Version

        public string       m_strMACAddress;                        // Device의 mac address

        public int          m_nAddressType;                        // Address Type(DDNS/IP)
        public string       m_strAddress;                          // DVR or NVR IP

        public int          m_nDevicePort;                          // Device Port
        public int          m_nHttpPort;                            // Http Port
        public string       m_strUserID;                            // Device Login ID
        public string       m_strPassword;                          // Device Login Password
        public int          m_nEnc;                                 // Encoder Count

        public int          m_nPriority;                            // Priority

        public int          m_nActivateCameraCount;                 // 활성화된 Camera Count

        public bool         m_bReconnect;                           // Reconnect
        
        public string       m_strDDNSID;                            // DDNS IP
        public string       m_strDisplayName;                       // Display Name

        public int          m_nProtocolType;                        // Protocol Type
        public string       m_strRemoteName;                        // Remote Name
        public uint         m_nDeviceProtocolType;                  // Device Protocol Type
        public string       m_strIPAddress;                         // IP Address

        /// <summary>
        /// Fields not set here, namely m_nPriority, m_nProtocolType and m_nDeviceProtocolType, keep
        /// the language default of zero.
        /// </summary>
        public Device()
        {
            m_nUnitCap          = UNIT_CAP.NONE;
            m_strVendorName     = "";
            m_strModelName      = "";
            m_strVersion        = "";

            m_strMACAddress     = "";

            m_nAddressType      = 0;
            m_strAddress        = "";

            m_nDevicePort       = 0;
            m_nHttpPort         = 0;
            m_strUserID         = "";
            m_strPassword       = "";
            m_nEnc              = 0;

            // Starts as ten zero bytes rather than null, so callers can index it before an OID is
            // assigned.
            m_byteOID           = new Byte[10];

            m_nActivateCameraCount  = 0;
            m_bReconnect        = false;

            m_strDDNSID         = "";
            m_strDisplayName    = "";

            m_strRemoteName     = "";
            m_strIPAddress      = "";
        }

        /// <summary>
        /// MemberwiseClone copies value fields and references. Strings are immutable, so they act
        /// independently, but m_byteOID stays shared between both objects.
        /// </summary>
        public Device Copy()
        {
            return (Device)this.MemberwiseClone();
        }

        ~Device()
        {

        }
    }
}
