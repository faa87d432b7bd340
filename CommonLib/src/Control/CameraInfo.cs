using System;
using System.Collections.Generic;
using System.IO;
using System.Net.NetworkInformation;

using CommonLib;
using CommonLib.Network;
using CommonLib.IManager;

namespace CommonLib.Control
{
    #region CameraVideoInfo
    /// <summary>비디오 정보(압축 방법, 품질, 압축률, 프레임, 해상도) 데이터 struct</summary>
    [Serializable]
    public class CameraVideoInfo : BaseObj
    {
        /// <summary>녹화된 객체 UID</summary>
        public uint m_nUID;
        /// <summary>데이터 변경 타입</summary>
        public VIDEO_CHANGE_TYPE m_ChangedType;
        /// <summary>압축 방법</summary>
        public CODEC_TYPE m_CodecType;
        /// <summary>품질</summary>
        public ushort m_Quality;
        /// <summary>압축률</summary>
        public ushort m_Compression;
        /// <summary>프레임</summary>
        public ushort m_FrameRate;
        /// <summary>해상도</summary>
        public CameraResolution m_Resolution;
        
        /// <summary>
        /// Rate-control mode for this stream; it selects which of the CBR or VBR limits in
        /// CameraResolution apply to m_Bitrate.
        /// </summary>
        public BITRATE_CONTROL_TYPE m_BitrateControl;

        /// <summary>
        /// Target bitrate, meaningful only together with m_BitrateControl; the valid range comes
        /// from the min/max CBR or VBR fields of the chosen resolution.
        /// </summary>
        public uint m_Bitrate;

        /// <summary>
        /// Group-of-pictures length, to be kept within the m_nGOPSizeMin to m_nGOPSizeMax range
        /// that CodecInfo reports for the codec.
        /// </summary>
        public ushort m_GOPSize;
    }
    #endregion

    #region CodecInfo, CameraResolution
    /// <summary>코덱 정보 데이터 struct</summary>
    [Serializable]
    public class CodecInfo : BaseObj
    {
        /// <summary>Codec ID(ProfileToken)</summary>
        public ushort m_nCodecID;
        /// <summary>데이터 변경 타입</summary>
        public VIDEO_CHANGE_TYPE m_ChangedType;
        /// <summary>codec종류</summary>
        public CODEC_TYPE m_CodecType;
        /// <summary>Quality 개수</summary>
        public ushort m_nQualityCount;
        /// <summary>Quality 현재값(Analog Only)</summary>
        public ushort m_nQualityValue;
        /// <summary>Compression 개수(Analog Only)</summary>
        public ushort m_nCompressionCount;
        /// <summary>Compression 현재값(Analog Only)</summary>
        public ushort m_nCompressionValue;
        /// <summary>Frame Rate 개수</summary>
        public ushort m_nFrameRateCount;
        /// <summary>Frame Rate 현재값</summary>
        public ushort m_nFrameRateValue;
        /// <summary>Resolution 개수</summary>
        public ushort m_nResolutionCount;
        /// <summary>Resolution 현재값</summary>
        public ushort m_nResolutionValue;
        /// <summary>Frame Rate 배열</summary>
        public List<ushort> m_lstFrameRateInfo;
        /// <summary>Resolution 배열</summary>
        public List<CameraResolution> m_lstResolutionInfo;
        /// <summary>Bitrate Control 개수</summary>
        public ushort m_nBitrateControlCount;
        /// <summary>Bitrate Control 현재값</summary>
        public BITRATE_CONTROL_TYPE m_BitrateControlValue;
        /// <summary>Bitrate 현재값</summary>
        public uint m_nBitrateValue;
        /// <summary>GOP Size 최소값</summary>
        public ushort m_nGOPSizeMin;
        /// <summary>GOP Size 최대값</summary>
        public ushort m_nGOPSizeMax;
        /// <summary>GOP Size 현재값</summary>
        public ushort m_nGOPSizeValue;
        /// <summary>ProfileMode</summary>
        public uint m_ProfileMode;
        /// <summary>SensorResolution</summary>
        public SensorResolution m_SensorResolution;

        public CodecInfo()
        {
            m_SensorResolution = new SensorResolution();
        }
    }
    /// <summary>해상도 정보 데이터 struct</summary>
    [Serializable]
    public class CameraResolution : BaseObj
    {
        /// <summary>resolution width</summary>
        public ushort m_nWidth;
        /// <summary>resolution height</summary>
        public ushort m_nHeight;
        /// <summary>resolution framerate</summary>
        public uint m_nMaxFramerate;
        /// <summary>resolution minimum CBR bitrate</summary>
        public uint m_nMinCBRBitrate;
        /// <summary>resolution maximum CBR bitrate</summary>
        public uint m_nMaxCBRBitrate;
        /// <summary>resolution minimum VBR bitrate</summary>
        public uint m_nMinVBRBitrate;
        /// <summary>resolution maximum VBR bitrate</summary>
        public uint m_nMaxVBRBitrate;
        /// <summary>resolution default CBR bitrate</summary>
        public uint m_nDefaultCBRBitrate;
        /// <summary>resolution default VBR bitrate</summary>
        public uint m_nDefaultVBRBitrate;
        /// <summary>resolution truncate flag</summary>
        public uint m_bTruncated;
    }
    /// <summary>센서 해상도</summary>
    [Serializable]
    public class SensorResolution : BaseObj
    {
        /// <summary>sensor width</summary>
        public int m_nWidth;
        /// <summary>sensor height</summary>
        public int m_nHeight;
    }
    #endregion

    #region PtzPos

    /// <summary>
    /// PTZ command category; each value is combined with a PTZ_ACTION that names the concrete step.
    /// NONE = 0 is the default of an unset field, so a zeroed message carries no command.
    /// </summary>
    public enum PTZ_COMMAND
    {
        /// <summary>
        /// Members after NONE number on implicitly from 1, so inserting or reordering a member
        /// shifts every later value and breaks peers that send the number.
        /// </summary>
        NONE = 0,
        /// <summary>PTZ 상대위치</summary>
        MOVE_PTZ,
        /// <summary>PPTZ 상대위치</summary>
        MOVE_PPTZ,
        /// <summary>MENU</summary>
        MENU,
        /// <summary>PRESET(nText == 있으면 PresetSet, 없으면 PresetReference)</summary>
        PRESET,
        /// <summary>AUTOPAN</summary>
        AUTOPAN,
        /// <summary>SCAN</summary>
        SCAN,
        /// <summary>PATTERN</summary>
        PATTERN,
        /// <summary>AREA_ZOOM(Platform Request 좌표를 PTZ 좌표로 계산)</summary>
        AREA_ZOOM,
        /// <summary>ZOOM_1x</summary>
        ZOOM_1x,
        /// <summary>SWING</summary>
        SWING,
        /// <summary>TOUR</summary>
        TOUR,
        /// <summary>AREA_ZOOM - Absoult Postion</summary>
        AREA_ZOOM_ABS,
        /// <summary>AUTORUN</summary>
        AUTORUN
    }

    /// <summary>PTZ - 모드 명령</summary>
    public enum PTZ_ACTION
    {
        /// <summary>정지</summary>
        NONE = 0,
        /// <summary>상</summary>
        UP,
        /// <summary>하</summary>
        DOWN,
        /// <summary>좌</summary>
        LEFT,
        /// <summary>우</summary>
        RIGHT,
        /// <summary>상좌</summary>
        UP_LEFT,
        /// <summary>취소</summary>
        CANCEL,
        /// <summary>상우</summary>
        UP_RIGHT,
        /// <summary>하좌</summary>
        DOWN_LEFT,
        /// <summary>하우</summary>
        DOWN_RIGHT,
        /// <summary>줌인</summary>
        ZOOM_IN,
        /// <summary>줌아웃</summary>
        ZOOM_OUT,
        /// <summary>포커스 근접</summary>
        FOCUS_NEAR,
        /// <summary>포커스 원거리</summary>
        FOCUS_FAR,
        /// <summary>포커스 정지</summary>
        FOCUS_STOP,
        /// <summary>조리개 열기</summary>
        IRIS_OPEN,
        /// <summary>조리개 닫기</summary>
        IRIS_CLOSE,
        /// <summary>FreeMove</summary>
        FREE_MOVE,
        /// <summary>Speed Zoom In</summary>
        SPEED_ZOOM_IN,
        /// <summary>Speed Zoom Out</summary>
        SPEED_ZOOM_OUT,
        /// <summary>Stop</summary>
        STOP,
        /// <summary>확인</summary>
        ENTER,
        /// <summary>ON</summary>
        ON,
        /// <summary>OFF</summary>
        OFF,
        /// <summary>Move</summary>
        MOVE,
        /// <summary>Get</summary>
        LIST_GET,
        /// <summary>Add</summary>
        LIST_ADD,
        /// <summary>Delete</summary>
        LIST_DELETE,
        /// <summary>DeleteAll</summary>
        LIST_DELETE_ALL,
        /// <summary>Home Go</summary>
        HOME_GO,
        /// <summary>Home Set</summary>
        HOME_SET,
        /// <summary>Simple Focus</summary>
        SIMPLE_FOCUS,
        /// <summary>3축 이동</summary>
        THREE_AXIS_MOVE
    }
    /// <summary>PTZ 좌표</summary>
    [Serializable]
    public class PtzPos : BaseObj
    {
        /// <summary>서버 특성 ID</summary>
        public byte[] m_aOID;
        /// <summary>Preset</summary>
        public int m_nUID;
        /// <summary>mode 0x1: Relative 0x2: Absolute</summary>
        public int m_nMode;
        /// <summary>Pan Coordinate value</summary>
        public int m_nPan;
        /// <summary>Tilt Coordinate value</summary>
        public int m_nTilt;
        /// <summary>Zoom Coordinate value</summary>
        public int m_nZoom;
        /// <summary>Flip Device mode</summary>
        public int m_Flip;
        /// <summary>Ceiling Device mode</summary>
        public int m_nCeiling;
        /// <summary>Speed Coordinate value</summary>
        public int m_nSpeed;
        /// <summary>부모 PID</summary>
        public uint m_nParentPID;
    }
    #endregion
    #region PtzPosNormalize
    /// <summary>PTZ 좌표</summary>
    [Serializable]
    public class PtzPosNormalize : BaseObj
    {
        /// <summary>서버 특성 ID</summary>
        public byte[] m_aOID;
        /// <summary>Preset</summary>
        public int m_nUID;
        /// <summary>mode 0x1: Relative 0x2: Absolute</summary>
        public int m_nMode;
        /// <summary>Pan Coordinate value(-1 ~ 1)</summary>
        public float m_nPan;
        /// <summary>Tilt Coordinate value(-1 ~ 1)</summary>
        public float m_nTilt;
        /// <summary>Zoom Coordinate value(0 ~ 1)</summary>
        public float m_nZoom;
        /// <summary>Flip Device mode</summary>
        public int m_Flip;
        /// <summary>Ceiling Device mode</summary>
        public int m_nCeiling;
        /// <summary>Speed Coordinate value</summary>
        public int m_nSpeed;
        /// <summary>부모 PID</summary>
        public uint m_nParentPID;
    }
    #endregion

    #region RecordEventList
    /// <summary>녹화 종류</summary>
    public enum RECORD_TYPE : int
    {
        /// <summary>전체</summary>
        ALL = -1,
        /// <summary>없음</summary>
        NONE = 0,
        /// <summary>VideoLoss</summary>
        VIDEOLOSS = 1,
        /// <summary>Alarm</summary>
        ALARM = 2,
        /// <summary>Motion</summary>
        MOTION = 4,
        /// <summary>수동 녹화</summary>
        MANUAL = 8,
        /// <summary>연속 녹화</summary>
        CONTINUOUS = 16,
        /// <summary>이벤트 녹화</summary>
        EVENT = 32,
        /// <summary>ESB</summary>
        ESB = 64,
        /// <summary>IV</summary>
        IV = 128,
        /// <summary>얼굴 감지</summary>
        FACE_DETECTION = 16384,
        /// <summary>오디오 감지</summary>
        AUDIO = 32768,
        /// <summary>암호화</summary>
        ENCRYPTED = 65536,
        /// <summary>사용자 정의</summary>
        USER_DEFINED = 131072,
    }

    /// <summary>레코드 이벤트 구간</summary>
    [Serializable]
    public class RecordEvent : BaseCtrl
    {
        /// <summary>
        /// Camera identifier kept as text here, unlike the byte[] OID fields used by the other
        /// classes in this file.
        /// </summary>
        public string m_sCamOID;
        /// <summary>
        /// Date of the recording file, kept as text; m_nYear, m_nMonth and m_nDay below hold the
        /// same date as numbers.
        /// </summary>
        public string m_sDate;
        /// <summary>
        /// Name of the recording file that holds this event section.
        /// </summary>
        public string m_sFileName;
        /// <summary>
        /// Start time of the section within the day, split into hour, minute, second and
        /// millisecond fields.
        /// </summary>
        public int m_nHour;
        public int m_nMin;
        public int m_nSec;
        public int m_nMSec;
        /// <summary>
        /// Start index and count of this section's entries in m_btEvent; the index and count must
        /// stay within the array length.
        /// </summary>
        public int m_nEventStartIdx;
        public int m_nEventCnt;
        /// <summary>
        /// Raw per-entry event bytes; the per-entry meaning is not decoded in this class.
        /// </summary>
        public byte[] m_btEvent;
        /// <summary>
        /// Start index and count for user-defined events in m_btUserEvent, handled the same way as
        /// the device event range above.
        /// </summary>
        public int m_nUserEventStartIdx;
        public int m_nUserEventCnt;
        /// <summary>
        /// Raw user-defined event bytes, read using m_nUserEventStartIdx and m_nUserEventCnt.
        /// </summary>
        public byte[] m_btUserEvent;
        /// <summary>
        /// Index of the drive that holds the file.
        /// </summary>
        public int m_nDrive;
        /// <summary>
        /// Result code of the lookup that filled this entry.
        /// </summary>
        public int m_nResCode;
        /// <summary>
        /// Absolute path of the recording file; m_sFileName holds only the name.
        /// </summary>
        public string m_sFullPath;
        /// <summary>
        /// Numeric form of the date held as text in m_sDate.
        /// </summary>
        public int m_nYear;
        public int m_nMonth;
        public int m_nDay;
    }
    
    /// <summary>Overlap 속도 트랙</summary>
    [Serializable]
    public class OverlapTrack : BaseCtrl
    {
        /// <summary>시작 시간</summary>
        public DateTime m_tStart;
        /// <summary>종료 시간</summary>
        public DateTime m_tEnd;
        /// <summary>값</summary>
        public List<uint> m_lstTrackValue;
    }
    #endregion

    #region SearchTokenList
    /// <summary>데이터 처리 - 대기 모드</summary>
    public enum SEARCH_TYPE
    {
        /// <summary>비활성화</summary>
        NONE = 0,
        /// <summary>동기</summary>
        SYNC,
        /// <summary>비동기</summary>
        NONSYNC
    }
    #endregion

    #region MediaControl

    /// <summary>MEDIA_CONTROL</summary>
    public enum MEDIA_CONTROL
    {
        /// <summary>정지</summary>
        STOP = 0,
        /// <summary>재생</summary>
        PLAY,
        /// <summary>느린 재생</summary>
        SLOW_PLAY,
        /// <summary>움직임</summary>
        SEEK,
        /// <summary>단계</summary>
        STEP,
        /// <summary>대기</summary>
        PAUSE,
        /// <summary>대기 취소</summary>
        PAUSE_CANCEL,
        /// <summary>말하기 시작</summary>
        TALK_START = 16,
        /// <summary>말하기 중지</summary>
        TALK_STOP,
        /// <summary>말하기</summary>
        TALK_SEND,
    }
    /// <summary>MediaControl</summary>
    [Serializable]
    public class MediaCtrl : BaseCtrl
    {
        /// <summary>VIDEO 객체 UID</summary>
        public uint m_nVideoUID;
        /// <summary>Media ID List</summary>
        public List<uint> m_lstMediaID;
        /// <summary>Media Control 타입</summary>
        public MEDIA_CONTROL m_nControl;
        /// <summary>배속</summary>
        public int m_nSpeed;
        /// <summary>동기화 상태</summary>
        public bool m_isSyncMode;
        /// <summary>시작 시간</summary>
        public DateTime m_tStart;
        /// <summary>종료 시간</summary>
        public DateTime m_tEnd;
        /// <summary>TrackID</summary>
        public int m_nTrackID;
        /// <summary>MediaCtrlID</summary>
        public uint m_nMediaCtrlID;
    }
    #endregion

    #region Export - Config

    /// <summary>Export(device, user)</summary>
    [Serializable]
    public class CfgExport : BaseCtrl
    {
        /// <summary>
        /// Object ID of the unit whose configuration is exported.
        /// </summary>
        public byte[] m_byteOID;
        /// <summary>
        /// Selects whether device or user configuration is exported.
        /// </summary>
        public UNIT_TYPE m_nUnitType;
        /// <summary>
        /// Name of the exported file. A second name is carried for exports that produce two files.
        /// </summary>
        public string m_strFileName;
        public string m_strFileName2;
        /// <summary>
        /// Size is a uint, so a single export file must fit in 4 GB.
        /// </summary>
        public uint m_nFileSize;	// 송신되는 파일의 크기
    }

    #endregion

    #region Import - Config

    /// <summary>Import(device, user)</summary>
    [Serializable]
    public class CfgImport : BaseCtrl
    {
        /// <summary>
        /// Selects whether device or user configuration is imported.
        /// </summary>
        public UNIT_TYPE m_nUnitType;
        public string m_strFileName;
        public uint m_nFileSize;	// 송신되는 파일의 크기
        /// <summary>
        /// Import progress as reported during the transfer.
        /// </summary>
        public uint m_nProgress;
        /// <summary>
        /// Extra parameter passed with the import request.
        /// </summary>
        public int m_nParam;
        /// <summary>
        /// Flag held in a uint; nonzero means network settings are included in the import.
        /// </summary>
        public uint m_bNetSetting;
    }

    #endregion

    #region Night Day, Day Night

    /// <summary>DayNight Mode Struct</summary>
    [Serializable]
    public class DayNight : BaseObj
    {
        /// <summary>serialID</summary>
        public uint m_nUID;
        /// <summary>DayNight Mode</summary>
        public DAY_NIGHT_MODE m_nMode;
    }
        #endregion

    #region Image Setting

    /// <summary>Defog 제어</summary>
    [Serializable]
    public class DefogCtrl : BaseCtrl
    {
        /// <summary>Get 상태</summary>
        public bool m_bGet;
        /// <summary>Defog Mode</summary>
        public uint m_nMode;
        /// <summary>Defog Level</summary>
        public uint m_nLevel;
    }

    /// <summary>카메라 영상 설정</summary>
    [Serializable]
    public class ImageCamera : BaseCtrl
    {
        /// <summary>Backlight</summary>
        public ImageCameraBacklight m_ImageCameraBacklight;
        /// <summary>Exposure</summary>
        public ImageCameraExposure m_ImageCameraExposure;
        /// <summary>DayNight</summary>
        public ImageCameraDayNight m_ImageCameraDayNight;
    }

    /// <summary>카메라 영상 설정 옵션</summary>
    [Serializable]
    public class ImageCameraOptions : BaseCtrl
    {
        /// <summary>Compensation Mode 동작</summary>
        public CAMERA_SETTING_ACTION m_nCompensationModeAction;
        /// <summary>WDR Level 동작</summary>
        public CAMERA_SETTING_ACTION m_nWDRLevelAction;
        /// <summary>P-IRIS Position 동작</summary>
        public CAMERA_SETTING_ACTION m_nPIRISPositionAction;
        /// <summary>DayNight Mode 동작</summary>
        public CAMERA_SETTING_ACTION m_nDayNightModeAction;
        /// <summary>Compensation Mode 범위</summary>
        public IMAGE_CAMERA_COMPENSATION_MODE m_nCompensationModeRange;
        /// <summary>P-IRIS Position 최대값</summary>
        public uint m_nPIRISPositionMax;
        /// <summary>P-IRIS Position 최소값</summary>
        public uint m_nPIRISPositionMin;
        /// <summary>DayNight Mode 범위</summary>
        public IMAGE_CAMERA_DAYNIGHT_MODE m_nDayNightModeRange;
    }

    /// <summary>영상 보정 설정</summary>
    [Serializable]
    public class ImageEnhancement : BaseCtrl
    {
        /// <summary>설정 항목</summary>
        public IMAGE_ENHANCEMENT_PARAM m_nParameter;
        /// <summary>DIS 사용 여부</summary>
        public bool m_bDISEnable;
    }

    /// <summary>영상 보정 설정 옵션</summary>
    [Serializable]
    public class ImageEnhancementOptions : BaseCtrl
    {
        /// <summary>DIS 사용 동작</summary>
        public CAMERA_SETTING_ACTION m_nDISEnableAction;
    }

    /// <summary>포커스/줌 제어</summary>
    [Serializable]
    public class ImageFocusControl : BaseCtrl
    {
        /// <summary>설정 항목</summary>
        public IMAGE_FOCUS_PARAM m_nParameter;
        /// <summary>Focus</summary>
        public int m_nFocus;
        /// <summary>Zoom</summary>
        public int m_nZoom;
    }

    /// <summary>포커스/줌 제어 옵션</summary>
    [Serializable]
    public class ImageFocusOptions : BaseCtrl
    {
        /// <summary>Zoom 동작</summary>
        public CAMERA_SETTING_ACTION m_nZoomAction;
        /// <summary>Focus 동작</summary>
        public CAMERA_SETTING_ACTION m_nFocusAction;
        /// <summary>Zoom 제어 단계</summary>
        public List<int> m_lstZoomControlLevel;
        /// <summary>Focus 제어 단계</summary>
        public List<int> m_lstFocusControlLevel;
    }
    #endregion

    #region VideoGetInfo

    /// <summary>Video Get Information</summary>
    [Serializable]
    public class VideoGetInfo : BaseObj
    {
        /// <summary>SerialID</summary>
        public uint m_nUID;
        /// <summary>CodecCount</summary>
        public ushort m_nCodecCount;
        /// <summary>CurrentCodecID</summary>
        public ushort m_nCurrentCodecID;
        /// <summary>Codec Info</summary>
        public List<CodecInfo> m_lstCodecInfo;
        /// <summary>ProfileToken</summary>
        public string m_strProfileToken;
        /// <summary>Get 상태</summary>
        public bool m_bGet;

    }
    #endregion

    #region RegInfo

    /// <summary>Device ID Struct</summary>
    [Serializable]
    public class DeviceID : BaseObj
    {
        /// <summary>DeviceID</summary>
        public int m_nDeviceID;
        /// <summary>SP Path</summary>
        public string m_strSPPath;
    }

    /// <summary>Reg Info</summary>
    [Serializable]
    public class RegInfo : BaseObj
    {
        /// <summary>DeviceID Info</summary>
        public List<DeviceID> m_lstDeviceID;
        /// <summary>Vendor Info</summary>
        public List<Vendor> m_lstVendor;
        /// <summary>MaxDeviceCount</summary>
        public int m_nMaxDeviceCount;
    }

    /// <summary>Vendor Struct</summary>
    [Serializable]
    public class Vendor : BaseObj
    {
        /// <summary>Vendor Name</summary>
        public string m_strVendorName;
        /// <summary>Device Name</summary>
        public string m_strDeviceName;
        /// <summary>Device ID</summary>
        public int m_nDeviceID;
        /// <summary>IP주소 설정 시 ExistMAC을 1로 설정</summary>
        public int m_nExistMAC;
        /// <summary>Update</summary>
        public int m_nUpdate = 0; //0~10 Request, 11~ Update
        /// <summary>AddressType</summary>
        public string m_strAddressType;
        /// <summary>IP</summary>
        public string m_strIP;
        /// <summary>URL</summary>
        public string m_strURL = "";
        /// <summary>QuavilorDDNS</summary>
        public string m_strQuavilorDDNS;
        /// <summary>iPOLiSDDNS</summary>
        public string m_striPOLiSDDNS;
        /// <summary>Svc.v6.5 SUNAPI Support Device</summary>
        public int m_nSupportSUNAPI;
    }
    #endregion

    #region MediaReq

    /// <summary>Media Request</summary>
    [Serializable]
    public class MediaReq : BaseCtrl
    {
        /// <summary>VIDEO 객체 UID</summary>
        public uint m_nVideoUID;
        /// <summary>Media ID</summary>
        public uint m_nMediaID;
        /// <summary>AGENT Media ID</summary>
        public uint m_nAgentMID;
        /// <summary>서버 특성 ID</summary>
        public byte[] m_aOID;
        /// <summary>Stream 종류</summary>
        public STREAM_TYPE m_nStreamType;
        /// <summary>Metadata 종류</summary>
        public METADATA_TYPE m_nMetadataType;
        /// <summary>Client Protocol Type</summary>
        public CLIENT_PROTOCOL_TYPE m_nPtclType;
        /// <summary>멀티캐스트 ID</summary>
        public uint m_nMulticastMID;
        /// <summary>멀티캐스트 IP</summary>
        public string m_strMulticastIP;
        /// <summary>멀티캐스트 PORT</summary>
        public ushort m_nMulticastPort;
        /// <summary>TTL</summary>
        public ushort m_nTtl;
        /// <summary>시작 시간</summary>
        public DateTime m_tStart;
        /// <summary>종료 시간</summary>
        public DateTime m_tEnd;
        /// <summary>
        /// List of time ranges for the request; it can be used alongside or instead of the single
        /// m_tStart and m_tEnd pair.
        /// </summary>
        public List<MediaTime> m_lstTime;
        /// <summary>멀티 백업 카운트(AutoNas, Xir4)</summary>
        public int m_nMultiBackupCount;
        /// <summary>외부 저장 장치 사용 유무</summary>
        public bool m_bUseExtDrive;
        /// <summary>USB, ESATA, eSIMSATA 중 값 설정</summary>
        public DRIVE_INDEX m_nExtDriveType;
        /// <summary>ProfileID</summary>
        public int m_nProfileID;
        /// <summary>TrackID</summary>
        public int m_nTrackID;
        /// <summary>Request, Pause</summary>
        public int m_bPause;
        /// <summary>start time</summary>
        public int m_nStartTime;
        /// <summary>end time</summary>
        public int m_nEndTime;
        /// <summary>
        /// Marks whether daylight saving was in effect for the requested times, so that local-time
        /// ranges that repeat at the DST change can be told apart.
        /// </summary>
        public bool m_bIsDSTOn;
    }
    #endregion

    #region Snmp

    /// <summary>SNMP Device Information</summary>
    [Serializable]
    public class SnmpDeviceInfo : BaseObj
    {
        /// <summary>Device UID</summary>
        public uint m_nUID;
        /// <summary>SNMP Version(V1, V2C, V3)</summary>
        public SNMP_VERSION m_nSnmpVer;
        /// <summary>SNMP 연결 성공 여부(TRUE, FALSE)</summary>
        public bool m_bSnmpSuccess;
    }

    /// <summary>SNMP 조회 데이터</summary>
    [Serializable]
    public class SnmpData : BaseObj
    {
        /// <summary>Device UID</summary>
        public uint m_nUID;
        /// <summary>메모리 사용률</summary>
        public double m_nMemory;
        /// <summary>BPS</summary>
        public double m_nBPS;
        /// <summary>CPU 사용률</summary>
        public double m_nCPU;
        /// <summary>HDD 사용률</summary>
        public double m_nHDD;
        /// <summary>여유 공간</summary>
        public long m_nFreeSize;
        /// <summary>전체 용량</summary>
        public long m_nTotalSize;
        /// <summary>Response Code</summary>
        public int m_nResCode;
    }

    /// <summary>SNMP 정보</summary>
    [Serializable]
    public class SnmpInfo : BaseObj
    {
        /// <summary>Device UID</summary>
        public uint m_nUID;
        /// <summary>SNMP 데이터 리스트</summary>
        public List<SnmpData> m_lstSnmpData;
    }
    #endregion

    #region Log

    /// <summary>System Log 정보</summary>
    [Serializable]
    public class Log : BaseObj
    {
        #region Fields
        /// <summary>로그 ID</summary>
        public uint m_nLogID;
        /// <summary>로그 종류</summary>
        public LOG_TYPE m_nType;
        /// <summary>시간</summary>
        public DateTime m_nTime;
        /// <summary>검색 시작 시간</summary>
        public DateTime m_nStartTime;
        /// <summary>검색 종료 시간</summary>
        public DateTime m_nEndTime;
        /// <summary>사용자 ID</summary>
        public string m_strUser;
        /// <summary>Event 사유</summary>
        public string m_strWhat;
        /// <summary>변경 전</summary>
        public string m_strBefore;
        /// <summary>변경 후</summary>
        public string m_strAfter;
        /// <summary>설명</summary>
        public string m_strDescription;
        #endregion
    }
    #endregion

    #region DeviceIp
    /// <summary>Device Ip Scan 정보</summary>
    [Serializable]
    public class DeviceIpScan : BaseCtrl
    {
        /// <summary>Response Waiting Time</summary>
        public int m_nScanWaitTime;
        /// <summary>Vendor Name</summary>
        public string m_strVendorName;
        /// <summary>Model Name</summary>
        public string m_strModelName;
        /// <summary>DeviceName</summary>
        public string m_strDeviceName;
        /// <summary>MAC Address</summary>
        public string m_strMACAddress;
        /// <summary>IP Address</summary>
        public string m_strIPAddress;
        /// <summary>SubnetMask</summary>
        public string m_strSubnetMask;
        /// <summary>Gateway Address</summary>
        public string m_strGateway;
        /// <summary>SUNAPI Port</summary>
        public ushort m_nPort;
        /// <summary>HTTP Port</summary>
        public ushort m_nHttpPort;
        /// <summary>IP Changed</summary>
        public bool m_bIpInstall;
        /// <summary>ModelType</summary>
        public string m_strModelType;
        /// <summary>UUID</summary>
        public string m_strUUID;
        /// <summary>DeviceID</summary>
        public int m_nDeviceID;
        /// <summary>DeviceProtocol</summary>
        public uint m_nDeviceProtocolType;
    }
    #endregion

    #region DeviceIpInstall
    /// <summary>Device Ip 설정 정보</summary>
    [Serializable]
    public class DeviceIpInstall : BaseCtrl
    {
        #region Fields
        /// <summary>Response Waiting Time</summary>
        public int m_nResWaitTime;
        /// <summary>Vendor Name</summary>
        public string m_strVendorName;
        /// <summary>Model Name</summary>
        public string m_strModelName;
        /// <summary>DeviceName</summary>
        public string m_strDeviceName;
        /// <summary>MAC Address</summary>
        public string m_strMACAddress;
        /// <summary>IP Address</summary>
        public string m_strIPAddress;
        /// <summary>SubnetMask</summary>
        public string m_strSubnetMask;
        /// <summary>Gateway Address</summary>
        public string m_strGateway;
        /// <summary>SUNAPI Port</summary>
        public ushort m_nPort;
        /// <summary>HTTP Port</summary>
        public ushort m_nHttpPort;
        /// <summary>Password</summary>
        public string m_strPassword;
        /// <summary>Response Code</summary>
        public RES_CODE m_nResCode;
        #endregion
    }
    #endregion

    #region DiskInformation
    /// <summary>SAS Drive 정보</summary>
    [Serializable]
    public class DiskInfo : BaseObj
    {
        #region Fields
        /// <summary>Drive Type</summary>
        public DRIVE_TYPE m_nDriveType;
        /// <summary>Drive Name</summary>
        public string m_strName;
        /// <summary>Volume Name</summary>
        public string m_strVolumeName;
        /// <summary>여유 공간</summary>
        public ulong m_nFreeSpace;
        /// <summary>용량</summary>
        public ulong m_nUsedSpace;
        /// <summary>expect rs used space size by bytes</summary>
        public ulong m_nRealRecordedSpace;
        /// <summary>expect temp used space size by bytes</summary>
        public ulong m_nTempRecordedSpace;
        /// <summary>전체 용량</summary>
        public ulong m_nTotalSpace;
        /// <summary>상태</summary>
        public DISK_STATUS m_nDiskStatus;
        /// <summary>format status</summary>
        public FORMAT_STATUS m_nFormatStatus;
        /// <summary>format progress</summary>
        public int m_nFormatRate;
        /// <summary>포맷가능여부</summary>
        public int m_nDoFormat;
        /// <summary>스토리지 ID</summary>
        public uint m_nStorageUID;
        /// <summary>저장장치 PID</summary>
        public string m_strDeviceID;
        /// <summary>Source Agent Write Bandwidth (byte/sec) 정보</summary>
        public uint m_nWriteBandwidth;
        /// <summary>Display Disk Info DisplayOption</summary>
        public DISPLAY_OPTION m_nDisplayOption;
        #endregion
    }
    #endregion

    #region Export, Backup, Import

    /// <summary>Import(device, user)</summary>
    [Serializable]
    public class ConfgImport : BaseObj
    {
        /// <summary>CID</summary>
        public byte[] m_byteOID;
        /// <summary>파일명</summary>
        public string m_strFileName;
        /// <summary>송신되는 파일의 크기</summary>
        public int m_nFileSize;	
        /// <summary>송신되는 파일의 Import Type</summary>
        public CFG_IMPORT_TYPE m_CfgImportType;
    }

    #endregion

    #region External Control
    /// <summary>External Control 정보</summary>
    [Serializable]
    public class ExternalControlList : BaseObj
    {
        /// <summary>CID</summary>
        public byte[] m_aOID;
        /// <summary>Device UID</summary>
        public uint m_nUID;
        /// <summary>Reserved</summary>
        public byte[] m_aReserved;
        /// <summary>Count</summary>
        public uint m_nCount;
        /// <summary>list</summary>
        public List<ExternalControlUnit> m_list;
        /// <summary>부모 PID</summary>
        public uint m_nParentPID;
    }
    /// <summary>External Control 단위 정보</summary>
    [Serializable]
    public class ExternalControlUnit : BaseObj
    {
        /// <summary>CID</summary>
        public byte[] m_aOID;
        /// <summary>Device UID</summary>
        public uint m_nUID;
        /// <summary>Control Type</summary>
        public EXTERNAL_CONTROL_TYPE m_nType;
        /// <summary>Control 상태</summary>
        public EXTERNAL_AUX_STATUS m_nStatus;
        /// <summary>Index</summary>
        public ushort m_nIndex;
        /// <summary>Name</summary>
        public string m_strName;
        /// <summary>부모 PID</summary>
        public uint m_nParentPID;
    }
    #endregion

    #region ThumbnailCtrl
    /// <summary>Snapshot 타입</summary>
    [Serializable]
    public class ThumbnailCtrl : BaseCtrl
    {
        /// <summary>시간</summary>
        public DateTime m_tTime;
        /// <summary>파일사이즈</summary>
        public uint m_nImageFileSize;
        /// <summary>이미지</summary>
        public byte[] m_btImageData;
    }
    #endregion
    #region LicenseInfo
    /// <summary>License KeyID</summary>
    [Serializable]
    public class License : BaseObj
    {
        #region Fields
        /// <summary>Key ID</summary>
        public string m_strKeyID;
        /// <summary>채널 수</summary>
        public int m_nChannel;
        /// <summary>License 종류</summary>
        public LICENSE_TYPE m_nLicenseType;
        #endregion
    }
    #endregion
    #region SwUpgrade
    /// <summary>SwUpgrade Send 정보</summary>
    [Serializable]
    public class SwUpgrade : BaseCtrl
    {
        /// <summary>SwUpgrade 타입</summary>
        public UNIT_TYPE m_nUnitType;
        /// <summary>파일명</summary>
        public string m_strFileName;
        /// <summary>송신되는 파일의 크기</summary>
        public uint m_nFileSize;
        /// <summary>파일 진행률</summary>
        public uint m_nProgress;
    }
    #endregion
    #region SystemInformation
    /// <summary>
    /// Resource usage and health of the system linked to one storage UID.
    /// </summary>
    [Serializable]
    public class SystemInformation : BaseObj
    {
        #region Fields
        /// <summary>
        /// UID of the storage whose system this snapshot describes.
        /// </summary>
        public uint m_nStorageUID;
        /// <summary>CPU 성능</summary>
        public float m_nCPUPerformance;
        /// <summary>메모리 성능</summary>
        public float m_nMemoryPerformance;
        /// <summary>메모리 사용 량</summary>
        public int m_nMemoryUseAmount;
        /// <summary>NIC 1 Monitor 성능</summary>
        public float m_nNetwork01Performance;
        /// <summary>NIC 1 Monitor 사용 량</summary>
        public int m_nNetwork01UseAmount;
        /// <summary>NIC 2 Monitor 성능</summary>
        public float m_nNetwork02Performance;
        /// <summary>NIC 2 Monitor 사용 량</summary>
        public int m_nNetwork02UseAmount;
        /// <summary>전원상태 [0:정상, 1:비정상] - Agent</summary>
        public int m_nPowerStatus;
        /// <summary>Fan 상태</summary>
        public int m_nFanStatus;
        /// <summary>CPU 온도</summary>
        public int m_nTemperature;
        /// <summary>UPS 배터리 잔량을 이용한 PowerLevel 계산</summary>
        public int m_nUPSBatteryRate;
        #endregion
    }
    #endregion
    #region SystemInit
    /// <summary>System Initialize 정보</summary>
    [Serializable]
    public class SystemInitialize : BaseObj
    {
        #region Fields
        /// <summary>초기화 타입</summary>
        public SYSTEM_INIT_TYPE m_InitType;
        #endregion
    }
    #endregion

    #region SystemLog
    /// <summary>로그 정보</summary>
    [Serializable]
    public class SystemLog : BaseObj
    {
        #region Fields
        /// <summary>스토리지 ID</summary>
        public uint m_nStorageUID;
        /// <summary>시작 시간</summary>
        public DateTime m_tStart;
        /// <summary>종료 시간</summary>
        public DateTime m_tEnd;
        /// <summary>접속 필터 종류</summary>
        public LOG_FILTER_TYPE m_LogFilter;
        /// <summary>System Log 리스트</summary>
        public List<Log> m_lstLog;
        #endregion
    }
    #endregion
    #region SystemInfo
    /// <summary>
    /// Address data for one network interface: MAC address, NIC name and IP address.
    /// </summary>
    [Serializable]
    public class SystemInfo : BaseObj
    {
        /// <summary>MAC Address</summary>
        public string m_strMACAddress;
        /// <summary>NIC Name</summary>
        public string m_strNIC;
        /// <summary>IP Address</summary>
        public string m_strIPAddress;
    }
    #endregion

    #region EventSound

    /// <summary>Event Sound</summary>
    [Serializable]
    public class EventSound : BaseObj
    {
        #region Fields
        /// <summary>Device Event</summary>
        public string m_strDeviceEventSound;
        /// <summary>Record Event</summary>
        public string m_strRecordEventSound;
        /// <summary>Event Type</summary>
        public EVENT_SOUND_TYPE m_UseEventSoundType;
        #endregion
    }
    #endregion

    #region DataSearch
    /// <summary>Forensic Search Report 정보</summary>
    [Serializable]
    public class ForensicSearch : BaseObj
    {
        #region Fields
        /// <summary>Device UID</summary>
        public int m_nUID;
        /// <summary>Track ID</summary>
        public int m_nTrackID;
        /// <summary>시작시간</summary>
        public UInt32 m_tStart;
        /// <summary>종료시간</summary>
        public UInt32 m_tEnd;
        /// <summary>영역 종류</summary>
        public IV_RULE_DETECTION_AREA_TYPE m_nDetectionAreaType;
        /// <summary>Lsit - IV Rule Detection Area</summary>
        public List<DetectionArea> m_lstDetectionArea;
        /// <summary>List - IV Virtual Rule</summary>
        public List<VirtualRule> m_lstVirtualRule;
        /// <summary>List - Forensic Search Report</summary>
        public List<ForensicSearchReport> m_lstReport;
        #endregion
    }
    #endregion

    #region VideoMetadata
    /// <summary>이벤트 종류</summary>
    public enum CAMERA_EVENT_TYPE : int
    {
        /// <summary>이벤트 없음</summary>
        NONE = 0,
        /// <summary>Motion 감지(0x00000001)</summary>
        MOTION = 1,
        /// <summary>Alarm 입력(0x00000002)</summary>
        ALARM = 2,
        /// <summary>VideoLoss(0x00000004)</summary>
        VIDEOLOSS = 4,
        /// <summary>IV 월경(0x00000008)</summary>
        IV_PASSING = 8,
        /// <summary>IV 침입(0x00000010)</summary>
        IV_ENTERING = 16,
        /// <summary>IV 진출(0x00000020)</summary>
        IV_EXITING = 32,
        /// <summary>IV 출현(0x00000040)</summary>
        IV_APPEARING = 64,
        /// <summary>IV 소멸(0x00000080)</summary>
        IV_DISAPPEARING = 128,
        /// <summary>IV 장면 변화(0x00000100)</summary>
        IV_SCENE_CHANGE = 256,
        /// <summary>얼굴 감지(0x00000200)</summary>
        FACE_DETECTION = 512,
        /// <summary>오디오 감지(0x00000400)</summary>
        AUDIO = 1024,
    }
    #endregion

    #region Media Control For Multi-Talk
    /// <summary>
    /// Talk control sent to several devices at once. m_nControl is expected to be one of
    /// TALK_START, TALK_STOP or TALK_SEND, and audio goes in m_btFrameData only with TALK_SEND.
    /// </summary>
    [Serializable]
    public class MediaMultiTalkCtrl : BaseCtrl
    {
        /// <summary>
        /// UIDs of every device that receives the same talk command and audio frame.
        /// </summary>
        public List<uint> m_lstUID;
        /// <summary>
        /// Talk action to perform, one of the MEDIA_CONTROL talk members.
        /// </summary>
        public MEDIA_CONTROL m_nControl;
        /// <summary>
        /// One encoded audio frame, used only when m_nControl is TALK_SEND.
        /// </summary>
        public byte[] m_btFrameData;
    }
    #endregion
    #region Media Talk Control
    /// <summary>
    /// Talk control for a single device, which is addressed by OID rather than by UID.
    /// </summary>
    [Serializable]
    public class MediaTalkCtrl : BaseCtrl
    {
        /// <summary>
        /// OID of the target device.
        /// </summary>
        public byte[] m_btOID;
        /// <summary>
        /// Talk action to perform, one of the MEDIA_CONTROL talk members.
        /// </summary>
        public MEDIA_CONTROL m_nControl;
        /// <summary>
        /// One encoded audio frame, used only when m_nControl is TALK_SEND.
        /// </summary>
        public byte[] m_btFrameData;
    }
    #endregion

    #region Monitoring server
    /// <summary>
    /// Resource snapshot of one server, with per-application, per-disk and per-camera breakdowns in
    /// the lists below.
    /// </summary>
    [Serializable]
    public class MonitoringServerInfo : BaseObj
    {
        /// <summary>
        /// Server UID.
        /// </summary>
        public uint m_nUID; //Server UID
        /// <summary>
        /// CPU usage of the server.
        /// </summary>
        public uint m_nCPU;
        /// <summary>
        /// Total memory and used memory are held as uint, so the unit chosen must keep both values
        /// within the uint range.
        /// </summary>
        public uint m_nTotalMemory;
        public uint m_nMemory;
        /// <summary>
        /// Network byte counters, current usage and link speed; usage and speed need to share a
        /// unit for a usage ratio to be meaningful.
        /// </summary>
        public double m_nNetworkBytesSent;
        public double m_nNetworkBytesReceived;
        public double m_nNetworkUsage;
        public double m_nNetworkMaxSpeed;
        /// <summary>
        /// Per-application usage of the server.
        /// </summary>
        public List<MonitoringAppInfo> m_lstAppInfo;
        /// <summary>
        /// Per-drive usage of the server.
        /// </summary>
        public List<MonitoringDiskInfo> m_lstDiskInfo;
        /// <summary>
        /// Per-camera usage of the server.
        /// </summary>
        public List<MonitoringCameraInfo> m_lstCameraInfo;

    }

    /// <summary>
    /// Resource usage of one process on a monitored server.
    /// </summary>
    [Serializable]
    public class MonitoringAppInfo : BaseObj
    {
        /// <summary>
        /// Name of the process.
        /// </summary>
        public string m_strName; //name
        /// <summary>
        /// CPU usage of the process.
        /// </summary>
        public uint m_nCPU;
        /// <summary>
        /// Virtual memory bytes of the process, held as uint and so capped at 4 GB.
        /// </summary>
        public uint m_nVirtualBytes;
        /// <summary>
        /// Private working set of the process, held as uint and so capped at 4 GB.
        /// </summary>
        public uint m_nWorkingSetPrivate;
    }

    /// <summary>
    /// Space and I/O counters for one drive on a monitored server.
    /// </summary>
    [Serializable]
    public class MonitoringDiskInfo : BaseObj
    {
        /// <summary>
        /// Name of the drive.
        /// </summary>
        public string m_strName; //drive name
        /// <summary>
        /// Total and free space of the drive. Used space is split between recordings (RS) and
        /// everything else (Other).
        /// </summary>
        public double m_nTotalSpace;
        public double m_nFreeSpace;
        public double m_nRSUsedSpace;
        public double m_nOtherUsedSpace;
        /// <summary>
        /// Average read and write bytes per transfer.
        /// </summary>
        public double m_nAvgDiskBytesRead;
        public double m_nAvgDiskBytesWrite;
        /// <summary>
        /// Average disk read and write queue lengths.
        /// </summary>
        public double m_nAvgDiskReadQueueLength;
        public double m_nAvgDiskWriteQueueLength;
        /// <summary>
        /// Average seconds taken per read and per write.
        /// </summary>
        public double m_nAvgDiskSecRead;
        public double m_nAvgDiskSecWrite;
    }
    #endregion

    #region RecordDelete

    //Archieve Info
    [Serializable]
    public class RecordDeleteInfo : BaseObj
    {
        //for delete.
        public uint m_nCameraUID;
        /// <summary>
        /// Camera OID that goes with m_nCameraUID in the delete request.
        /// </summary>
        public byte[] m_byteCameraOID;
        /// <summary>
        /// Date of the recordings to delete.
        /// </summary>
        public DateTime m_tDate;
        /// <summary>
        /// Selects how much recorded data the deletion covers.
        /// </summary>
        public RECORD_DELETE_TYPE m_deleteType;
    }
    #endregion
    #region Day Registration
    /// <summary>세션 정보</summary>
    [Serializable]
    public class SessionInfo : BaseObj
    {
        #region Fields
        /// <summary>ID</summary>
        public List<uint> m_lstSessionID;
        /// <summary>sessionID</summary>
        public uint m_sessionID;
        /// <summary>client type</summary>
        public CLIENT_TYPE m_clientType;
        #endregion
    }
    #endregion

    #region SyncPlay
    /// <summary>
    /// Time server address together with the time read from it.
    /// </summary>
    [Serializable]
    public class SystemTimeServer : BaseObj
    {
        /// <summary>
        /// Address of the time server.
        /// </summary>
        public string m_strURL;
        /// <summary>
        /// Time read from that server.
        /// </summary>
        public DateTime m_tDateTime;
    }

    /// <summary>
    /// Time zone rule in a bias and transition form: standard and daylight month, weekday, day and
    /// hour, with their biases.
    /// </summary>
    [Serializable]
    public class SOLRALIXTimeZoneInfo : BaseObj
    {
        /// <summary>
        /// Base offset from UTC. Standard and daylight biases are added to it in their own periods.
        /// </summary>
        public int m_Bias;
        /// <summary>
        /// Month, weekday, day and hour on which standard time starts.
        /// </summary>
        public int m_StandardMonth;
        public int m_StandardDayOfweek;
        public int m_StandardDay;
        public int m_StandardHour;
        /// <summary>
        /// Offset added to m_Bias during standard time.
        /// </summary>
        public int m_StandardBias;
        /// <summary>
        /// Month, weekday, day and hour on which daylight time starts.
        /// </summary>
        public int m_DaylightMonth;
        public int m_DaylightDayOfweek;
        public int m_DaylightDay;
        public int m_DaylightHour;
        /// <summary>
        /// Offset added to m_Bias during daylight time.
        /// </summary>
        public int m_DaylightBias;
    }

    /// <summary>NTP 서버 상태 이벤트</summary>
    [Serializable]
    public class NTPServerEvt : BaseObj
    {
        /// <summary>
        /// OID of the device whose NTP server status changed.
        /// </summary>
        public byte[] m_byteOID;
        /// <summary>
        /// New NTP server status.
        /// </summary>
        public NTP_SERVER_STATUS m_nStatus;
    }

    /// <summary>시간 동기화 설정 항목</summary>
    public enum TIMESYNC_PARAM : int
    {
        /// <summary>
        /// Values are single bits, so several parameters can be ORed into one mask; for example 8 |
        /// 16 = 24 selects both local and UTC time. A new member needs the next free power of two,
        /// 2048.
        /// </summary>
        XNSE_SYSTEM_DATE_PARAM_NTPSTATUS = 1,
        XNSE_SYSTEM_DATE_PARAM_NTPLASTUPDATEDTIME = 2,
        XNSE_SYSTEM_DATE_PARAM_DHCPNTPSERVER = 4,
        XNSE_SYSTEM_DATE_PARAM_LOCALTIME = 8,
        XNSE_SYSTEM_DATE_PARAM_UTCTIME = 16,
        XNSE_SYSTEM_DATE_PARAM_SYNCTYPE = 32,
        XNSE_SYSTEM_DATE_PARAM_NTPTYPE = 64,
        XNSE_SYSTEM_DATE_PARAM_NTPURLLIST = 128,
        XNSE_SYSTEM_DATE_PARAM_DSTENABLE = 256,
        XNSE_SYSTEM_DATE_PARAM_TIMEZONEINDEX = 512,
        XNSE_SYSTEM_DATE_PARAM_POSIXTIMEZONE = 1024,
    }
    #endregion

    #region Panorama
    /// <summary>
    /// Request for a panorama from the device with this OID.
    /// </summary>
    [Serializable]
    public class PanoramaReq : BaseObj
    {
        /// <summary>
        /// OID of the target device.
        /// </summary>
        public byte[] m_byteOID;
    }
    /// <summary>
    /// Response for a panorama request: the device OID and the creation time.
    /// </summary>
    [Serializable]
    public class PanoramaRes : BaseObj
    {
        /// <summary>
        /// OID of the device that produced the panorama.
        /// </summary>
        public byte[] m_byteOID;
        /// <summary>
        /// Creation time, kept as text.
        /// </summary>
        public String m_strCreateTime;
    }
    #endregion

    #region Storage ( Raid )

    /// <summary>가상 디스크 정보</summary>
    [Serializable]
    public class VirtualDiskInfo : BaseObj
    {
        /// <summary>가상 디스크 Name</summary>
        public string m_strName;
        /// <summary>가상 디스크 상태</summary>
        public INTEL_RAID_VIRTUAL_STATUS m_nStatus;
        /// <summary>가상 디스크 타겟 ID</summary>
        public int m_nTargetID;
        /// <summary>가상 디스크 포트 Number</summary>
        public uint m_nPort;
        /// <summary>Total Size of Virtual Disk</summary>
        public ulong m_nTotalSpace;
        /// <summary>Used Size of Virtual Disk</summary>
        public ulong m_nUsedSpace;
        /// <summary>Free Space of Virtual Disk</summary>
        public ulong m_nFreeSpace;
        /// <summary>Percent of Used</summary>
        public int m_nUsedRatio;
    }

    /// <summary>물리 디스크 정보</summary>
    [Serializable]
    public class PhysicalDiskInfo : BaseObj
    {
        /// <summary>물리 디스크 슬롯 Number</summary>
        public int m_nSlotNumber;
        /// <summary>물리 디스크 상태</summary>
        public INTEL_RAID_PHYSICAL_STATUS m_nStatus;
    }

    /// <summary>Raid 드라이브 그룹 정보</summary>
    [Serializable]
    public class RaidDriveGroupInfo : BaseObj
    {
        /// <summary>가상 디스크 리스트</summary>
        public List<VirtualDiskInfo> m_lstVirtualDisk;
        /// <summary>물리 디스크 리스트</summary>
        public List<PhysicalDiskInfo> m_lstPhysicalDisk;
        /// <summary>Index</summary>
        public int m_nIndex;
        /// <summary>Raid Controller Vendor</summary>
        public RAID_CONTROLLER_VENDOR m_nDeviceVendor;
    }

    /// <summary>딕셔너리 Input & Output 정보</summary>
    [Serializable]
    public class WDictionary : BaseObj
    {
        /// <summary>Dictionary Name</summary>
        public string m_strName;
        /// <summary>Key와 Value의 정보 Data.</summary>
        public Dictionary<string, object> m_dicData;
    }
    #endregion
}
