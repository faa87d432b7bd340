/*
 * Serializable configuration records with public fields: NicInfo for one network interface,
 * DDNSInfo, SystemCfg and IVRuleInfo with its nested rule shapes. Each record gets its defaults
 * from its constructor or from an Initialize-style method that callers invoke. The Copy methods
 * use MemberwiseClone, so reference fields such as lists end up shared between the copy and the
 * original. SystemCfg holds its own list of NicInfo, and NicInfo.IsDiff compares two NIC settings
 * for a change in static addressing.
 */
using System;
using System.Collections.Generic;

namespace CommonLib.Control
{
    [Serializable]
    public class NicInfo
    {
        public int m_nUseDHCP;
        public string m_strNIC;
        public string m_strMACAddress;
        public string m_strIPAddress;
        public string m_strSubnetMask;
        public string m_strGateway;
        public int m_nUsePPPoE;
        public string m_strPPPoEID;
        public string m_strPPPoEPwd;
        public int m_nUseDNS;
        public string m_strFirstDNS;
        public string m_strSecondDNS;
        public BANDWIDTH_TYPE m_nBandwidth;



        /// <summary>
        /// Defaults describe an interface bound to any address, with the DHCP, PPPoE and DNS flags
        /// at 0 and no bandwidth limit. Text fields get empty strings rather than null.
        /// </summary>
        public NicInfo()
        {
            m_strNIC = "Any Address";
            m_strMACAddress = "00:00:00:00:00:00";
            m_nUseDHCP = 0;
            m_strIPAddress = "0.0.0.0";
            m_strSubnetMask = "";
            m_strGateway = "";
            this.m_nUsePPPoE = 0;
            m_strPPPoEID = "";
            m_strPPPoEPwd = "";
            m_nUseDNS = 0;
            m_strFirstDNS = "";
            m_strSecondDNS = "";

            m_nBandwidth = BANDWIDTH_TYPE.BW_UNLIMITED;
        }

        /// <summary>
        /// Resets only the bandwidth limit to unlimited; every other field, the address included,
        /// keeps its value.
        /// </summary>
        public void Initialize(string strIPAddr)
        {
     
            m_nBandwidth = BANDWIDTH_TYPE.BW_UNLIMITED;
        }

        /// <summary>
        /// This is a shallow copy, but all fields are ints, strings or an enum, so the copy shares
        /// no mutable state with the original.
        /// </summary>
        public NicInfo Copy()
        {
            return (NicInfo)this.MemberwiseClone();
        }

        /// <summary>
        /// Reports a change whenever either side uses DHCP or PPPoE. Only when both sides have both
        /// flags OFF are the IP, mask, gateway and both DNS strings compared, with ordinal
        /// equality. MAC, NIC name, PPPoE credentials, the DNS flag and bandwidth are never
        /// compared, so two static settings that differ only in bandwidth give false. Info must not
        /// be null.
        /// </summary>
        public bool IsDiff(NicInfo Info)
        {
            if (Info.m_nUseDHCP == (int)NIC_DHCP.OFF && Info.m_nUsePPPoE == (int)NIC_PPPOE.OFF)
            {
                if (m_nUseDHCP == (int)NIC_DHCP.OFF && m_nUsePPPoE == (int)NIC_PPPOE.OFF)
                {
                    if (m_strIPAddress != Info.m_strIPAddress) return true;
                    if (m_strSubnetMask != Info.m_strSubnetMask) return true;
                    if (m_strGateway != Info.m_strGateway) return true;
                    if (m_strFirstDNS != Info.m_strFirstDNS) return true;
                    if (m_strSecondDNS != Info.m_strSecondDNS) return true;
                }
                else
                    return true;
            }
            else
                return true;

            return false;
        }
    }

    [Serializable]
    public class DDNSInfo:BaseObj
    {
        public int m_nUseDDNS;
        public DDNS_TYPE m_nDDNSType;
        public string m_strHostName;
        public string m_strID;
        public string m_strPassword;
        public int m_nUpdateDuration;
        public string m_strMACAddress;
        public int m_nMasterControlPort;
        public int m_nHTTPPort;



        /// <summary>
        /// Defaults are DDNS off, type IPOLIS, an update duration of 5, and ports 4505 and 80.
        /// These are the same values NetworkInfo.Initialize gives its master control and HTTP
        /// ports.
        /// </summary>
        public void Initialize()
        {
            m_nUseDDNS = (int)DDNS_SERVICE.OFF;
            m_nDDNSType = DDNS_TYPE.IPOLIS;
            m_strHostName = "";
            m_strID = "";
            m_strPassword = "";
            m_nUpdateDuration = 5;
            m_strMACAddress = "";
            m_nMasterControlPort = 4505;
            m_nHTTPPort = 80;

        }

        public DDNSInfo Copy()
        {
            return (DDNSInfo)this.MemberwiseClone();
        }
    }

    [Serializable]
    public class SystemCfg : BaseObj
    {
        public LANGUAGE_TYPE m_nLanguage;
        public DATE_FORMAT_TYPE m_nDateFormat;
        public DATE_DELEMETER_TYPE m_nDelimeter;

        public TIME_CHANGE_OVERWRITE_OPTION m_nOverwriteOption;

        public int m_nLogDuration;

        public LOG_FILTER_TYPE m_nSaveLogType;
        public LOG_TYPE m_AcceptableLogType;

        public List<NicInfo> m_lstNicInfo;
        public int m_nUseIPFilter;
        public List<String> m_lstAllowedIP;

        public string m_strWindowsID;
        public string m_strWindowsPassword;


        public int m_bUseSysRestart;
        public int m_nSysRestartDuration;
        public DateTime m_tSysRestartTime;

        public int m_nEventDiscardDuration;	

        /// <summary>
        /// Shallow copy: m_lstNicInfo and m_lstAllowedIP are the same list objects in the copy and
        /// the original, so adding or removing entries through either one is seen by both.
        /// </summary>
        public SystemCfg Copy()
        {
            return (SystemCfg)this.MemberwiseClone();
        }

        /// <summary>
        /// Resets the general settings only. The NIC list is untouched, and the log fields are
        /// reset by InitializeLog instead. m_lstAllowedIP must already exist, since it is cleared
        /// rather than replaced.
        /// </summary>
        public void InitializeSetting()
        {
            m_nLanguage = LANGUAGE_TYPE.ENG;
            m_nDateFormat = DATE_FORMAT_TYPE.YYYYMMDD;
            m_nDelimeter = DATE_DELEMETER_TYPE.SLASH;
            m_nOverwriteOption = TIME_CHANGE_OVERWRITE_OPTION.REMAIN;
            m_nUseIPFilter = (int)IP_FILTER_OPTION.DISABLE;
            m_lstAllowedIP.Clear();
            m_strWindowsID = "";
            m_strWindowsPassword = "";
            m_bUseSysRestart = 0;
            m_nSysRestartDuration = 7;
            // The restart time is a fixed 1970-01-01 midnight value of unspecified kind.
            m_tSysRestartTime = new DateTime(1970, 1, 1, 0, 0, 0, 0);
            m_nEventDiscardDuration = 5;
        }

        /// <summary>
        /// Resets the three log fields; it can be called apart from InitializeSetting.
        /// </summary>
        public void InitializeLog()
        {
            m_nLogDuration = 30;
            // Both filter groups are combined as flags with bitwise OR.
            m_nSaveLogType = LOG_FILTER_TYPE.SYSTEM_ALL | LOG_FILTER_TYPE.USER_ALL;
            // The constant is cast straight to LOG_TYPE, so it need not match a named member of
            // that enum.
            m_AcceptableLogType = (LOG_TYPE)0x1FFFFFFF;
        }
    }

    [Serializable]
    public class IVRuleInfo : BaseCtrl
	{
        /// <summary>
        /// Outside IVRuleInfo this enum must be written IVRuleInfo.IV_RULE_TYPE. An unqualified
        /// IV_RULE_TYPE elsewhere in the namespace, as in VirtualRule, names a different type.
        /// </summary>
        public enum IV_RULE_TYPE
        {
            NONE			=0,
            IV_RULE_LINE	=1,
            IV_RULE_AREA	=2,
            IV_RULE_FULL	=3,
            IV_RULE_SIZEFILTER	=4,
            IV_RULE_MOTION	=5
        }

        public class POINT
        {
            public int m_nX;
            public int m_nY;

            public POINT()
            {
                m_nX = 0;
                m_nY = 0;
            }
        }

        public class RuleObject
        {
            public bool m_bEnable;
            public int m_nID;
            public IV_RULE_TYPE m_nType;
            public int[] m_arrStatus;
            public List<POINT> m_lstPoint;

            public RuleObject()
            {
                m_bEnable = false;
                m_nID = 0;
                m_nType = IV_RULE_TYPE.NONE;
                // Each rule object starts with an 8-entry status array and an empty point list.
                // RuleFullObject uses a 3-entry array instead.
                m_arrStatus = new int[8];
                m_lstPoint = new List<POINT>();
            }
        }

        public class RuleFullObject
        {
            public bool m_bEnable;
            public IV_RULE_TYPE m_nType;
            public int[] m_arrStatus;

            public RuleFullObject()
            {
                m_bEnable = false;
                m_nType = IV_RULE_TYPE.NONE;
                m_arrStatus = new int[3];
            }
        }

        public class RuleSizeObject
        {
            public bool m_bEnable;
            public IV_RULE_TYPE m_nType;
            public int m_nSizeFilterType;
            public int m_nBlobWidth;
            public int m_nBlobHeight;

            public RuleSizeObject()
            {
                m_bEnable = false;
                m_nType = IV_RULE_TYPE.NONE;
                m_nSizeFilterType = 0;
                m_nBlobWidth = 0;
                m_nBlobHeight = 0;
            }
        }

        public class RuleSensitivity
        {
            /// <summary>
            /// The field initializer gives every new instance a step of 3.
            /// </summary>
            public int m_nStep = 3;
        }


        public uint m_nCommand;
        public bool m_bActivated;
        public bool m_bFullViewSet;
        public bool m_bSizeFilterSet;
        public List<RuleObject> m_lstLineObj;
        public List<RuleObject> m_lstAreaObj;
        public List<RuleObject> m_lstMotionObj;
        public RuleSizeObject[] m_arrSizeObj;
        public RuleFullObject m_FullObj;
        public RuleSensitivity m_Sensitivity;
    }
}
