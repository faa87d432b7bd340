using System;
using System.Collections.Generic;

namespace CommonLib.Network
{
    #region VNPE_DEVICE_TYPE
    /// <summary>VNP 객체 종류</summary>
    public enum VNPE_DEVICE_TYPE
    {
        /// <summary>객체 종류 구분 용</summary>
        VNP_OTYPE_NONE = 0,
        /// <summary>
        /// Device and channel object types, numbered 1 to 18.
        /// </summary>
        VNP_OTYPE_DVR = 1,
        VNP_OTYPE_ENCODER = 2,
        VNP_OTYPE_IPDOME = 3,
        VNP_OTYPE_CAMERA = 4,
        /// <summary>
        /// Alarm input object, used in NVR control.
        /// </summary>
        VNP_OTYPE_ALARM_IN = 5,			// NVR 용 제어 객체
        /// <summary>
        /// Channel and playback objects.
        /// </summary>
        VNP_OTYPE_CHANNEL = 6,
        VNP_OTYPE_REPLAY = 7,
        /// <summary>
        /// Layout and site objects, including the site map.
        /// </summary>
        VNP_OTYPE_LAYOUT = 8,
        VNP_OTYPE_SITE = 9,
        VNP_OTYPE_SITE_MAP = 10,
        VNP_OTYPE_LOGICAL = 11,			// System 설정용 객체
        VNP_OTYPE_PHYSICAL = 12,			// System 설정용 객체
        VNP_OTYPE_SYSTEM = 13,			// System 설정용 객체
        VNP_OTYPE_DEVICE = 14,			// System 설정용 객체
        VNP_OTYPE_ROOT = 15,				// System 설정용 객체
        /// <summary>
        /// Special value that covers every object type.
        /// </summary>
        VNP_OTYPE_ALL = 16,
        /// <summary>
        /// Schedule and alarm output objects.
        /// </summary>
        VNP_OTYPE_SCHEDULE = 17,
        VNP_OTYPE_ALARM_OUT = 18,

        /// <summary>
        /// Values from 0x20 on form a separate block; anything added must not reuse the values 0x13
        /// to 0x1F between the two blocks without care.
        /// </summary>
        VNP_OTYPE_NVR = 0x20,

        /// <summary>
        /// User and user-group objects.
        /// </summary>
        VNP_OTYPE_USER = 0x21,		// user(root, ordinary, monitoring)
        VNP_OTYPE_USER_GROUP = 0x22,		// user group
        /// <summary>
        /// Root objects of the System, Schedule and UserGroup trees.
        /// </summary>
        VNP_OTYPE_SYSTEM_ROOT = 0x23,		// System - Root
        VNP_OTYPE_SCHEDULE_ROOT = 0x24,		// Schedule - Root
        VNP_OTYPE_USERGROUP_ROOT = 0x25,	// UserGroup - Root

        /// <summary>
        /// Holiday object used by the NVR.
        /// </summary>
        VNP_OTYPE_HOLIDAY = 0x26,		// NVR 에서 사용되는 Holiday 객체

        /// <summary>
        /// NVR information objects, 0x27 to 0x2B.
        /// </summary>
        VNP_OTYPE_NVR_XNS_INFO = 0x27,
        /// <summary>
        /// NVR disk information.
        /// </summary>
        VNP_OTYPE_NVR_DISK_INFO = 0x28,
        /// <summary>
        /// NVR recording information.
        /// </summary>
        VNP_OTYPE_NVR_RECORD_INFO = 0x29,
        /// <summary>
        /// NVR network information.
        /// </summary>
        VNP_OTYPE_NVR_NETWORK_INFO = 0x2A,
        /// <summary>
        /// NVR DDNS information.
        /// </summary>
        VNP_OTYPE_NVR_DDNS_INFO = 0x2B,
        
        /// <summary>
        /// Schedule line, email and backup objects, 0x2C to 0x39.
        /// </summary>
        VNP_OTYPE_SCHEDULE_LINE = 0x2C,
        /// <summary>
        /// Email setting objects, covering receivers, CC and camera links.
        /// </summary>
        VNP_OTYPE_EMAIL = 0x2D,
        VNP_OTYPE_EMAIL_RECEIVER = 0x2E,
        VNP_OTYPE_EMAIL_CC = 0x2F,
        VNP_OTYPE_EMAIL_CAMERA = 0x30,
        /// <summary>
        /// Backup schedule object.
        /// </summary>
        VNP_OTYPE_BACKUP_SCHEDULE = 0x31,
        /// <summary>
        /// Camera alarm objects.
        /// </summary>
        VNP_OTYPE_CAMERA_ALARM = 0x32,
        VNP_OTYPE_EMAIL_CAMERA_ALARM = 0x33,
        /// <summary>
        /// Event sound objects.
        /// </summary>
        VNP_OTYPE_EVENT_SOUND = 0x34,
        VNP_OTYPE_EVENT_SOUND_FILE = 0x35,
        /// <summary>
        /// System setting, remote backup and IP filter objects.
        /// </summary>
        VNP_OTYPE_SYSTEM_SETTING = 0x36,
        VNP_OTYPE_BACKUP_REMOTE = 0x37,
        VNP_OTYPE_SYSTEM_IPFILTER = 0x38,
        /// <summary>
        /// NVR root object.
        /// </summary>
        VNP_OTYPE_NVR_ROOT = 0x39,

        /// <summary>
        /// Registry objects for device SPs and vendors.
        /// </summary>
        VNP_OTYPE_REG_DEVICE_SP = 0x3A,
        VNP_OTYPE_REG_VENDOR = 0x3B,

        /// <summary>
        /// Objects for common backup settings and for scheduled remote backup.
        /// </summary>
        VNP_OTYPE_BACKUP_COMMON = 0x3C,
        VNP_OTYPE_SCHEDULE_REMOTE_BACKUP = 0x3D,
        VNP_OTYPE_SCHEDULE_REMOTE_BACKUP_LINE = 0x3E,
        VNP_OTYPE_SCHEDULE_REMOTE_BACKUP_ROOT = 0x3F,
        VNP_OTYPE_SCHEDULE_REMOTE_BACKUP_COMMON = 0x40,
        /// <summary>
        /// Highest value so far; a new object type would take 0x42.
        /// </summary>
        VNP_OTYPE_SOLRALIX = 0x41,
    }
    #endregion

    #region VNPE_COMMAND_ID
    /// <summary>VNPE 명령 종류</summary>
    public enum VNPE_COMMAND_ID
    {
        /// <summary>
        /// Numeric values are sent over the protocol, so they stay fixed and any new command is
        /// appended after 57.
        /// </summary>
        CMD_NONE = 0,
        /// <summary>
        /// Session login and logout.
        /// </summary>
        CMD_LOGIN = 1,
        CMD_LOGOUT = 2,
        CMD_GET_CAPACITY = 3,		// Resource의 사용량 가져오기
        CMD_OBJECT_LIST = 4,		// Object UID List 가져오기
        CMD_GET_OBJECT = 5,		// Object 정보 가져오기
        CMD_ADD_OBJECT = 6,		// Object 추가하기
        CMD_DELETE_OBJECT = 7,		// Object 삭제하기
        CMD_UPDATE_OBJECT = 8,		// Object 정보 변경하기
        CMD_EXOBJECT_LIST = 9,		// 기존 Object에 엮여있는 객체들의 정보
        CMD_DATA_SEARCH_TOKEN = 10,		// Data Search using Search Token
        CMD_DATA_SEARCH = 11,		// Data Search using date list
        CMD_MEDIA_INFO = 12,		// Media의 정보
        CMD_MEDIA_REQUEST = 13,		// Media Request
        CMD_MEDIA_TALK_CONTROL = 14,	// MediaTalk Control
        CMD_MEDIA_CONTROL = 15,		// Media Control - Replay시 사용
        CMD_DEVICE_EVENT = 16,		// Device Event 요청 (입력 신호 등)
        CMD_MENU = 17,		// Camera menu 설정 명령
        CMD_PTZ = 18,		// PTZ 동작 명령
        CMD_PTZ_PWR = 19,		// PTZ 등 제어방식 제어
        CMD_PRESET = 20,		// Preset 제어
        CMD_AUTOPAN = 21,		// Autopan 제어
        CMD_SCAN = 22,		// Scan 제어
        CMD_PATTERN = 23,		// Pattern 제어
        CMD_OSD_TEXT = 24,		// Text OSD
        CMD_OSD_IMAGE = 25,		// Image OSD
        CMD_HTTP_DOWNLOAD = 26,		// Http Download
        CMD_GET_OBJECT_INFO = 27,		// 객체의 Object info(OID, UID, DEVIC TYPE) 제공
        CMD_MEDIA_LINK = 28,		// Peer to Peer Communication 을 위한 Media Link 제공
        /// <summary>
        /// Record and alarm output control.
        /// </summary>
        CMD_RECORD = 29,
        CMD_ALARM_OUT_CONTROL = 30,
        /// <summary>
        /// Auto scan and IP install, used for device discovery and IP setup.
        /// </summary>
        CMD_AUTO_SCAN = 31,
        CMD_IP_INSTALL = 32,
        /// <summary>
        /// Configuration import and export, and software upgrade.
        /// </summary>
        CMD_CONFIG_IMPORT = 33,
        CMD_CONFIG_EXPORT = 34,
        CMD_SW_UPGRADE = 35,
        CMD_SYSTEM_INIT = 36,		//system reset
        CMD_LOG_SEARCH = 37,
        /// <summary>
        /// Backup size calculation and manual backup.
        /// </summary>
        CMD_BACKUP_CALCULATE = 38,
        CMD_BACKUP_MANUAL = 39,
        CMD_GET_INTERNET_TIME = 40,		//Platform 에서 NTP 서버로부터 시간을 가져올 때 사용됨
        /// <summary>
        /// System shutdown and deletion of recorded data.
        /// </summary>
        CMD_SYSTEM_SHUT_DOWN = 41,
        CMD_DELETE_RECORD_DATA = 42,
        /// <summary>
        /// Tests for FTP backup and DDNS.
        /// </summary>
        CMD_BACKUP_FTP_TEST = 43,
        CMD_DDNS_TEST = 44,
        /// <summary>
        /// Backup cancel and automatic disk distribution.
        /// </summary>
        CMD_BACKUP_CANCEL = 45,
        CMD_AUTO_DISK_DIST = 46,
        /// <summary>
        /// Device connect, service restart and email test.
        /// </summary>
        CMD_DEVICE_CONNECT = 47,
        CMD_SERVICE_RESTART = 48,
        CMD_EMAIL_TEST = 49,
        CMD_HEARTBEAT = 50,		//Client 와의 통신시 Keep Alive 용도
        /// <summary>
        /// Windows logon and log deletion.
        /// </summary>
        CMD_WINDOWS_LOGON = 51,
        CMD_LOG_DELETE = 52,
        /// <summary>
        /// Query of IV rules.
        /// </summary>
        CMD_GET_IV_RULE = 53,
        /// <summary>
        /// Zoom into an area with PTZ.
        /// </summary>
        CMD_PTZ_AREA_ZOOM = 54,
        CMD_PTZ_ZOOM_1x = 55,		// PTZ 줌크기 1x 원복
        /// <summary>
        /// Reconnects a device.
        /// </summary>
        CMD_DEVICE_RECONNECT = 56,
        CMD_AREA_ZOOM_HISTORY = 57		// 종료 시점에 PTZ 줌크기 1x 복원
    }
    #endregion
}
