/*
 * Declares the integer codes that the program's parts exchange: log events and log filters, login
 * modes, manager kinds, media, protocol and metadata kinds, capability sets, object kinds,
 * database query modes and request types. No enum declares a base type, so every one is backed by
 * int, and a value read from outside converts by cast even when it matches no member. LOG_TYPE,
 * LOG_FILTER_TYPE, PLAY_CAP, PLAY_SPEED_CAP and PTZ_CAP give one bit to each member, except the
 * few noted, so their values combine with OR and are tested with AND. The other enums hold plain
 * codes, and QUERY_MODE, REQ_TYPE and MAN_TYPE add alias names that resolve at compile time to an
 * existing value. The enums hold no state, but several reuse a member name with a different
 * number, so no value can be moved from one enum to another by cast.
 */
namespace CommonLib
{
    /// <summary>
    /// Members are listed by name rather than by value. LOG_IN through NETWORK_DISK each take one
    /// bit, from bit 0 (value 1) up to bit 29 (0x20000000), with no bit shared, and NONE is 0.
    /// There is no Flags attribute, so ToString of a combined value such as LOG_IN | LOG_OUT (3)
    /// prints the number "3", not the names.
    /// </summary>
    public enum LOG_TYPE
    {
        ALARM = 0x10,
        ALARM_IN = 0x20,
        ALARM_OUT = 0x40,
        AUDIO_DETECT = 0x2000000,
        BACKUP_FAIL = 0x40000,
        BACKUP_START = 0x8000,
        BACKUP_STOP = 0x10000,
        DEVICE_CONNECT = 0x100000,
        DEVICE_DISCONNECT = 0x200000,
        DISK_ADDED = 0x8000000,
        DISK_FAIL = 0x1000,
        DISK_FULL = 0x800,
        DISK_REMOVED = 0x4000000,
        IV = 0x800000,
        LOG_IN = 1,
        LOG_OUT = 2,
        MOTION_DETECT = 8,
        MS_VIDEO_PROFILE_CHANGED = 0x10000000,
        NETWORK_DISK = 0x20000000,
        NONE = 0,
        RECORD_FAIL = 0x400000,
        RECORD_START = 0x2000,
        RECORD_STOP = 0x4000,
        SCHEDULE_SYS_RESTART = 0x1000000,
        SERVICE_FAIL = 0x200,
        SERVICE_SHUTDOWN = 0x400,
        SERVICE_START = 0x80,
        SERVICE_STOP = 0x100,
        SYSTEM_RESET = 0x80000,
        /// <summary>
        /// 0x20000001 is NETWORK_DISK (0x20000000) plus LOG_IN (1). A test such as (value &amp;
        /// LOG_TYPE.LOG_IN) != 0 is therefore also true for TEST_DB, and so is a test against
        /// NETWORK_DISK.
        /// </summary>
        TEST_DB = 0x20000001,
        TIME_CHANGED = 0x20000,
        VIDEO_LOSS = 4
    }

    /// <summary>
    /// Plain codes 0 to 8, each used once; NONE is 0 and is also what an unset field of this type
    /// reads as.
    /// </summary>
    public enum LOGIN_MODE
    {
        MEDIA_GATEWAY = 6,
        MG_SEARCH = 8,
        MOBILE = 5,
        MS_VIEWER = 7,
        NETI = 1,
        SOLRALIX_SETUP = 2,
        NONE = 0,
        WEB_SETUP = 3,
        WEB_VIEWER = 4
    }

    /// <summary>
    /// Bits 0 to 10, one per member except the two group names at the end. The layout differs from
    /// LOG_TYPE's: MOTION is 4 here while LOG_TYPE.MOTION_DETECT is 8, so a filter value cannot be
    /// reused as a LOG_TYPE mask by cast.
    /// </summary>
    public enum LOG_FILTER_TYPE
    {
        ALARM = 8,
        AUDIO = 0x400,
        BACKUP = 0x20,
        IV = 0x100,
        MOTION = 4,
        NETWORK = 2,
        NONE = 0,
        RECORD = 0x200,
        SETUP = 0x40,
        SYSTEM = 1,
        USER = 0x80,
        VIDEO_LOSS = 0x10,
        /// <summary>
        /// The OR of every single-bit member except USER: 0x7F from the low seven bits, plus IV
        /// 0x100, RECORD 0x200 and AUDIO 0x400, gives 0x77F. Adding USER_ALL (0x80) gives 0x7FF,
        /// which no member names, so ToString of that sum prints "2047".
        /// </summary>
        SYSTEM_ALL = SYSTEM | NETWORK | MOTION | ALARM | VIDEO_LOSS | BACKUP | SETUP | IV | RECORD | AUDIO,
        /// <summary>
        /// USER_ALL equals USER (0x80), so it names the same bit rather than a set of several.
        /// </summary>
        USER_ALL = USER
    }

    /// <summary>
    /// Codes 0 to 16 with no gaps. DB_MAN and SYSTEM_MAN each have two alias names, so a parsed or
    /// cast value of 6 or 1 can print as any of its names.
    /// </summary>
    public enum MAN_TYPE
    {
        ARB_MAN = 14,
        ARCHIVE_DATA_MAN = 15,
        CLIENT_MAN = 3,
        DB_MAN = 6,
        /// <summary>
        /// DBMS and MANTYPE_DB are the same value as DB_MAN (6). Enum.Parse accepts all three
        /// names, but a switch cannot list two of them as cases, because the labels would repeat
        /// one value.
        /// </summary>
        DBMS = DB_MAN,
        MANTYPE_DB = DB_MAN,
        HEALTH_CHK_MAN = 11,
        LCD_MAN = 10,
        LICENSE_MAN = 7,
        MEDIA_MAN = 4,
        NONE = 0,
        NTP_CLIENT_MAN = 9,
        NTP_SERVER_MAN = 8,
        /// <summary>
        /// 0x10 is 16, the next code after ARCHIVE_DATA_MAN (15), even though it is written in hex.
        /// </summary>
        RECORD_DATA_MAN = 0x10,
        RECORD_MAN = 5,
        RECORD_SRV = 13,
        REMOTE_MAN = 2,
        RTSP_MAN = 12,
        SYSTEM_MAN = 1,
        MANTYPE_SYSTEM = SYSTEM_MAN
    }

    /// <summary>
    /// NONE (0) is the default, so a field of this type that is never set reads as NONE.
    /// </summary>
    public enum MEDIA_CLOSE_TYPE
    {
        BY_CLIENT = 1,
        BY_MYSELF = 2,
        NONE = 0
    }

    /// <summary>
    /// TCP is 0, so a field of this type that is never set reads as TCP rather than as a "none"
    /// value, which this enum lacks.
    /// </summary>
    public enum MEDIA_PROTOCOL_TYPE
    {
        HTTP = 3,
        MULTICAST = 2,
        TCP = 0,
        TCP_RTSP = 4,
        UDP = 1
    }

    /// <summary>
    /// Codes 0 to 7. The backup end markers (3, 5, 6, 7) sit among the stream kinds VIDEO 1, AUDIO
    /// 2 and METADATA 4, so a reader that switches on this value has to handle them as cases of
    /// their own.
    /// </summary>
    public enum MEDIA_TYPE
    {
        AUDIO = 2,
        BACKUP_CHUNK_END = 6,
        BACKUP_CHUNK_SLICE_END = 7,
        BACKUP_END = 3,
        METADATA = 4,
        METADATA_BACKUP_END = 5,
        NONE = 0,
        VIDEO = 1
    }

    /// <summary>
    /// NONE (0) is the default. VA, EPOS and VIDEO_SUMMARY take 1 to 3.
    /// </summary>
    public enum METADATA_TYPE
    {
        EPOS = 2,
        NONE = 0,
        VA = 1,
        VIDEO_SUMMARY = 3
    }

    /// <summary>
    /// Mixed hex and decimal values that fall into three decimal ranges. 0x2711 to 0x2716 are 10001
    /// to 10006, the HW_, REC_, EVT_, BACK_, NET_ and SYS_ members set in decimal run 20001 to
    /// 20019, and the hex members from 0x7531 to 0x7552 are 30001 to 30034. SETUP (1) and
    /// MANUAL_BACKUP (2) lie outside all three ranges.
    /// </summary>
    public enum MODEL_CAP
    {
        BACK_NAS = 20014,
        BACK_SCHEDULE = 20013,
        BACKUP = 0x2714,
        /// <summary>
        /// 0x7531 is 30001, so DATETIME sits in the 30000 range even though its name has no prefix.
        /// HW_FIRMWARE_UPDATE follows at 30002.
        /// </summary>
        DATETIME = 0x7531,
        EVENT = 0x2713,
        EVT_ALERT = 20011,
        EVT_CAMERA = 20009,
        EVT_EMAIL = 20010,
        EVT_PRESET = 20012,
        HARDWARE = 0x2711,
        HW_ACTIVATE = 20002,
        HW_CAMERA = 20003,
        HW_FIRMWARE_UPDATE = 0x7532,
        HW_IP_INSTALL = 0x7534,
        HW_REGISTER = 20001,
        HW_SHOW_DEVICEPAGE = 0x7533,
        HW_VIDEO = 20004,
        MAN_BACK_MEDIA_DVD = 0x7551,
        MAN_BACK_MEDIA_FLASH = 0x7552,
        MAN_BACK_MEDIA_USB_HDD = 0x7550,
        MANUAL_BACKUP = 2,
        NET_DDNS = 20016,
        NET_DDNS_IPOLIS = 0x7538,
        NET_DDNS_PUBLIC = 0x753a,
        NET_DDNS_QUAVILOR = 0x7539,
        NET_NETWORK = 20015,
        NET_NIC1 = 0x7535,
        NET_NIC2 = 0x7536,
        NET_REMOTE = 0x7537,
        NETWORK = 0x2715,
        RECORD = 0x2712,
        REC_CAMERA = 20008,
        REC_EVENT = 20007,
        REC_SOLRALIX = 20005,
        REC_SCHEDULE = 20006,
        SETUP = 1,
        SYS_CONFIG = 0x7547,
        SYS_DATE_FORMAT = 0x7540,
        SYS_INITIALIZE = 0x7544,
        SYS_IP_FILTER = 0x7543,
        SYS_LANGUAGE = 0x753f,
        SYS_LOG = 20019,
        /// <summary>
        /// The SYS_LOG_ members run 0x7548 to 0x754f, that is 30024 to 30031, while SYS_LOG itself
        /// is 20019 in the decimal range.
        /// </summary>
        SYS_LOG_ALARM = 0x754d,
        SYS_LOG_BACKUP = 0x754a,
        SYS_LOG_IV = 0x754f,
        SYS_LOG_MOTION = 0x754c,
        SYS_LOG_RECORDING = 0x754b,
        SYS_LOG_SYSTEM = 0x7548,
        SYS_LOG_USER = 0x7549,
        SYS_LOG_VIDEOLOSS = 0x754e,
        SYS_OVERWRITE_OPTION = 0x7542,
        SYS_SCHEDULE_RESTART = 0x7546,
        SYS_SET = 20018,
        SYS_UPDATER = 0x7545,
        SYS_USER = 20017,
        SYS_USER_AUTHENTICATION = 0x753e,
        SYS_USERGROUP_ADD = 0x753b,
        SYS_USERGROUP_DELETE = 0x753c,
        SYS_USERGROUP_MODIFY = 0x753d,
        SYS_WIN_LOGON = 0x7541,
        SYSTEM = 0x2716
    }

    /// <summary>
    /// No member is 0, so default(MODEL_CAP_VALUE) and any field left unset equal none of SUPPORT,
    /// NOT_SUPPORT or DISABLE.
    /// </summary>
    public enum MODEL_CAP_VALUE
    {
        DISABLE = 3,
        NOT_SUPPORT = 2,
        SUPPORT = 1
    }

    /// <summary>
    /// DISK_INVALID is 0, so an unset status reads as invalid rather than as NORMAL (1).
    /// </summary>
    public enum MONITORING_CAMERA_DISK_STATUS
    {
        DISK_FAIL = 3,
        DISK_FULL = 4,
        DISK_INVALID = 0,
        NORMAL = 1,
        UNDER_RAID = 2
    }

    /// <summary>
    /// WVNP is 0 and so is the default value of this type.
    /// </summary>
    public enum SOLRALIX_PROTOCOL_TYPE
    {
        PIPE = 2,
        WVNP = 0,
        WXML = 1
    }

    /// <summary>
    /// Codes 0 to 4. NONE (0) is the default, and RECORD (3) sits between LIVE_2 (2) and MOBILE
    /// (4).
    /// </summary>
    public enum SOLRALIX_VIDEO_PROFILE
    {
        LIVE_1 = 1,
        LIVE_2 = 2,
        MOBILE = 4,
        NONE = 0,
        RECORD = 3
    }

    /// <summary>
    /// STOP is 0, so an unset status reads as STOP.
    /// </summary>
    public enum NTP_SERVER_STATUS
    {
        START = 1,
        STOP = 0
    }

    /// <summary>
    /// No member is 0, so a default or unset value is neither ADDRESS nor MANUAL.
    /// </summary>
    public enum NTP_SET_MODE
    {
        ADDRESS = 1,
        MANUAL = 2
    }

    /// <summary>
    /// Codes 0 to 0x17 (23), each used exactly once, written partly in hex and partly in decimal;
    /// for example 0x13 is 19 (CFG_EXPORT) and 20 is CFG_IMPORT.
    /// </summary>
    public enum OBJECT_TYPE
    {
        ALARM_IN = 5,
        ARCHIVING_SCHEDULE = 0x16,
        ARCHIVING_TASK = 0x17,
        BACKUP_MANUAL = 0x12,
        BACKUP_SCHEDULE = 9,
        CAMERA = 3,
        CAMERA_VIDEO_INFO = 4,
        CFG_EXPORT = 0x13,
        CFG_IMPORT = 20,
        DEVICE = 2,
        DEVICE_IP_INSTALL = 15,
        DEVICE_SCAN = 14,
        DISK_INFO = 12,
        EMAIL = 8,
        EVENT_SOUND_FILE = 11,
        HOLIDAY = 7,
        NETWORK_DISK_INFO = 13,
        NONE = 0,
        SCHEDULE = 6,
        /// <summary>
        /// 0x15 is 21. REQ_TYPE.SSL_CONFIG is 0x92 instead, so these two enums cannot be converted
        /// into each other by cast.
        /// </summary>
        SSL_CONFIG = 0x15,
        STORAGE_SERVER = 1,
        SYSTEM_INIT = 0x10,
        SYSTEM_LOG = 0x11,
        USER = 10
    }

    /// <summary>
    /// Bits 0 to 9, one per member, with NONE 0, so a device's play capabilities combine with OR.
    /// For example PLAY | PAUSE | SEEK = 1 | 4 | 8 = 13.
    /// </summary>
    public enum PLAY_CAP
    {
        BSTEP = 0x20,
        CONSECUTIVE = 0x80,
        CONTINIOUS_PAUSE = 0x200,
        FSTEP = 0x10,
        NONE = 0,
        NO_RATE_CONTROL = 0x100,
        PAUSE = 4,
        PLAY = 1,
        RTP_EXTENSION_CSEQ = 0x40,
        SEEK = 8,
        SLOW_PLAY = 2
    }

    /// <summary>
    /// The low byte holds the F speeds and the high byte the B speeds: each B value is its F value
    /// shifted left by 8, for example F4 = 4 and B4 = 4 &lt;&lt; 8 = 0x400. All sixteen speeds
    /// together give 0xFFFF.
    /// </summary>
    public enum PLAY_SPEED_CAP
    {
        B1 = 0x100,
        B128 = 0x8000,
        B16 = 0x1000,
        B2 = 0x200,
        B32 = 0x2000,
        B4 = 0x400,
        B64 = 0x4000,
        B8 = 0x800,
        F1 = 1,
        F128 = 0x80,
        F16 = 0x10,
        F2 = 2,
        F32 = 0x20,
        F4 = 4,
        F64 = 0x40,
        F8 = 8,
        NONE = 0
    }

    /// <summary>
    /// Bits 0 to 29, each used exactly once, with NONE 0, so a camera's PTZ abilities combine with
    /// OR. For example PAN | TILT | ZOOM = 7.
    /// </summary>
    public enum PTZ_CAP
    {
        AREA_ZOOM = 0x4000,
        AUTOPAN = 0x8000,
        AUTORUN = 0x100000,
        BRIGHTNESS = 0x200,
        CONTRAST = 0x400,
        FOCUS = 0x10,
        FREE_MOVE = 0x1000,
        FUNCTION = 0x80,
        GET_POS = 0x200000,
        GET_POS_NORMALIZE = 0x10000000,
        GET_POS_SPEED = 0x800000,
        HOME = 0x4000000,
        IRIS = 8,
        MENU = 0x100,
        NONE = 0,
        PAN = 1,
        PATTERN = 0x20000,
        POWER = 0x20,
        PRESET = 0x40,
        SCAN = 0x10000,
        SET_POS = 0x400000,
        SET_POS_NORMALIZE = 0x20000000,
        SET_POS_SPEED = 0x1000000,
        SIMPLE_FOCUS = 0x8000000,
        SPEED = 0x800,
        SPEED_ZOOM = 0x2000,
        SWING = 0x40000,
        THREE_AXIS_MOVE = 0x2000000,
        TILT = 2,
        TOUR = 0x80000,
        ZOOM = 4
    }

    /// <summary>
    /// The prefixed base codes are grouped by range: S_ selects run 2 to 42 (0x2a), I_ inserts 43
    /// (0x2b) to 73 (0x49), U_ updates 74 to 94 (0x5e) and D_ deletes 95 (0x5f) to 108 (0x6c).
    /// Codes from 0x6d upward add remote backup, user group, bookmark, record event and archiving
    /// groups in small runs, and the highest base code is REPAIR_DB at 0x95 (149).
    /// </summary>
    public enum QUERY_MODE
    {
        /// <summary>
        /// COMPACT_DB (0x83) and CAMPACT_STORAGE_DB (0x94) are two different values, and only
        /// COMPACT_DB has an alias below.
        /// </summary>
        COMPACT_DB = 0x83,
        D_ALL = 100,
        D_ARB = 0x6a,
        D_ARB_ALLTIMELINE = 0x6c,
        D_ARB_TIMELINE = 0x6b,
        D_ARCHIVING_SCHEDULE = 0x90,
        D_ARCHIVING_SCHEDULE_CAMERA = 0x91,
        D_ARCHIVING_SCHEDULE_TASK = 0x92,
        D_ARCHIVING_TASK = 0x93,
        D_BOOKMARK = 0x7c,
        D_IPFILTER = 0x68,
        D_LOG_DURATION = 0x67,
        D_LOG_SEARCH = 0x69,
        D_NETWORK_DISK_SUIDNAME = 0x66,
        D_RECORD_EVENT = 130,
        D_RSDATABOOKMARK = 0x7d,
        D_SITE_USERGROUP_SITEUID = 0x63,
        D_SITE_USERGROUP_USERUID = 0x62,
        D_STORAGE_DISK_SUIDNAME = 0x65,
        D_UNIT_STATUS = 0x60,
        D_UNIT_TYPE = 0x61,
        D_UNIT_UID = 0x5f,
        I_ALARM_IN = 0x31,
        I_ALARM_OUT = 50,
        I_ARB = 0x49,
        I_ARCHIVING_SCHEDULE = 0x88,
        I_ARCHIVING_SCHEDULE_CAMERA = 0x89,
        I_ARCHIVING_SCHEDULE_TASK = 0x8a,
        I_ARCHIVING_TASK = 0x8b,
        I_BACKUP_REMOTE = 0x42,
        I_BACKUP_REMOTE_DEVICE = 0x43,
        I_BACKUP_SCHEDULE = 0x40,
        I_BACKUP_SCHEDULE_CAMERA = 0x41,
        I_BOOKMARK = 0x7a,
        I_CAMERA = 0x2f,
        I_CAMERA_ALARM_IN = 0x30,
        I_DEVICE = 0x2e,
        I_EMAIL = 0x3b,
        I_EMAIL_CAMERA = 0x3e,
        I_EMAIL_CAMERA_ALARM = 0x3f,
        I_EMAIL_CC = 0x3d,
        I_EMAIL_RECEIVER = 60,
        I_EVENT_SOUND_FILE = 0x47,
        I_HOLIDAY = 0x3a,
        I_IPFILTER = 0x48,
        I_LAYOUT = 0x37,
        I_LOG = 0x44,
        I_MASTER_SERVER = 0x2c,
        I_NETWORK_DISK = 0x46,
        I_RECORD_EVENT = 0x7f,
        I_SCHEDULE = 0x38,
        I_SCHEDULE_LINE = 0x39,
        I_SCHEDULE_REMOTE_BACKUP = 0x70,
        I_SCHEDULE_REMOTE_BACKUP_LINE = 0x71,
        I_SITE = 0x36,
        I_SITE_USERGROUP = 0x35,
        I_STORAGE_DISK = 0x45,
        I_STORAGE_SERVER = 0x2d,
        I_UNIT = 0x2b,
        I_USER = 0x34,
        I_USERGROUP = 0x73,
        I_USERGROUP_CAMERA = 0x74,
        I_VIDEO = 0x33,
        INIT = 1,
        NONE_MODE = 0,
        CAMPACT_STORAGE_DB = 0x94,
        Q_BOOKMARK = 0x77,
        REPAIR_DB = 0x95,
        S_ALARM_IN_ALL = 12,
        S_ALARM_OUT_ALL = 13,
        S_ARB_ALL = 0x2a,
        S_ARCHIVING_SCHEDULE_ALL = 0x84,
        S_ARCHIVING_SCHEDULE_CAMERA = 0x85,
        S_ARCHIVING_SCHEDULE_TASK = 0x86,
        S_ARCHIVING_TASK_ALL = 0x87,
        S_BACKUP_REMOTE_ALL = 0x1c,
        S_BACKUP_REMOTE_DEVICE_BRUID = 0x1d,
        S_BACKUP_SCHEDULE_ALL = 0x1a,
        S_BACKUP_SCHEDULE_CAMERA_BSUID = 0x1b,
        S_BOOKMARK = 120,
        S_BOOKMARK_ALL = 0x79,
        S_CAMERA_ALARM_IN_CUID = 11,
        S_CAMERA_ALL = 10,
        S_DEVICE_ALL = 9,
        S_EMAIL_ALL = 0x15,
        S_EMAIL_CAMERA_ALARM_CUID = 0x19,
        S_EMAIL_CAMERA_EUID = 0x18,
        S_EMAIL_CC_EUID = 0x17,
        S_EMAIL_RECEIVER_EUID = 0x16,
        S_EVENT_SOUND_FILE = 0x25,
        S_HOLIDAY_ALL = 20,
        S_IPFILTER = 0x27,
        S_LAYOUT_ALL = 0x11,
        S_LOG_TYPE = 0x26,
        S_MACRO_ALL = 0x12,
        S_MACRO_ROOT = 5,
        S_MAP_ALL = 0x10,
        S_MASTER_SERVER_ALL = 7,
        S_NETWORK_DISK_SUID = 0x23,
        S_NETWORK_DISK_SUIDNAME = 0x22,
        S_RECORD_EVENT = 0x80,
        S_SCHEDULE_LINE_SRBUID_WEEK = 0x6f,
        S_SCHEDULE_LINE_SUID_WEEK = 0x24,
        S_SCHEDULE_RECORD_ALL = 0x13,
        S_SCHEDULE_REMOTE_BACKUP_ALL = 110,
        S_SCHEDULE_REMOTE_BACKUP_ROOT = 0x6d,
        S_SCHEDULE_ROOT = 4,
        S_SITE_ALL = 15,
        S_SITE_ROOT = 3,
        S_STORAGE_DISK_SUID = 0x21,
        S_STORAGE_DISK_SUIDNAME = 0x20,
        S_STORAGE_SERVER_ALL = 8,
        S_SYSTEM_ROOT = 2,
        S_USERANDGROUP_ALL = 30,
        S_USERGROUP_CAMERA_UGUID = 0x76,
        S_USERGROUP_ROOT = 6,
        S_USERGROUP_SITE = 0x1f,
        S_VIDEO_ALL = 14,
        S_WINDOWS_LOGON = 40,
        S_WINDOWS_LOGON_INSTALL = 0x29,
        U_ALARM_IN = 0x4f,
        U_ALARM_OUT = 80,
        U_ARB = 0x5d,
        U_ARB_CAMERA = 0x5e,
        U_ARCHIVING_SCHEDULE = 140,
        U_ARCHIVING_SCHEDULE_CAMERA = 0x8d,
        U_ARCHIVING_SCHEDULE_TASK = 0x8e,
        U_ARCHIVING_TASK = 0x8f,
        U_BACKUP_REMOTE = 0x59,
        U_BACKUP_SCHEDULE = 0x58,
        U_BOOKMARK = 0x7b,
        U_BOOKMARK_DEVICE_MACADDR = 0x7e,
        U_CAMERA = 0x4e,
        U_DEVICE = 0x4d,
        U_EMAIL = 0x57,
        U_HOLIDAY = 0x56,
        U_LAYOUT = 0x54,
        U_MASTER_SERVER = 0x4b,
        U_NETWORK_DISK = 0x5b,
        U_RECORD_EVENT = 0x81,
        U_SCHEDULE = 0x55,
        U_SCHEDULE_REMOTE_BACKUP = 0x72,
        U_SITE = 0x53,
        U_STORAGE_DISK = 90,
        U_STORAGE_SERVER = 0x4c,
        U_UNIT = 0x4a,
        U_USER = 0x52,
        U_USERGROUP = 0x75,
        U_VIDEO = 0x51,
        U_WINDOWS_LOGON = 0x5c,
        // DB manager names (DllDBMan): request cases, adapter modes and the wire codes they carry
        INSERT = I_UNIT,
        /// <summary>
        /// INSERT, QM_INSERT_COMMON_IDX, MODE_INSERT_UNIT and I_UNIT are all 0x2b. Converting 0x2b
        /// back to a name can give any of the four, so logs and parsers should not depend on which
        /// name prints.
        /// </summary>
        QM_INSERT_COMMON_IDX = I_UNIT,
        MODE_INSERT_UNIT = I_UNIT,
        QM_UPDATE_COMMON_IDX = U_UNIT,
        MODE_UPDATE_UNIT = U_UNIT,
        QM_FILE_WRITE_HOUR = I_RECORD_EVENT,
        INSERT_RECORD_EVENT = I_RECORD_EVENT,
        QM_SELECT_FILE_OP_LIST = S_RECORD_EVENT,
        SELECT_RECORD_EVENT = S_RECORD_EVENT,
        QM_FILE_OP = U_RECORD_EVENT,
        UPDATE_RECORD_EVENT = U_RECORD_EVENT,
        QM_DELETE_FILE_OP_ALL = D_RECORD_EVENT,
        DELETE_RECORD_EVENT = D_RECORD_EVENT,
        QM_SELECT_SYSTEMROOT = S_SYSTEM_ROOT,
        MODE_SELECT_NODE_ROOT = S_SYSTEM_ROOT,
        MODE_SELECT_USER_GROUP_ROOT = S_USERGROUP_ROOT,
        QM_SELECT_MASTER_SERVER_LIST = S_MASTER_SERVER_ALL,
        QM_SELECT_STORAGE_SERVER_LIST = S_STORAGE_SERVER_ALL,
        QM_SELECT_DEVICE_LIST = S_DEVICE_ALL,
        QM_SELECT_CAMERA_LIST = S_CAMERA_ALL,
        QM_CAMERA_ALARM_IN_WITH_CUID = S_CAMERA_ALARM_IN_CUID,
        QM_SELECT_ALARM_IN_LIST = S_ALARM_IN_ALL,
        QM_SELECT_ALARM_OUT_LIST = S_ALARM_OUT_ALL,
        QM_SELECT_VIDEO_LIST = S_VIDEO_ALL,
        QM_SELECT_SCHEDULE_LIST = S_SCHEDULE_RECORD_ALL,
        QM_SELECT_SCHEDULE_RECORD_BUNDLE = S_SCHEDULE_LINE_SUID_WEEK,
        QM_SELECT_HOLIDAY_LIST = S_HOLIDAY_ALL,
        QM_SELECT_USER_GROUP_AND_USER_LIST = S_USERANDGROUP_ALL,
        QM_USERGROUPCAMERA_WITH_UG_UID = S_USERGROUP_CAMERA_UGUID,
        QM_SELECT_STORAGE_DISK_LIST_WITH_UID = S_STORAGE_DISK_SUID,
        QM_SELECT_STORAGE_DISK_WITH_UID_NAME = S_STORAGE_DISK_SUIDNAME,
        QM_SELECT_NETWORK_DISK_WITH_UID_NAME = S_NETWORK_DISK_SUIDNAME,
        QM_SELECT_ARB_LIST = S_ARB_ALL,
        QM_CREATE_MASTER_SERVER = I_MASTER_SERVER,
        MODE_INSERT_MASTER_SERVER = I_MASTER_SERVER,
        QM_CREATE_STORAGE_SERVER = I_STORAGE_SERVER,
        MODE_INSERT_STORAGE_SERVER = I_STORAGE_SERVER,
        MODE_INSERT_DEVICE = I_DEVICE,
        QM_CREATE_CAMERA = I_CAMERA,
        MODE_INSERT_CAMERA = I_CAMERA,
        QM_INSERT_LINK_CAMERA_ALARM_IN = I_CAMERA_ALARM_IN,
        MODE_INSERT_CAMERA_ALARM_IN = I_CAMERA_ALARM_IN,
        QM_CREATE_ALARM_IN = I_ALARM_IN,
        MODE_INSERT_ALARM_IN = I_ALARM_IN,
        QM_CREATE_ALARM_OUT = I_ALARM_OUT,
        MODE_INSERT_ALARM_OUT = I_ALARM_OUT,
        MODE_INSERT_VIDEO = I_VIDEO,
        MODE_INSERT_USER = I_USER,
        QM_CREATE_USERGROUP = I_USERGROUP,
        MODE_INSERT_GROUP = I_USERGROUP,
        QM_INSERT_USERGROUP_CAMERA = I_USERGROUP_CAMERA,
        MODE_INSERT_GROUP_CAMERA = I_USERGROUP_CAMERA,
        // The bundle (schedule with its lines) carries I_SCHEDULE; QM_CREATE_SCHEDULE_RECORD is a case of its own below
        QM_CREATE_SCHEDULE_RECORD_BUNDLE = I_SCHEDULE,
        MODE_INSERT_SCHEDULE = I_SCHEDULE,
        /// <summary>
        /// QM_SCHDULE_BUNDLE is I_SCHEDULE_LINE (0x39), one above QM_CREATE_SCHEDULE_RECORD_BUNDLE
        /// (0x38), so the two bundle names send different codes.
        /// </summary>
        QM_SCHDULE_BUNDLE = I_SCHEDULE_LINE,
        MODE_INSERT_SCHEDULE_LINE = I_SCHEDULE_LINE,
        QM_CREATE_HOLIDAY_RECORD = I_HOLIDAY,
        MODE_INSERT_HOLIDAY = I_HOLIDAY,
        QM_INSERT_STORAGE_DISK_INFO = I_STORAGE_DISK,
        MODE_INSERT_STORAGE_DISK = I_STORAGE_DISK,
        QM_INSERT_STORAGE_DISK_NETWORK_INFO = I_NETWORK_DISK,
        MODE_INSERT_NETWORK_DISK = I_NETWORK_DISK,
        QM_CREATE_ESB = I_ARB,
        INSERT_ARB = I_ARB,
        MODE_INSERT_AUTO_RECOVERY_BACKUP = I_ARB,
        // GetBookmarkSPParamters adds all columns for ADD and UID and description for UPDATE
        QM_CREATE_BOOKMARK = I_BOOKMARK,
        INSERT_BOOKMARK = I_BOOKMARK,
        MODE_INSERT_BOOKMARK = I_BOOKMARK,
        /// <summary>
        /// ADD is I_BOOKMARK (0x7a). REQ_TYPE.ADD_BOOKMARK is 0x7d, a different number in a
        /// different enum.
        /// </summary>
        ADD = I_BOOKMARK,
        QM_UPDATE_BOOKMARK = U_BOOKMARK,
        MODE_UPDATE_BOOKMARK = U_BOOKMARK,
        UPDATE = U_BOOKMARK,
        QM_UPDATE_BOOKMARK_CAMERA_OID = U_BOOKMARK_DEVICE_MACADDR,
        MODE_UPDATE_BOOKMARK_CAMERA_OID = U_BOOKMARK_DEVICE_MACADDR,
        /// <summary>
        /// NET_MSG_MODE carries the same 0x7e as the bookmark camera update, so a switch that
        /// handles one of them handles both.
        /// </summary>
        NET_MSG_MODE = U_BOOKMARK_DEVICE_MACADDR,
        QM_SELECT_BOOKMARK = S_BOOKMARK,
        /// <summary>
        /// Q_BOOKMARK is 0x77 and S_BOOKMARK is 0x78, so selecting a bookmark by UID and selecting
        /// bookmarks in general reach the handler as different codes.
        /// </summary>
        QM_SELECT_BOOKMARK_WITH_UID = Q_BOOKMARK,
        QM_SELECT_BOOKMARK_ALL = S_BOOKMARK_ALL,
        QM_DELETE_BOOKMARK = D_BOOKMARK,
        QM_DELETE_BOOKMARK_AUTO = D_RSDATABOOKMARK,
        MODE_INSERT_ARCHIVING_SCHEDULE = I_ARCHIVING_SCHEDULE,
        QM_CREATE_ARCHIVING_SHCEDULE = I_ARCHIVING_SCHEDULE,
        MODE_UPDATE_ARCHIVING_SCHEDULE = U_ARCHIVING_SCHEDULE,
        QM_UPDATE_ARCHIVING_SHCEDULE_INFO = U_ARCHIVING_SCHEDULE,
        MODE_INSERT_ARCHIVING_TASK = I_ARCHIVING_TASK,
        MODE_UPDATE_ARCHIVING_TASK = U_ARCHIVING_TASK,
        QM_SELECT_ARCHIVING_SCHEDULE = S_ARCHIVING_SCHEDULE_ALL,
        QM_SELECT_ARCHIVING_TASK_LIST = S_ARCHIVING_TASK_ALL,
        QM_UPDATE_MASTER_SERVER_INFO = U_MASTER_SERVER,
        MODE_UPDATE_MASTER_SERVER = U_MASTER_SERVER,
        QM_UPDATE_STORAGE_INFO = U_STORAGE_SERVER,
        MODE_UPDATE_STORAGE_SERVER = U_STORAGE_SERVER,
        MODE_UPDATE_DEVICE = U_DEVICE,
        QM_UPDATE_CAMERA_INFO = U_CAMERA,
        MODE_UPDATE_CAMERA = U_CAMERA,
        QM_UPDATE_ALARM_IN_INFO = U_ALARM_IN,
        MODE_UPDATE_ALARM_IN = U_ALARM_IN,
        QM_UPDATE_ALARM_OUT_INFO = U_ALARM_OUT,
        MODE_UPDATE_ALARM_OUT = U_ALARM_OUT,
        QM_UPDATE_VIDEO = U_VIDEO,
        MODE_UPDATE_VIDEO = U_VIDEO,
        QM_UPDATE_USER = U_USER,
        MODE_UPDATE_USER = U_USER,
        QM_UPDATE_USERGROUP_INFO = U_USERGROUP,
        MODE_UPDATE_GROUP = U_USERGROUP,
        QM_UPDATE_SCHEDULE_INFO = U_SCHEDULE,
        MODE_UPDATE_SCHEDULE = U_SCHEDULE,
        QM_UPDATE_HOLIDAY_INFO = U_HOLIDAY,
        MODE_UPDATE_HOLIDAY = U_HOLIDAY,
        QM_UPDATE_STORAGE_DISK_INFO = U_STORAGE_DISK,
        MODE_UPDATE_STORAGE_DISK = U_STORAGE_DISK,
        QM_UPDATE_STORAGE_DISK_NETWORK_INFO = U_NETWORK_DISK,
        MODE_UPDATE_NETWORK_DISK = U_NETWORK_DISK,
        QM_UPDATE_ESB = U_ARB,
        MODE_UPDATE_AUTO_RECOVERY_BACKUP = U_ARB,
        QM_DELETE_UNIT_WITH_STATUS = D_UNIT_STATUS,
        QM_DELETE_UNIT_WITH_TYPE = D_UNIT_TYPE,
        /// <summary>
        /// INIT is 1, so this delete name carries the lowest code above NONE_MODE rather than a
        /// value from the D_ range.
        /// </summary>
        QM_DELETE_INIT_DB = INIT,
        QM_DELETE_ALL_DATA = D_ALL,
        QM_DELETE_STORAGE_DISK_WITH_UID_NAME = D_STORAGE_DISK_SUIDNAME,
        QM_DELETE_NETWORK_DISK_WITH_UID_NAME = D_NETWORK_DISK_SUIDNAME,
        QM_DELETE_ARB = D_ARB,
        QM_DELETE_ARB_TIMELINE = D_ARB_TIMELINE,
        QM_DELETE_ARB_ALL_TIMELINE = D_ARB_ALLTIMELINE,
        // The storage hub sends COMPACT_DB for its own database
        QM_COMPACT_DB_STORAGE = COMPACT_DB,
        /// <summary>
        /// REPAIR_DB (0x95) is the highest base code, 149.
        /// </summary>
        QM_REPAIR_BACKUP_DB = REPAIR_DB,
        // Names with no wire code of their own: one case each in the DB manager
        QM_SELECT_VMS_SERVER = 0x301,
        QM_SELECT_CONTROLLER = 0x302,
        QM_SELECT_GPS_SERVER = 0x303,
        QM_CREATE_VMS_SERVER = 0x304,
        QM_CREATE_CONTROLLER = 0x305,
        QM_CREATE_GPS_SERVER = 0x306,
        QM_CREATE_SCHEDULE_RECORD = 0x307,
        QM_UPDATE_VMS_SERVER_INFO = 0x308,
        QM_UPDATE_CONTROLLER_INFO = 0x309,
        QM_UPDATE_GPS = 0x30a,
        QM_DELETE_VMS_SERVER = 0x30b,
        QM_DELETE_MASTER_SERVER_INFO = 0x30c,
        QM_DELETE_STORAGE_SERVER = 0x30d,
        QM_DELETE_CAMERA = 0x30e,
        QM_DELETE_ALARM_IN = 0x30f,
        QM_DELETE_ALARM_OUT = 0x310,
        QM_DELETE_SCHEDULE_RECORD = 0x311,
        QM_DELETE_HOLIDAY_RECORD = 0x312,
        QM_DELETE_CONTROLLER = 0x313,
        QM_DELETE_USER = 0x314,
        QM_DELETE_USERGROUP = 0x315,
        QM_DELETE_GPS_SERVER = 0x316,
        /// <summary>
        /// The names from 0x301 to 0x31b (769 to 795) lie above every base code, whose highest is
        /// 0x95, so none of them can equal a prefixed code. QM_COMPACT_DB_MASTER is 0x317 while
        /// QM_COMPACT_DB_STORAGE is 0x83, so the two compactions reach the handler as different
        /// codes.
        /// </summary>
        QM_COMPACT_DB_MASTER = 0x317,
        MODE_SELECT_DEVICE_ROOT = 0x318,
        MODE_SELECT_SERVER_ROOT = 0x319,
        MODE_SELECT_FAVORITE_GROUP_ROOT = 0x31a,
        MODE_SELECT_STORAGE_ROOT = 0x31b,
        // DllStrgSystemMan (_DBHandler): the storage hub's modes, each the DB manager's mode of that meaning
        StorageServer_INSERT = QM_CREATE_STORAGE_SERVER,
        StorageServer_UPDATE = QM_UPDATE_STORAGE_INFO,
        /// <summary>
        /// The alias chains resolve at compile time. StorageServer_INSERT is
        /// QM_CREATE_STORAGE_SERVER, which is I_STORAGE_SERVER, 0x2d. StorageServer_DELETE ends at
        /// 0x30d, a code that no prefixed name holds.
        /// </summary>
        StorageServer_DELETE = QM_DELETE_STORAGE_SERVER,
        StorageServer_SELECT = QM_SELECT_STORAGE_SERVER_LIST,
        StorageServerDisk_INSERT = QM_INSERT_STORAGE_DISK_NETWORK_INFO,
        StorageServerDisk_UPDATE = QM_UPDATE_STORAGE_DISK_NETWORK_INFO,
        /// <summary>
        /// QM_DELETE_NETWORK_DISK_WITH_UID_NAME is D_NETWORK_DISK_SUIDNAME, 0x66, so the storage
        /// hub deletes a disk through the same code as the DB manager's delete by UID and name.
        /// </summary>
        StorageServerDisk_DELETE = QM_DELETE_NETWORK_DISK_WITH_UID_NAME,
        /// <summary>
        /// BOOKMARK_QUERY resolves to I_BOOKMARK (0x7a), the insert code, the same value as ADD,
        /// INSERT_BOOKMARK and MODE_INSERT_BOOKMARK.
        /// </summary>
        BOOKMARK_QUERY = QM_CREATE_BOOKMARK,
        BOOKMARK_UPDATE = QM_UPDATE_BOOKMARK,
        BOOKMARK_DELETE = QM_DELETE_BOOKMARK,
        BOOKMARK_SELECT = QM_SELECT_BOOKMARK,
        BOOKMARK_SELECT_ALL = QM_SELECT_BOOKMARK_ALL,
        BOOKMARK_CAMERA_OID_UPDATE = QM_UPDATE_BOOKMARK_CAMERA_OID,
        ARB_SELECT = QM_SELECT_ARB_LIST,
        ARB_INSERT = QM_CREATE_ESB,
        ARB_UPDATE = QM_UPDATE_ESB,
        ARB_DELETE = QM_DELETE_ARB,
        /// <summary>
        /// ARB_DELETE_ALL resolves to D_ARB_ALLTIMELINE (0x6c), while ARB_DELETE is D_ARB (0x6a).
        /// </summary>
        ARB_DELETE_ALL = QM_DELETE_ARB_ALL_TIMELINE,
        /// <summary>
        /// Resolves to REPAIR_DB (0x95), not to COMPACT_DB (0x83) and not to QM_COMPACT_DB_MASTER.
        /// </summary>
        COMPACT_DB_REPAIR = QM_REPAIR_BACKUP_DB,
    }

    /// <summary>
    /// NONE (0) is the default; INTEL and LSI take 1 and 2.
    /// </summary>
    public enum RAID_CONTROLLER_VENDOR
    {
        INTEL = 1,
        LSI = 2,
        NONE = 0
    }

    /// <summary>
    /// NONE (0) is the default. ALL, DAY_BEFORE and DAY_AFTER_ALL take 1 to 3.
    /// </summary>
    public enum RECORD_DELETE_TYPE
    {
        ALL = 1,
        DAY_AFTER_ALL = 3,
        DAY_BEFORE = 2,
        NONE = 0
    }

    /// <summary>
    /// ERROR is 0xff (255), the largest value a byte holds, and RECORD_ENCRYPT_TYPE uses the same
    /// 0xff for its ERROR.
    /// </summary>
    public enum RECORD_ENCRYPT_ALGORITHM
    {
        AES128 = 1,
        AES256 = 2,
        ERROR = 0xff,
        NONE = 0
    }

    /// <summary>
    /// WEAK 0x10 and STRONG 0x20 do not equal AES128 (1) or AES256 (2), so a value of one
    /// encryption enum is not a valid value of the other.
    /// </summary>
    public enum RECORD_ENCRYPT_TYPE
    {
        ERROR = 0xff,
        NONE = 0,
        STRONG = 0x20,
        WEAK = 0x10
    }

    /// <summary>
    /// RECORD_ERR_NONE is 0 and the default. The failure reasons take 1 to 6, listed here by name
    /// rather than by value.
    /// </summary>
    public enum RECORD_SUB_FAIL
    {
        RECORD_ERR_CAMERA_DISK = 1,
        RECORD_ERR_DEVICE_DISCONNECT = 3,
        RECORD_ERR_DISK_FULL = 4,
        RECORD_ERR_DISK_INVALID = 5,
        RECORD_ERR_NONE = 0,
        RECORD_ERR_SERVICE_KILL = 6,
        RECORD_ERR_VIDEO_OFF = 2
    }

    /// <summary>
    /// NONE (0) is the default; KEY_FRAME is 1 and ALL_FRAMES 2.
    /// </summary>
    public enum REC_FRAME_TYPE
    {
        ALL_FRAMES = 2,
        KEY_FRAME = 1,
        NONE = 0
    }

    /// <summary>
    /// Request codes, listed mostly by name. Several names here also appear in other enums with
    /// other values: TEST_DB is 0x35 here but 0x20000001 in LOG_TYPE, D_RSDATABOOKMARK is 130 here
    /// but 0x7d in QUERY_MODE, and INSERT is 1 here but 0x2b in QUERY_MODE.
    /// </summary>
    public enum REQ_TYPE
    {
        ADD_ARB_DB = 0x87,
        ADD_BOOKMARK = 0x7d,
        /// <summary>
        /// ADD_OBJECT, DELETE_OBJECT, UPDATE_OBJECT, GET_OBJECT and OBJECT_LIST take 1 to 5. The
        /// OBJECT_TYPE enum is a separate range that also starts at 0.
        /// </summary>
        ADD_OBJECT = 1,
        ALARM_OUT_CONTROL = 0x17,
        ALARM_OUT_SETUP = 0x93,
        ARCHIVE_CONNECT = 0x8d,
        ARCHIVE_DISCONNECT = 0x8e,
        AUTO_DISK_DISTRIBUTE = 0x2f,
        AUTO_RECOVERY_BACKUP = 0x69,
        AUTO_RECOVERY_BACKUP_STOP = 0x85,
        BACKUP_CALCULATE = 0x27,
        BACKUP_CANCEL = 0x2e,
        BACKUP_FTP_TEST = 0x2c,
        BACKUP_MANUAL = 40,
        CFG_EXPORT = 0x1a,
        CFG_IMPORT = 0x19,
        CLIENT_LOGIN = 0x1c,
        CLIENT_LOGOUT = 0x1d,
        CONFIG_IMPORT_RES_OK = 0x68,
        DDNS_TEST = 0x2d,
        DEFOG = 0x7c,
        DELETE_ARB_DB = 0x89,
        DELETE_BOOKMARK = 0x7f,
        DELETE_OBJECT = 2,
        DEVICE_AUTOSCAN = 12,
        DEVICE_CONNECT = 10,
        DEVICE_DISCONNECT = 11,
        DEVICE_DISCONNECT_AFTER_REGISTER = 50,
        DEVICE_IPINSTALL = 13,
        DEVICE_POWER_RESTART = 90,
        DEVICE_RECONNECT = 0x3e,
        /// <summary>
        /// 130 is 0x82. QUERY_MODE.D_RSDATABOOKMARK is 0x7d, so the name alone does not tell which
        /// number is meant.
        /// </summary>
        D_RSDATABOOKMARK = 130,
        DAY_NIGHT_GET = 0x5e,
        DAY_NIGHT_SET = 0x5f,
        EMAIL_TEST = 0x33,
        EVENT_SCHEDULE_AUTH_AFTER_UPDATE_USERGROUP = 0x55,
        EVENTSOURCE_AUTOTRACKING_CONTROL = 0x77,
        EVENTSOURCE_AUTOTRACKING_GET = 0x75,
        EVENTSOURCE_AUTOTRACKING_OPTIONS = 0x74,
        EVENTSOURCE_AUTOTRACKING_SET = 0x76,
        EXTERNAL_CONTROL = 0x57,
        FACTORY_RESET = 0x4a,
        FORENSIC_SEARCH = 0x6b,
        GET_ABS_SETUP_AUTH = 0x54,
        GET_ARB_DB = 0x86,
        GET_BOOKMARK = 0x80,
        GET_EXTERNAL_CONTROL_INFO = 0x56,
        GET_FILE_LIST = 0x8f,
        GET_INTERNET_TIME = 0x29,
        GET_LICENSE_INFO = 0x47,
        GET_MODEL = 0x48,
        GET_MONITORING_CAMERA_INFO = 0x8b,
        GET_MONITORING_PORT_INFO = 0x4c,
        GET_MONITORING_SERVER_INFO = 0x8a,
        GET_OBJECT = 4,
        GET_PDRIVE_WRITE = 0x51,
        GET_RAID_INFO = 0x61,
        GET_SETUP_AUTH = 0x52,
        GET_SNMP = 0x62,
        GET_SOURCE_PORT_INFO = 0x4f,
        GET_THUMBNAIL = 0x81,
        GET_TIMEZONE_INFO = 0x41,
        GET_VERSION = 0x49,
        IMAGE_CAMERA_GET = 0x72,
        IMAGE_CAMERA_OPTIONS = 0x71,
        IMAGE_CAMERA_SET = 0x73,
        IMAGE_FOCUS_CONTROL = 0x79,
        IMAGE_FOCUS_OPTIONS = 120,
        IMAGE_IMAGEENHANCEMENTS_GET = 0x6f,
        IMAGE_IMAGEENHANCEMENTS_OPTIONS = 110,
        IMAGE_IMAGEENHANCEMENTS_SET = 0x70,
        INITIALIZE = 0x1f,
        IV_RULE_INFO = 0x3d,
        LICENSE_ACTIVATION = 30,
        LICENSE_DATE_CHECK = 0x37,
        LICENSE_DATE_SET = 0x36,
        LICENSE_DONGLE = 0x38,
        LOG_DELETE = 60,
        LOG_SEARCH = 0x26,
        MANUAL_RECORD = 0x13,
        MEDIA_CLOSE = 15,
        MEDIA_CLOSE_EVENT = 0x91,
        MEDIA_CONTROL = 0x10,
        MEDIA_OPEN = 14,
        MEDIA_OPEN_EVENT = 0x90,
        MEDIA_TALK_CONTROL = 0x11,
        MEDIA_TALK_SEND = 0x12,
        MG_CONNECT_COMPLETED = 0x66,
        NAS_CONNECTION_CHECK = 0x95,
        NONE = 0,
        NTP_SERVER_START = 0x45,
        NTP_SERVER_STOP = 70,
        OBJECT_LIST = 5,
        OVERLAP_TRACK_NUM = 0x5d,
        PANORAMA_CREATE = 0x40,
        PANORAMA_GET = 0x3f,
        PTZ_CONTROL = 0x16,
        PTZ_GET_POS = 0x58,
        PTZ_GET_POS_NORMALIZE = 0x7a,
        PTZ_GET_POS_SPEED = 0x5b,
        SEARCH_TIMERECORD = 0x15,
        /// <summary>
        /// The PTZ_ request codes run 0x42 to 0x44 for images and 0x58 to 0x5c plus 0x7a and 0x7b
        /// for positions, and SEARCH_TIMERECORD (0x15) is listed among them by name order only.
        /// </summary>
        PTZ_IMAGE_GET = 0x42,
        PTZ_IMAGE_GET_START = 0x43,
        PTZ_IMAGE_GET_STOP = 0x44,
        PTZ_SET_POS = 0x59,
        PTZ_SET_POS_NORMALIZE = 0x7b,
        PTZ_SET_POS_SPEED = 0x5c,
        QUERY_DB = 0x1b,
        RECORD_CONNECT = 0x83,
        RECORD_DELETE = 0x2b,
        RECORD_HEARTBEAT = 0x65,
        RECORD_SERVICE_KILL = 0x60,
        RECORD_SERVICE_START = 0x63,
        RECORD_SERVICE_STOP = 100,
        REMOTE_HEARTBEAT = 140,
        RET_SETUP_AUTH = 0x53,
        SEARCH_AUTHORITY = 0x6a,
        SEARCH_CALENDAR = 0x14,
        SEARCH_OVERLAP_TRACK = 0x84,
        SEND_EMAIL = 0x21,
        SERVICE_RESTART = 0x22,
        SERVICE_START = 0x30,
        SERVICE_STOP = 0x31,
        SET_CAMERA_VIDEO_INFO = 0x2a,
        SET_DIGITAL_AUTO_TRACKING = 0x94,
        SET_MONITORING_PORT_DDNS = 0x4e,
        SET_MONITORING_PORT_INFO = 0x4d,
        SET_SERVER_MODE = 0x20,
        SET_SOURCE_PORT_INFO = 0x50,
        SW_UPLOAD = 0x18,
        STORAGE_AUTOSCAN = 8,
        STORAGE_CONNECT = 6,
        STORAGE_DISCONNECT = 7,
        STORAGE_HEARTBEAT = 9,
        STORAGE_SERVICE_RESTART = 0x3b,
        STORAGE_SERVICE_START = 0x39,
        STORAGE_SERVICE_STOP = 0x3a,
        STRG_SSL_CONFIG = 0x92,
        SYSTEM_DATE_GET = 0x6d,
        SYSTEM_DATE_SET = 0x6c,
        SYSTEM_INIT = 0x25,
        SYSTEM_INIT_RES_OK = 0x67,
        SYSTEM_POWER_OFF = 0x4b,
        SYSTEM_RESTART = 0x23,
        SYSTEM_SHUT_DOWN = 0x24,
        /// <summary>
        /// 0x35 is 53. LOG_TYPE.TEST_DB is 0x20000001, so the two cannot be converted into each
        /// other by cast.
        /// </summary>
        TEST_DB = 0x35,
        UPDATE_ARB_DB = 0x88,
        UPDATE_BOOKMARK = 0x7e,
        UPDATE_OBJECT = 3,
        WINDOWS_LOGON = 0x34,
        /// <summary>
        /// These aliases share the values of SERVICE_START (0x30), SERVICE_STOP (0x31) and
        /// MEDIA_CLOSE (15). A switch can list only one name of each pair, and ToString may print
        /// either name.
        /// </summary>
        TYPE_REQUEST_STARTSERVICE = SERVICE_START,
        TYPE_REQUEST_STOPSERVICE = SERVICE_STOP,
        TRANSFER_MEDIA_CLOSE = MEDIA_CLOSE,
        // DllMstrSysMan: a storage's connect request, a change of data, the storage's SSL setting;
        // the settings lists sent to a storage and a device's stream count are new codes
        CONNECT_STORAGE = STORAGE_CONNECT,
        MODIFY_DATA = UPDATE_OBJECT,
        /// <summary>
        /// Resolves to STRG_SSL_CONFIG, 0x92, which differs from OBJECT_TYPE.SSL_CONFIG (0x15).
        /// </summary>
        SSL_CONFIG = STRG_SSL_CONFIG,
        /// <summary>
        /// 0xa0 and 0xa1 lie above every earlier request code; the highest of those is
        /// NAS_CONNECTION_CHECK at 0x95.
        /// </summary>
        LOAD_CFG = 0xa0,
        GET_ACTIVE_DEVICE_STREAM_CNT = 0xa1,
        /// <summary>
        /// 0x96 is the code directly after NAS_CONNECTION_CHECK (0x95).
        /// </summary>
        REC_FIRST_INFO = 0x96,
        // DllStrgSystemMan: every request _DBHandler sends to the DB manager; its mode says what it does
        INSERT = ADD_OBJECT
    }
}
