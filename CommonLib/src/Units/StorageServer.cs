/*
 * Models one storage server as a serializable Unit carrying its identity, account and network
 * strings, several settings objects, three removed-drive indexes and its disk list. The
 * constructor creates every settings object and list and sets its strings to empty, then calls the
 * Initialize methods of DDNSInfo, SystemCfg and NTPInfo so each can set its own starting values.
 * RecordInfo, BackupInfo and SRBackupInfo have no constructors, so their numbers begin at zero.
 */
using System;
using System.Collections.Generic;
using CommonLib.Control;

namespace CommonLib.Units
{
    /// <summary>
    /// A storage server: account, network, DDNS, NTP, record, backup and system settings, the disks
    /// it records on and the drives removed from recording, archive and restore.
    /// </summary>
    [Serializable]
    public class StorageServer : Unit
    {
        public byte[] m_byteOID;
        public NetworkInfo m_NetworkInfo;
        public List<string> m_lstPeerAddress;

        public string m_strUserID;
        public string m_strPassword;
        public string m_strMasterMAC;
        public SERVER_MODE m_nServerMode;
        public string m_strVersion;
        public string m_strModel;
        public string m_strLicenseKeyInfo;

        public RecordInfo m_RecordInfo;
        public DDNSInfo m_DDNSInfo;
        public SystemCfg m_SystemCfg;
        public EventSound m_EventSound;
        public BackupInfo m_BackupInfo;
        public SRBackupInfo m_SRBackupInfo;
        public NTPInfo m_NTPInfo;

        /// <summary>
        /// Each starts at DRIVE_INDEX's zero value until set.
        /// </summary>
        public DRIVE_INDEX m_RemovedAllocateDisk;
        public DRIVE_INDEX m_RemovedArchiveDisk;
        public DRIVE_INDEX m_RemovedRestoreDisk;

        /// <summary>Local disks as DiskInfo, network disks as NetworkDiskInfo.</summary>
        public List<DiskInfo> m_lstDiskInfo;

        public StorageServer()
        {
            m_byteOID = new byte[10];
            m_NetworkInfo = new NetworkInfo();
            // NetworkInfo's members are filled in here after construction, so a new server's NIC
            // list and multicast address are not null.
            m_NetworkInfo.m_lstNicInfo = new List<NicInfo>();
            m_NetworkInfo.m_strMulticastAddress = "";
            m_lstPeerAddress = new List<string>();

            m_strUserID = "";
            m_strPassword = "";
            m_strMasterMAC = "";
            m_strVersion = "";
            m_strModel = "";
            m_strLicenseKeyInfo = "";

            m_RecordInfo = new RecordInfo();
            m_DDNSInfo = new DDNSInfo();
            m_DDNSInfo.Initialize();
            m_SystemCfg = new SystemCfg();
            // Both lists are assigned before InitializeSetting and InitializeLog run, so those
            // calls find them already created.
            m_SystemCfg.m_lstNicInfo = new List<NicInfo>();
            m_SystemCfg.m_lstAllowedIP = new List<string>();
            m_SystemCfg.InitializeSetting();
            m_SystemCfg.InitializeLog();
            m_EventSound = new EventSound();
            // Both sound strings start empty rather than null.
            m_EventSound.m_strDeviceEventSound = "";
            m_EventSound.m_strRecordEventSound = "";
            m_BackupInfo = new BackupInfo();
            m_SRBackupInfo = new SRBackupInfo();
            m_NTPInfo = new NTPInfo();
            m_NTPInfo.Initialize();

            // Starts empty; a network entry can be told apart by the DRIVE_TYPE.NETWORK_DRIVE its
            // NetworkDiskInfo constructor sets.
            m_lstDiskInfo = new List<DiskInfo>();
        }

        /// <summary>Shallow copy, as Device.Copy: lists and settings objects are shared.</summary>
        public StorageServer Copy()
        {
            return (StorageServer)this.MemberwiseClone();
        }
    }

    /// <summary>Recording settings of a storage server.</summary>
    [Serializable]
    public class RecordInfo
    {
        public int m_nFileSize;
        public int m_nUseAutoRemoveFile;
        public int m_nAutoRemoveDay;
        public int m_nUseOverwrite;
        public int m_nMinFreeSpace;
        public int m_nUseRecoverRec;
        public int m_nMaxPreRec;
        public int m_nFSEventDiscardDuration;
        /// <summary>
        /// No value is set here, so a new server's key is null until assigned.
        /// </summary>
        public string m_strRecEncryptKey;
        public RECORD_ENCRYPT_TYPE m_nRecEncryptType;
        public RECORD_ENCRYPT_ALGORITHM m_nRecEncryptAlgorithm;
    }

    /// <summary>Scheduled backup settings of a storage server.</summary>
    [Serializable]
    public class BackupInfo
    {
        public int m_nRetryCycle;
        public int m_nRetryCount;
        /// <summary>
        /// BackupInfo and SRBackupInfo keep their own auto-remove switch and day count, separate
        /// from RecordInfo's pair.
        /// </summary>
        public int m_nUseAutoRemoveFile;
        public int m_nAutoRemoveDay;
    }

    /// <summary>Remote backup storage settings of a storage server.</summary>
    [Serializable]
    public class SRBackupInfo
    {
        public int m_nFileSize;
        public int m_nMinFreeSpace;
        public int m_nUseAutoRemoveFile;
        public int m_nAutoRemoveDay;
        public int m_nUseOverwrite;
        public int m_nRetryCycle;
    }
}
