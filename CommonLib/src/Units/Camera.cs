/*
 * Holds one camera channel of a device as a serializable Unit: capability flags, on/off switches
 * stored as ints, live, record and mobile video sources with their UIDs, remote identity, and the
 * recording and archive settings grouped in CameraRecord and CameraArchive. The constructor
 * creates the OID buffers, remote strings, both settings objects and the linked alarm-in list, so
 * a new camera has none of them null.
 */
using System;
using System.Collections.Generic;
using CommonLib.Control;

namespace CommonLib.Units
{
    /// <summary>
    /// A camera channel of a device: its capabilities, video sources, recording and archive
    /// settings, activation and the alarm inputs linked to it.
    /// </summary>
    [Serializable]
    public class Camera : Unit
    {
        /// <summary>
        /// Ten bytes from the constructor, as is m_byteRemoteOID below.
        /// </summary>
        public byte[] m_byteOID;
        public UNIT_CAP m_nUnitCap;
        public PTZ_CAP m_nPtzCap;
        public PLAY_CAP m_nPlayCap;
        public PLAY_SPEED_CAP m_nSpeedCap;
        public PLAY_SPEED_CAP m_nSpeedSlowCap;

        /// <summary>
        /// These switches are ints rather than bools, so a new camera starts with each at 0 until
        /// something sets it.
        /// </summary>
        public int m_bVideoOn;
        public int m_bAudioOn;
        public int m_bCovert;
        public int m_bAudioRecOn;
        public int m_bRecEncryptOn;
        public int m_bAutoRecoveryBackupOn;

        public CameraRecord m_Record;
        public CameraArchive m_Archive;
        public int m_nEventDuration;
        public uint m_nEventRecordingProfileOn;

        public int m_nVideoSourceCount;
        public VIDEO_SOURCE m_LiveVideoSource;
        public VIDEO_SOURCE m_LiveVideoSource2;
        public VIDEO_SOURCE m_RecordVideoSource;
        public VIDEO_SOURCE m_RecordVideoSource2;
        public VIDEO_SOURCE m_MobileVideoSource;
        /// <summary>
        /// Each UID sits beside its VIDEO_SOURCE field above; this class sets neither and does not
        /// derive one from the other.
        /// </summary>
        public uint m_nLiveVideoSourceUID;
        public uint m_nLiveVideoSource2UID;
        public uint m_nRecordVideoSourceUID;
        public uint m_nRecordVideoSource2UID;
        public uint m_nMobileVideoSourceUID;

        public CAMERA_RESOLUTION m_NormalCamResolution;
        public CAMERA_QUALITY m_NormalCamQuality;
        public int m_NormalCamFrameRate;
        public uint m_nResolutionCap;
        public uint m_nFrameRateCap;
        public uint m_nQualityCap;

        /// <summary>0 off, 1 on, or ACTIVATION_STATE_UNAPPROVED.</summary>
        public int m_bActivated;
        public int m_nActivationIndex;

        public uint m_nScheduleRemoteBackupUID;
        public byte[] m_byteRemoteOID;
        public string m_strRemoteName;
        public string m_strRemoteModel;

        /// <summary>
        /// Holds UIDs of AlarmIn units rather than the objects themselves; it starts empty.
        /// </summary>
        public List<uint> m_lstLinkedAlarmInUID;

        public Camera()
        {
            m_byteOID = new byte[10];
            m_byteRemoteOID = new byte[10];
            m_strRemoteName = "";
            m_strRemoteModel = "";
            // Both parts are classes made here, so m_Record and m_Archive can be used on a new
            // camera without a null check.
            m_Record = new CameraRecord();
            m_Archive = new CameraArchive();
            m_lstLinkedAlarmInUID = new List<uint>();
        }

        /// <summary>Shallow copy, as Device.Copy: arrays, lists and parts are shared.</summary>
        public Camera Copy()
        {
            return (Camera)this.MemberwiseClone();
        }
    }

    /// <summary>Recording settings of a camera.</summary>
    [Serializable]
    public class CameraRecord
    {
        /// <summary>
        /// CameraRecord has no constructor, so a new one has each time, rate, type and disk field
        /// at its zero value.
        /// </summary>
        public uint m_nScheduleUID;
        public RECORD_TYPE m_nRecType;
        public uint m_nMotionPreRecTime;
        public uint m_nMotionPostRecTime;
        public uint m_nAlarmPreRecTime;
        public uint m_nAlarmPostRecTime;
        public uint m_nVlossPreRecTime;
        public uint m_nIVPreRecTime;
        public uint m_nIVPostRecTime;
        public uint m_nAudioPreRecTime;
        public uint m_nAudioPostRecTime;

        public int m_NormalRecFPS;
        public REC_FRAME_TYPE m_NormalRecFrameType;
        public int m_EventRecFPS;
        public REC_FRAME_TYPE m_EventRecFrameType;
        public int m_NormalMaxRecFPS;
        public REC_FRAME_TYPE m_NormalMaxRecFrameType;
        public int m_EventMaxRecFPS;
        public REC_FRAME_TYPE m_EventMaxRecFrameType;

        public DRIVE_INDEX m_RecDisk;
        public DRIVE_INDEX m_RemovedRecDisk;
        public uint m_nRemovedScheduleUID;
        public int m_nAutoRemoveDay;
    }

    /// <summary>Archive settings of a camera.</summary>
    [Serializable]
    public class CameraArchive
    {
        /// <summary>
        /// CameraArchive likewise starts with its DRIVE_INDEX at the zero value.
        /// </summary>
        public DRIVE_INDEX m_ArchiveDisk;
    }
}
