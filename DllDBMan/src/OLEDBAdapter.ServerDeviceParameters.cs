/*
 * Fills a stored-procedure command with arguments taken from two kinds of object: a storage
 * server's full configuration, and a device's connection and identity details. Each method casts
 * the query object to its expected type. If the cast fails it returns at once and adds nothing.
 * Otherwise it appends OleDbParameter objects to the command's Parameters collection in a fixed
 * sequence. The variable-length peer-address and allowed-IP lists are flattened into numbered
 * slots, and unused slots are padded with empty strings, so the argument count is the same for
 * every server. Both methods turn the object's byte OID into text through NVRUtil before sending
 * it.
 */
using System;
using System.Data.OleDb;
using CommonLib;
using CommonLib.Control;
using CommonLib.Units;

namespace DllDBMan
{
    internal partial class OLEDBAdapter : ADOManager
    {
        /// <summary>
        /// Server 정보 관련 Stored Procedure 인자값 관련 함수
        /// </summary>
        private void GetStorageServerSPParamters(ref NIWOLEDBCommand oleDbCommand, BaseObj qryObj)
        {
            // The 'as' cast yields null for any object that is not a StorageServer. The return
            // below then leaves the command exactly as it was passed in, with no parameters added.
            StorageServer server = qryObj as StorageServer;
            if (server == null) return;

            // One variable is reused for every argument. Each block creates a fresh
            // OleDbParameter, sets its value and adds it. OLE DB binds parameters by position, not
            // by name, so the order of these Add calls is what lines each value up with the
            // procedure's arguments.
            OleDbParameter oleDbParameter;
            oleDbParameter = new OleDbParameter("@UID", OleDbType.Integer);
            oleDbParameter.Value = (int)server.m_nUID;
            oleDbCommand.Parameters.Add(oleDbParameter);

            // The OID is held as bytes on the object but sent as text of at most 20 characters.
            // NVRUtil fills strOID through the ref argument, and it starts as an empty string.
            oleDbParameter = new OleDbParameter("@OID", OleDbType.VarChar, 20);
            string strOID = "";
            NVRUtil.ConvertbyteOIDTostrOID(ref strOID, server.m_byteOID);
            oleDbParameter.Value = strOID;
            oleDbCommand.Parameters.Add(oleDbParameter);

            // The server needs at least two entries in its NIC list, because indexes 0 and 1 are
            // read here and again below. The 17-character width fits a colon- or dash-separated
            // MAC such as 00:11:22:33:44:55: six two-digit octets plus five separators.
            oleDbParameter = new OleDbParameter("@MacAddress1", OleDbType.VarChar, 17);
            oleDbParameter.Value = server.m_NetworkInfo.m_lstNicInfo[0].m_strMACAddress;
            oleDbCommand.Parameters.Add(oleDbParameter);

            oleDbParameter = new OleDbParameter("@MacAddress2", OleDbType.VarChar, 17);
            oleDbParameter.Value = server.m_NetworkInfo.m_lstNicInfo[1].m_strMACAddress;
            oleDbCommand.Parameters.Add(oleDbParameter);

            oleDbParameter = new OleDbParameter("@RemotePort", OleDbType.Integer);
            oleDbParameter.Value = server.m_NetworkInfo.m_nStorageRemotePort;
            oleDbCommand.Parameters.Add(oleDbParameter);

            // Bandwidth values come from the same two NIC entries as the MAC addresses, so slot 1
            // and slot 2 always describe the same adapters.
            oleDbParameter = new OleDbParameter("@Bandwidth1", OleDbType.Integer);
            oleDbParameter.Value = server.m_NetworkInfo.m_lstNicInfo[0].m_nBandwidth;
            oleDbCommand.Parameters.Add(oleDbParameter);

            oleDbParameter = new OleDbParameter("@Bandwidth2", OleDbType.Integer);
            oleDbParameter.Value = server.m_NetworkInfo.m_lstNicInfo[1].m_nBandwidth;
            oleDbCommand.Parameters.Add(oleDbParameter);

            oleDbParameter = new OleDbParameter("@ProtocolType", OleDbType.Integer);
            oleDbParameter.Value = server.m_NetworkInfo.m_nProtocolType;
            oleDbCommand.Parameters.Add(oleDbParameter);
            
            // nIndex counts how many real peer addresses were sent. The padding loop below starts
            // from it.
            int nIndex = 0;
            foreach(string strPeerAddress in server.m_lstPeerAddress)
            {
                // The d2 format pads the slot number to two digits. The first address becomes
                // @PeerAddress01 and the tenth becomes @PeerAddress10.
                oleDbParameter = new OleDbParameter(String.Format("@PeerAddress{0:d2}", nIndex + 1), 
                    OleDbType.VarChar, 128);
                oleDbParameter.Value = strPeerAddress;
                oleDbCommand.Parameters.Add(oleDbParameter);
                nIndex++;
                // Addresses beyond PEER_ADDRESS_COUNT are dropped, so the procedure never receives
                // more slots than it declares.
                if (nIndex == DEF_NETWORK.PEER_ADDRESS_COUNT)
                    break;
            }
            // This fills the remaining slots with empty strings. Suppose the list holds 3
            // addresses and the count is 8: the loop above adds slots 01 to 03, and this loop adds
            // 04 to 08. An empty list gives all empty slots, and a full list skips this loop.
            for (int i = nIndex; i < DEF_NETWORK.PEER_ADDRESS_COUNT; i++)
            {
                oleDbParameter = new OleDbParameter(String.Format("@PeerAddress{0:d2}", i + 1),
                    OleDbType.VarChar, 128);
                oleDbParameter.Value = "";
                oleDbCommand.Parameters.Add(oleDbParameter);
            }

            // The control and media ports are sent after the peer-address block, not with the
            // remote port. Their place in the argument list follows from the order of the Add
            // calls.
            oleDbParameter = new OleDbParameter("@ControlPort", OleDbType.Integer);
            oleDbParameter.Value = server.m_NetworkInfo.m_nStorageControlPort;
            oleDbCommand.Parameters.Add(oleDbParameter);

            oleDbParameter = new OleDbParameter("@MediaPort", OleDbType.Integer);
            oleDbParameter.Value = server.m_NetworkInfo.m_nStorageMediaPort;
            oleDbCommand.Parameters.Add(oleDbParameter);

            // The user ID and password are copied as they stand. The password field allows 128
            // characters, twice the width of the ID.
            oleDbParameter = new OleDbParameter("@UserID", OleDbType.VarChar, 64);
            oleDbParameter.Value = server.m_strUserID;
            oleDbCommand.Parameters.Add(oleDbParameter);

            oleDbParameter = new OleDbParameter("@Password", OleDbType.VarChar, 128);
            oleDbParameter.Value = server.m_strPassword;
            oleDbCommand.Parameters.Add(oleDbParameter);

            // The master MAC uses the same 17-character width as the per-NIC MAC addresses above.
            oleDbParameter = new OleDbParameter("@MasterMAC", OleDbType.VarChar, 17);
            oleDbParameter.Value = server.m_strMasterMAC;
            oleDbCommand.Parameters.Add(oleDbParameter);

            oleDbParameter = new OleDbParameter("@ServerMode", OleDbType.Integer);
            oleDbParameter.Value = server.m_nServerMode;
            oleDbCommand.Parameters.Add(oleDbParameter);

            oleDbParameter = new OleDbParameter("@Version", OleDbType.VarChar, 32);
            oleDbParameter.Value = server.m_strVersion;
            oleDbCommand.Parameters.Add(oleDbParameter);

            // These five arguments come from the recording settings object. Each is sent as a
            // plain integer with no conversion or range check here.
            oleDbParameter = new OleDbParameter("@RecFileSize", OleDbType.Integer);
            oleDbParameter.Value = server.m_RecordInfo.m_nFileSize;
            oleDbCommand.Parameters.Add(oleDbParameter);

            oleDbParameter = new OleDbParameter("@UseAutoRemoveFile", OleDbType.Integer);
            oleDbParameter.Value = server.m_RecordInfo.m_nUseAutoRemoveFile;
            oleDbCommand.Parameters.Add(oleDbParameter);

            oleDbParameter = new OleDbParameter("@AutoRemoveDay", OleDbType.Integer);
            oleDbParameter.Value = server.m_RecordInfo.m_nAutoRemoveDay;
            oleDbCommand.Parameters.Add(oleDbParameter);

            oleDbParameter = new OleDbParameter("@UseOverwrite", OleDbType.Integer);
            oleDbParameter.Value = server.m_RecordInfo.m_nUseOverwrite;
            oleDbCommand.Parameters.Add(oleDbParameter);

            oleDbParameter = new OleDbParameter("@MinFreeSpace", OleDbType.Integer);
            oleDbParameter.Value = server.m_RecordInfo.m_nMinFreeSpace;
            oleDbCommand.Parameters.Add(oleDbParameter);

            // The NIC use count is sent separately from the two NIC slots. Both NIC slots are
            // always sent whatever this count holds.
            oleDbParameter = new OleDbParameter("@NicUseCount", OleDbType.Integer);
            oleDbParameter.Value = server.m_NetworkInfo.m_nNicUseCount;
            oleDbCommand.Parameters.Add(oleDbParameter);

            // The adapter name fields allow 255 characters. Their IP addresses allow 15, which
            // fits the longest dotted IPv4 form, 255.255.255.255.
            oleDbParameter = new OleDbParameter("@NIC1", OleDbType.VarChar, 255);
            oleDbParameter.Value = server.m_NetworkInfo.m_lstNicInfo[0].m_strNIC;
            oleDbCommand.Parameters.Add(oleDbParameter);

            oleDbParameter = new OleDbParameter("@NetCfgIPAddress1", OleDbType.VarChar, 15);
            oleDbParameter.Value = server.m_NetworkInfo.m_lstNicInfo[0].m_strIPAddress;
            oleDbCommand.Parameters.Add(oleDbParameter);

            oleDbParameter = new OleDbParameter("@NIC2", OleDbType.VarChar, 255);
            oleDbParameter.Value = server.m_NetworkInfo.m_lstNicInfo[1].m_strNIC;
            oleDbCommand.Parameters.Add(oleDbParameter);

            oleDbParameter = new OleDbParameter("@NetCfgIPAddress2", OleDbType.VarChar, 15);
            oleDbParameter.Value = server.m_NetworkInfo.m_lstNicInfo[1].m_strIPAddress;
            oleDbCommand.Parameters.Add(oleDbParameter);

            oleDbParameter = new OleDbParameter("@MaxUserCount", OleDbType.Integer);
            oleDbParameter.Value = server.m_NetworkInfo.m_nMaxUserCount;
            oleDbCommand.Parameters.Add(oleDbParameter);

            // The multicast address uses the same 15-character IPv4 width. Its port and TTL go as
            // integers.
            oleDbParameter = new OleDbParameter("@MulticastAddr", OleDbType.VarChar, 15);
            oleDbParameter.Value = server.m_NetworkInfo.m_strMulticastAddress;
            oleDbCommand.Parameters.Add(oleDbParameter);

            oleDbParameter = new OleDbParameter("@MulticastPort", OleDbType.Integer);
            oleDbParameter.Value = server.m_NetworkInfo.m_nMulticastPort;
            oleDbCommand.Parameters.Add(oleDbParameter);

            oleDbParameter = new OleDbParameter("@MulticastTTL", OleDbType.Integer);
            oleDbParameter.Value = server.m_NetworkInfo.m_nMulticastTTL;
            oleDbCommand.Parameters.Add(oleDbParameter);

            // The DDNS block sends the enable flag, type, host name, account ID, password (128
            // characters) and update duration, all read from m_DDNSInfo.
            oleDbParameter = new OleDbParameter("@UseDDNS", OleDbType.Integer);
            oleDbParameter.Value = server.m_DDNSInfo.m_nUseDDNS;
            oleDbCommand.Parameters.Add(oleDbParameter);

            oleDbParameter = new OleDbParameter("@DDNSType", OleDbType.Integer);
            oleDbParameter.Value = server.m_DDNSInfo.m_nDDNSType;
            oleDbCommand.Parameters.Add(oleDbParameter);

            oleDbParameter = new OleDbParameter("@DDNSHostName", OleDbType.VarChar, 64);
            oleDbParameter.Value = server.m_DDNSInfo.m_strHostName;
            oleDbCommand.Parameters.Add(oleDbParameter);

            oleDbParameter = new OleDbParameter("@DDNSID", OleDbType.VarChar, 64);
            oleDbParameter.Value = server.m_DDNSInfo.m_strID;
            oleDbCommand.Parameters.Add(oleDbParameter);

            oleDbParameter = new OleDbParameter("@DDNSPwd", OleDbType.VarChar, 128);
            oleDbParameter.Value = server.m_DDNSInfo.m_strPassword;
            oleDbCommand.Parameters.Add(oleDbParameter);

            oleDbParameter = new OleDbParameter("@DDNSUpdateDuration", OleDbType.Integer);
            oleDbParameter.Value = server.m_DDNSInfo.m_nUpdateDuration;
            oleDbCommand.Parameters.Add(oleDbParameter);

            // Language, date format, date delimiter and overwrite option are all sent as integer
            // codes from m_SystemCfg. Nothing here maps or checks them.
            oleDbParameter = new OleDbParameter("@Language", OleDbType.Integer);
            oleDbParameter.Value = server.m_SystemCfg.m_nLanguage;
            oleDbCommand.Parameters.Add(oleDbParameter);

            oleDbParameter = new OleDbParameter("@DateFormat", OleDbType.Integer);
            oleDbParameter.Value = server.m_SystemCfg.m_nDateFormat;
            oleDbCommand.Parameters.Add(oleDbParameter);

            oleDbParameter = new OleDbParameter("@DateDelimeter", OleDbType.Integer);
            oleDbParameter.Value = server.m_SystemCfg.m_nDelimeter;
            oleDbCommand.Parameters.Add(oleDbParameter);

            oleDbParameter = new OleDbParameter("@TimeChangeOverwriteOption", OleDbType.Integer);
            oleDbParameter.Value = server.m_SystemCfg.m_nOverwriteOption;
            oleDbCommand.Parameters.Add(oleDbParameter);

            oleDbParameter = new OleDbParameter("@LogDuration", OleDbType.Integer);
            oleDbParameter.Value = server.m_SystemCfg.m_nLogDuration;
            oleDbCommand.Parameters.Add(oleDbParameter);

            oleDbParameter = new OleDbParameter("@SaveLogType", OleDbType.Integer);
            oleDbParameter.Value = server.m_SystemCfg.m_nSaveLogType;
            oleDbCommand.Parameters.Add(oleDbParameter);

            // The two sound settings are strings of at most 64 characters. The selector that goes
            // with them is sent as an integer.
            oleDbParameter = new OleDbParameter("@DeviceEventSound", OleDbType.VarChar, 64);
            oleDbParameter.Value = server.m_EventSound.m_strDeviceEventSound;
            oleDbCommand.Parameters.Add(oleDbParameter);

            oleDbParameter = new OleDbParameter("@RecordEventSound", OleDbType.VarChar, 64);
            oleDbParameter.Value = server.m_EventSound.m_strRecordEventSound;
            oleDbCommand.Parameters.Add(oleDbParameter);

            oleDbParameter = new OleDbParameter("@UseEventSoundType", OleDbType.Integer);
            oleDbParameter.Value = server.m_EventSound.m_UseEventSoundType;
            oleDbCommand.Parameters.Add(oleDbParameter);

            // This flag is sent just before the allowed-IP slots it goes with.
            oleDbParameter = new OleDbParameter("@UseIPFilter", OleDbType.Integer);
            oleDbParameter.Value = server.m_SystemCfg.m_nUseIPFilter;
            oleDbCommand.Parameters.Add(oleDbParameter);

            // The counter is reset here because it still holds the peer-address count from the
            // earlier loop.
            nIndex = 0;
            // Allowed IPs follow the same fixed-slot scheme as peer addresses, but with a limit of
            // ALLOWED_IP_COUNT (10). This limit must agree with the procedure's argument count.
            foreach (string strAllowedIP in server.m_SystemCfg.m_lstAllowedIP)
            {
                // Unlike the peer slots, this number is not zero-padded. The first entry becomes
                // @AllowedIP1 and the tenth becomes @AllowedIP10.
                oleDbParameter = new OleDbParameter(String.Format("@AllowedIP{0}", nIndex + 1),
                    OleDbType.VarChar, 128);
                oleDbParameter.Value = strAllowedIP;
                oleDbCommand.Parameters.Add(oleDbParameter);
                nIndex++;
                if (nIndex == (int)UNIT_LEN.ALLOWED_IP_COUNT)
                    break;
            }
            // The same padding pattern as the peer addresses. Three allowed IPs give slots 1 to 3
            // with values and slots 4 up to the limit with empty strings.
            for (int i = nIndex; i < (int)UNIT_LEN.ALLOWED_IP_COUNT; i++)
            {
                oleDbParameter = new OleDbParameter(String.Format("@AllowedIP{0}", i + 1),
                    OleDbType.VarChar, 128);
                oleDbParameter.Value = "";
                oleDbCommand.Parameters.Add(oleDbParameter);
            }

            // Both Windows account fields are limited to 32 characters.
            oleDbParameter = new OleDbParameter("@WindowsID", OleDbType.VarChar, 32);
            oleDbParameter.Value = server.m_SystemCfg.m_strWindowsID;
            oleDbCommand.Parameters.Add(oleDbParameter);

            oleDbParameter = new OleDbParameter("@WindowsPwd", OleDbType.VarChar, 32);
            oleDbParameter.Value = server.m_SystemCfg.m_strWindowsPassword;
            oleDbCommand.Parameters.Add(oleDbParameter);

            // The SB-prefixed arguments come from m_BackupInfo. The SRB-prefixed ones that follow
            // come from the separate m_SRBackupInfo object, so the two groups can hold different
            // values.
            oleDbParameter = new OleDbParameter("@SBRetryCycle", OleDbType.Integer);
            oleDbParameter.Value = server.m_BackupInfo.m_nRetryCycle;
            oleDbCommand.Parameters.Add(oleDbParameter);

            oleDbParameter = new OleDbParameter("@SBRetryCount", OleDbType.Integer);
            oleDbParameter.Value = server.m_BackupInfo.m_nRetryCount;
            oleDbCommand.Parameters.Add(oleDbParameter);

            oleDbParameter = new OleDbParameter("@SBUseAutoRemoveFile", OleDbType.Integer);
            oleDbParameter.Value = server.m_BackupInfo.m_nUseAutoRemoveFile;
            oleDbCommand.Parameters.Add(oleDbParameter);

            oleDbParameter = new OleDbParameter("@SBAutoRemoveDay", OleDbType.Integer);
            oleDbParameter.Value = server.m_BackupInfo.m_nAutoRemoveDay;
            oleDbCommand.Parameters.Add(oleDbParameter);

            oleDbParameter = new OleDbParameter("@SRBFileSize", OleDbType.Integer);
            oleDbParameter.Value = server.m_SRBackupInfo.m_nFileSize;
            oleDbCommand.Parameters.Add(oleDbParameter);

            oleDbParameter = new OleDbParameter("@SRBMinFreeSpace", OleDbType.Integer);
            oleDbParameter.Value = server.m_SRBackupInfo.m_nMinFreeSpace;
            oleDbCommand.Parameters.Add(oleDbParameter);

            oleDbParameter = new OleDbParameter("@SRBUseAutoRemoveFile", OleDbType.Integer);
            oleDbParameter.Value = server.m_SRBackupInfo.m_nUseAutoRemoveFile;
            oleDbCommand.Parameters.Add(oleDbParameter);

            oleDbParameter = new OleDbParameter("@SRBAutoRemoveDay", OleDbType.Integer);
            oleDbParameter.Value = server.m_SRBackupInfo.m_nAutoRemoveDay;
            oleDbCommand.Parameters.Add(oleDbParameter);

            oleDbParameter = new OleDbParameter("@SRBUseOverwrite", OleDbType.Integer);
            oleDbParameter.Value = server.m_SRBackupInfo.m_nUseOverwrite;
            oleDbCommand.Parameters.Add(oleDbParameter);

            oleDbParameter = new OleDbParameter("@SRBRetryCycle", OleDbType.Integer);
            oleDbParameter.Value = server.m_SRBackupInfo.m_nRetryCycle;
            oleDbCommand.Parameters.Add(oleDbParameter);

            // This value is passed under an integer parameter type. The provider converts the
            // value to the declared OleDbType when it runs the command.
            oleDbParameter = new OleDbParameter("@UseSysRestart", OleDbType.Integer);
            oleDbParameter.Value = server.m_SystemCfg.m_bUseSysRestart;
            oleDbCommand.Parameters.Add(oleDbParameter);

            oleDbParameter = new OleDbParameter("@SysRestartDuration", OleDbType.Integer);
            oleDbParameter.Value = server.m_SystemCfg.m_nSysRestartDuration;
            oleDbCommand.Parameters.Add(oleDbParameter);

            // OleDbType.Date is the OLE Automation date type, so the restart time is sent as a
            // date value rather than as text.
            oleDbParameter = new OleDbParameter("@SysRestartTime", OleDbType.Date);
            oleDbParameter.Value = server.m_SystemCfg.m_tSysRestartTime;
            oleDbCommand.Parameters.Add(oleDbParameter);

            // The NTP arguments are the set mode, the server address (up to 128 characters), the
            // schedule flag and the cycle.
            oleDbParameter = new OleDbParameter("@NTPSetMode", OleDbType.Integer);
            oleDbParameter.Value = server.m_NTPInfo.m_nSetMode;
            oleDbCommand.Parameters.Add(oleDbParameter);

            oleDbParameter = new OleDbParameter("@NTPServerAddr", OleDbType.VarChar, 128);
            oleDbParameter.Value = server.m_NTPInfo.m_strAddress;
            oleDbCommand.Parameters.Add(oleDbParameter);

            oleDbParameter = new OleDbParameter("@NTPUseSchedule", OleDbType.Integer);
            oleDbParameter.Value = server.m_NTPInfo.m_nUseSchedule;
            oleDbCommand.Parameters.Add(oleDbParameter);

            oleDbParameter = new OleDbParameter("@NTPCycle", OleDbType.Integer);
            oleDbParameter.Value = server.m_NTPInfo.m_nCycle;
            oleDbCommand.Parameters.Add(oleDbParameter);

            // The HTTP and RTSP ports are read from m_NetworkInfo, next to the storage ports sent
            // earlier.
            oleDbParameter = new OleDbParameter("@HTTPPort", OleDbType.Integer);
            oleDbParameter.Value = server.m_NetworkInfo.m_nHTTPPort;
            oleDbCommand.Parameters.Add(oleDbParameter);

            oleDbParameter = new OleDbParameter("@RTSPPort", OleDbType.Integer);
            oleDbParameter.Value = server.m_NetworkInfo.m_nRTSPPort;
            oleDbCommand.Parameters.Add(oleDbParameter);

            // The three removed-disk values are read straight from the server object, not from a
            // sub-object. The recovery flag from the record settings sits between them.
            oleDbParameter = new OleDbParameter("@RemovedAllocateDisk", OleDbType.Integer);
            oleDbParameter.Value = server.m_RemovedAllocateDisk;
            oleDbCommand.Parameters.Add(oleDbParameter);

            oleDbParameter = new OleDbParameter("@UseRecoverRec", OleDbType.Integer);
            oleDbParameter.Value = server.m_RecordInfo.m_nUseRecoverRec;
            oleDbCommand.Parameters.Add(oleDbParameter);

            oleDbParameter = new OleDbParameter("@RemovedArchiveDisk", OleDbType.Integer);
            oleDbParameter.Value = server.m_RemovedArchiveDisk;
            oleDbCommand.Parameters.Add(oleDbParameter);

            oleDbParameter = new OleDbParameter("@RemovedRestoreDisk", OleDbType.Integer);
            oleDbParameter.Value = server.m_RemovedRestoreDisk;
            oleDbCommand.Parameters.Add(oleDbParameter);

            oleDbParameter = new OleDbParameter("@EventDiscardDuration", OleDbType.Integer);
            oleDbParameter.Value = server.m_SystemCfg.m_nEventDiscardDuration;
            oleDbCommand.Parameters.Add(oleDbParameter);

            // A null key is replaced by an empty string, so this argument always carries a string.
            oleDbParameter = new OleDbParameter("@RecEncryptKey", OleDbType.VarChar, 128);
            oleDbParameter.Value = (server.m_RecordInfo.m_strRecEncryptKey != null) ? server.m_RecordInfo.m_strRecEncryptKey : "";
            oleDbCommand.Parameters.Add(oleDbParameter);

            // The explicit casts send the numeric value of the type and algorithm fields, which
            // makes them fit the Integer parameter type.
            oleDbParameter = new OleDbParameter("@RecEncryptType", OleDbType.Integer);
            oleDbParameter.Value = (int)server.m_RecordInfo.m_nRecEncryptType;
            oleDbCommand.Parameters.Add(oleDbParameter);

            oleDbParameter = new OleDbParameter("@RecEncryptAlgorithm", OleDbType.Integer);
            oleDbParameter.Value = (int)server.m_RecordInfo.m_nRecEncryptAlgorithm;
            oleDbCommand.Parameters.Add(oleDbParameter);
        }

        /// <summary>
        /// Device 정보 관련 Stored Procedure 인자값 관련 함수
        /// </summary>
        private void GetDeviceSPParamters(ref NIWOLEDBCommand oleDbCommand, BaseObj qryObj)
        {
            // Same guard as the server method: anything that is not a Device leaves the command
            // untouched.
            Device device = qryObj as Device;
            if (device == null) return;
            OleDbParameter oleDbParameter;

            // The UID is cast to int to match the Integer parameter, as in the server method.
            oleDbParameter = new OleDbParameter("@UID", OleDbType.Integer);
            oleDbParameter.Value = (int)device.m_nUID;
            oleDbCommand.Parameters.Add(oleDbParameter);

            // The OID conversion is the same as in the server method: bytes go through NVRUtil
            // into text of at most 20 characters.
            oleDbParameter = new OleDbParameter("@OID", OleDbType.VarChar, 20);
            string strOID = "";
            NVRUtil.ConvertbyteOIDTostrOID(ref strOID, device.m_byteOID);
            oleDbParameter.Value = strOID;
            oleDbCommand.Parameters.Add(oleDbParameter);

            // Unlike the other numeric fields, the unit capability goes as text. It is converted
            // through long to decimal digits, so a value of 4096 is sent as "4096" in a field of
            // at most 32 characters.
            oleDbParameter = new OleDbParameter("@UnitCap", OleDbType.VarChar, 32);
            oleDbParameter.Value = ((long)device.m_nUnitCap).ToString();
            oleDbCommand.Parameters.Add(oleDbParameter);

            oleDbParameter = new OleDbParameter("@VendorName", OleDbType.VarChar, 50);
            oleDbParameter.Value = device.m_strVendorName;
            oleDbCommand.Parameters.Add(oleDbParameter);

            oleDbParameter = new OleDbParameter("@ModelName", OleDbType.VarChar, 50);
            oleDbParameter.Value = device.m_strModelName;
            oleDbCommand.Parameters.Add(oleDbParameter);

            oleDbParameter = new OleDbParameter("@Version", OleDbType.VarChar, 128);
            oleDbParameter.Value = device.m_strVersion;
            oleDbCommand.Parameters.Add(oleDbParameter);

            // The address type is sent ahead of the MAC and address fields.
            oleDbParameter = new OleDbParameter("@AddressType", OleDbType.Integer);
            oleDbParameter.Value = device.m_nAddressType;
            oleDbCommand.Parameters.Add(oleDbParameter);

            // This is the only fixed-length Char parameter here. Its 17 characters match a
            // separated six-octet MAC.
            oleDbParameter = new OleDbParameter("@MACAddress", OleDbType.Char, 17);
            oleDbParameter.Value = device.m_strMACAddress;
            oleDbCommand.Parameters.Add(oleDbParameter);

            // The device address allows 128 characters, so it can hold a host name as well as a
            // dotted IP.
            oleDbParameter = new OleDbParameter("@Address", OleDbType.VarChar, 128);
            oleDbParameter.Value = device.m_strAddress;
            oleDbCommand.Parameters.Add(oleDbParameter);

            oleDbParameter = new OleDbParameter("@DevicePort", OleDbType.Integer);
            oleDbParameter.Value = device.m_nDevicePort;
            oleDbCommand.Parameters.Add(oleDbParameter);

            oleDbParameter = new OleDbParameter("@HTTPPort", OleDbType.Integer);
            oleDbParameter.Value = device.m_nHttpPort;
            oleDbCommand.Parameters.Add(oleDbParameter);

            // The device user ID allows 50 characters, shorter than the server's 64. The password
            // keeps the same 128-character width.
            oleDbParameter = new OleDbParameter("@UserID", OleDbType.VarChar, 50);
            oleDbParameter.Value = device.m_strUserID;
            oleDbCommand.Parameters.Add(oleDbParameter);

            oleDbParameter = new OleDbParameter("@Password", OleDbType.VarChar, 128);
            oleDbParameter.Value = device.m_strPassword;
            oleDbCommand.Parameters.Add(oleDbParameter);

            // The device DDNS ID allows only 20 characters, against 64 for the server's DDNS ID.
            oleDbParameter = new OleDbParameter("@Enc", OleDbType.Integer);
            oleDbParameter.Value = device.m_nEnc;
            oleDbCommand.Parameters.Add(oleDbParameter);

            oleDbParameter = new OleDbParameter("@DDNSID", OleDbType.VarChar, 20);
            oleDbParameter.Value = device.m_strDDNSID;
            oleDbCommand.Parameters.Add(oleDbParameter);

            oleDbParameter = new OleDbParameter("@DisplayName", OleDbType.VarChar, 50);
            oleDbParameter.Value = device.m_strDisplayName;
            oleDbCommand.Parameters.Add(oleDbParameter);

            // Two protocol values are sent: ProtocolType here and DeviceProtocolType after the
            // remote name. They are read from different fields.
            oleDbParameter = new OleDbParameter("@ProtocolType", OleDbType.Integer);
            oleDbParameter.Value = device.m_nProtocolType;
            oleDbCommand.Parameters.Add(oleDbParameter);

            oleDbParameter = new OleDbParameter("@RemoteName", OleDbType.VarChar, 64);
            oleDbParameter.Value = device.m_strRemoteName;
            oleDbCommand.Parameters.Add(oleDbParameter);

            oleDbParameter = new OleDbParameter("@DeviceProtocolType", OleDbType.Integer);
            oleDbParameter.Value = device.m_nDeviceProtocolType;
            oleDbCommand.Parameters.Add(oleDbParameter);

            // The IP address is a separate field from the Address sent earlier. It is added last,
            // so it is the final argument in the device list.
            oleDbParameter = new OleDbParameter("@IpAddress", OleDbType.VarChar, 128);
            oleDbParameter.Value = device.m_strIPAddress;
            oleDbCommand.Parameters.Add(oleDbParameter);
        }
    }
}
