/*
 * Declares serializable data classes for control settings, authority records, PTZ autotracking and
 * manual backup, plus small int enums for action, authority and archiving task kinds. The classes
 * hold public fields and no methods, so callers fill and read them directly. BaseCtrl adds m_nUID
 * and m_nParentUID on top of BaseObj, and the alarm-out and autotracking classes inherit that
 * pair.
 */
using System;
using System.Collections.Generic;
using System.Xml.Serialization;
using System.IO; //Path
using System.Runtime.Serialization.Formatters.Binary;

using CommonLib;
using CommonLib.Control;

namespace CommonLib.Control
{
    using Int8  = System.SByte;
    using UInt8 = System.Byte;
    using Int16 = System.Int16;
    using UInt16 = System.UInt16;
    using Int32 = System.Int32;
    using UInt32 = System.UInt32;
    using UInt64 = System.UInt64;
    #region Enum
    // Camera Setting Action Type
    public enum ACTION_TYPE : int
    {
        GET         = 0,
        RELEASE     = 1
    }

    public enum AUTH_TYPE : int
    {
        NONE        = 0,
        SEARCH      = 1
    }

    /// <summary>
    /// Sequential kinds 0 to 3, not bits, so one field holds one task kind at a time.
    /// </summary>
    public enum ARCHIVING_TASK_TYPE : int
    {
        NONE                   = 0,
        COPY                   = 1,
        REDUCE_FRAME_IFRAME_ONLY = 2,
        ENCRYPTION             = 3
    }
    #endregion
    #region Struct
    #endregion
    #region Class
    #region Control
    [Serializable]
    public class AlarmOutSetup : BaseCtrl
    {
        /// <summary>
        /// This Int32 m_nUID hides the UInt32 m_nUID inherited from BaseCtrl. Code that holds the
        /// object as AlarmOutSetup reads this field, code that holds it as BaseCtrl reads the
        /// other, and the two are separate fields.
        /// </summary>
        public Int32        m_nUID;
        public ALARM_OUT_TYPE   m_nType;
        public ALARM_OUT_MODE   m_nMode;
        public Int32            m_nDuration;
    };
    #endregion
    #region Authority
    [Serializable]
    public class Authority : BaseObj
    {
        public UInt32 m_nParentUID;
        public UInt32 m_nUID;
        public byte authority_type;
        public byte action_type;
    }
    #endregion
    #region PTZ and Autotracking
    [Serializable]
    public class BaseCtrl : BaseObj
    {
        public UInt32 m_nUID;
        public UInt32 m_nParentUID;
    }

    [Serializable]
    public class Autotracking : BaseCtrl
    {
        public AUTOTRACKING_PARAM m_nParameter;
        public bool m_bEnable;
    }

    [Serializable]
    public class AutotrackingOptions : BaseCtrl
    {
        public CAMERA_SETTING_ACTION m_nTargetLockCoodinateAction;
        public CAMERA_SETTING_ACTION m_nEnableAction;
    }

    [Serializable]
    public class AutotrackingControl : BaseCtrl
    {
        public AUTOTRACKING_PARAM m_nParameter;
        
        public int m_nTargetLockCoordinateX;
        public int m_nTargetLockCoordinateY;
    }
    #endregion

    #region Manual_Backup
    [Serializable()]
    public class BackupManual : BaseObj
    {
        public DateTime m_tRangeStartTime;
        public DateTime m_tRangeEndTime;
        public DateTime m_tRangeStartTimeLocal;

        public int m_nRangeStartTime;
        public int m_nRangeEndTime;
        public BACKUP_FILE_TYPE m_nFileFormat;
        
        /// <summary>
        /// Not initialized here, so it stays null until a caller assigns a list; code adding camera
        /// UIDs must create it first.
        /// </summary>
        public System.Collections.Generic.List<UInt32> m_lstCameraUID;
        public BACKUP_DEVICE_TYPE m_nDeviceType;

        public string m_strPath;
        public UInt32 m_nSize;
        public UInt32 m_nProgress;
        public int m_nOverlapTrackID;
 
        public int m_nOverlapTrackIndex;
        public int m_nOverlapTrackCount;
    }

    [Serializable()]
    public class BackupManualResponse : BaseObj
    {
        public BACKUP_DEVICE_TYPE m_nDeviceType;
        public UInt32 m_nBackupSize;
        public UInt32 m_nDiskFreeSize;
        public UInt32 m_nDiskTotalSize;
        /// <summary>
        /// The job is held twice, as text in m_strJob and as a BACKUP_JOB value in m_nJob;
        /// m_nResult also uses BACKUP_JOB.
        /// </summary>
        public string m_strJob;
        public BACKUP_JOB m_nJob;
        
        public UInt32 m_nProgress;
        public BACKUP_JOB   m_nResult;
        public string m_strDisk;
        
        public int m_nOverlapTrackCount;  
    }
    #endregion
    #endregion
}
