/*
 * Defines the shared numeric vocabulary: result codes, unit kinds and states, capability and
 * permission bit masks, length and count limits, request and event subtypes, and time-zone and
 * video choices, plus one serializable record-change class. Several enums give one value many
 * names, so a comparison by number matches every alias, while Enum.ToString of such a value
 * returns one of the sharing names with no guarantee which. The bit-style enums carry no [Flags]
 * attribute, so combined values are built and tested with | and & and print as plain numbers.
 * Aliases and parallel enums are tied only by number, so changing a member's value changes every
 * name that shares it.
 */
using System;
using System.Xml.Serialization;
using System.IO; //Path
using System.Runtime.Serialization.Formatters.Binary;

using CommonLib.Control;

namespace CommonLib
{
    #region Enum
    /// <summary>
    /// Result codes fall in numeric bands: 0 for success, 16 to 19, 256, 512 to 517, 768 to 781,
    /// 1024 to 1038, 1280 to 1339, 4353 to 4417, and 65535 for ERR_UNKNOWN. Members are listed out
    /// of numeric order, so a number for a new code must be checked against the whole list to avoid
    /// reuse. The underlying type is int, and default(RES_CODE) is NOERR.
    /// </summary>
    public enum RES_CODE
    {
        /// <summary>
        /// The decimal-written band runs downward from here to 4353 and continues at 4393 to 4417
        /// further below; its next free number is 4418.
        /// </summary>
        ERR_INVALID_NETWORK_DRIVE_PATH = 4392,
        ERR_INVALID_USB_HDD_PATH = 4391,
        ERR_CAMERA_AUTHORITY = 4390,
        ERR_DRIVE_PATH = 4389,
        ERR_IPOLIS_DDNS_ID_NOT_FOUND = 4388,
        ERR_NTP_HOST_NOT_FOUND = 4387,
        ERR_NTP_TIMEOUT = 4386,
        ERR_NTP_SERVICE_DISABLED = 4385,
        ERR_DISK_NO_MORE_FREE_SPACE = 4384,
        ERR_MIN_DISK_SPACE_INSUFFICIENT = 4383,
        ERR_UPLOAD_USER_FULL = 4382,
        ERR_MEDIA_SERVICE_UNAVAILABLE = 4381,
        ERR_SYSTEM_RESTART = 4380,
        ERR_EMAIL_SEND_FAIL = 4379,
        ERR_REC_START_NO_DISK = 4378,
        ERR_DUPLICATE_OBJECT = 4377,
        ERR_MINIMUM_REC_TIME = 4376,
        ERR_CONFLICT_NAME = 4375,
        ERR_USER_FULL = 4374,
        ERR_USER_GROUP_FULL = 4373,
        ERR_DEVICE_FULL = 4372,
        ERR_LOGOUT_NOT_EXIST = 4371,
        ERR_LOGOUT_INVAILID_PASSWORD = 4370,
        ERR_LOGOUT_INVAILID_ID = 4369,
        /// <summary>
        /// 4362 to 4368 have no member, so a received number in that gap casts to an unnamed
        /// RES_CODE, and ToString yields just the digits.
        /// </summary>
        ERR_LOGIN_COM_VERSION_FAIL = 4361,
        ERR_LOGIN_PERMISSION_FAIL = 4360,
        ERR_LOGIN_IPFILTER = 4359,
        ERR_LOGIN_SERVER_MODE = 4358,
        ERR_LOGIN_NEW_SESSION = 4357,
        ERR_LOGIN_CONFLICT = 4356,
        ERR_LOGIN_FULL = 4355,
        ERR_LOGIN_PW = 4354,
        ERR_LOGIN_ID = 4353,

        //IV
        ERR_IV_NOT_SUPPORTED_RESOLUTION = 0x0000053B,// 1339,
        /// <summary>
        /// The hex members with their decimal comments fill 1280 to 1339 without gaps, ending at
        /// the IV codes at the top of that band.
        /// </summary>
        ERR_IV_NOT_ACTIVATED = 0x0000053A,           // 1338,
        ERR_IV_NOT_SUPPORTED_FUNCTION = 0x00000539,  // 1337,

        ERR_DEVICE_MODEL_MISMATCH = 0x00000538, // 1336,
        ERR_WINDOWS_LOGON_FAIL = 0x00000537, // 1335,
        ERR_SEARCH_TOKEN_FAILED = 0x00000536, // 1334,
        ERR_SEARCH_TOKEN_ALREADY_EXIST = 0x00000535, // 1333
        ERR_BACKUP_NOT_ENOUGH_SPACE = 0x00000534, // 1332,
        ERR_CONNECT_DENIED = 0x00000533, // 1331,
        ERR_CANCEL_DENIED = 0x00000532, // 1330,
        ERR_USER_CANCEL = 0x00000531, // 1329,
        ERR_BACKUP_FAIL = 0x00000530, // 1328,
        ERR_DDNS_BANNED = 0x0000052F, // 1327,
        ERR_DDNS_NO_AUTHORITY = 0x0000052E, // 1326,
        ERR_DDNS_NO_CHANGE = 0x0000052D, // 1325,
        ERR_CAMERA_ACTIVATE = 0x0000052C, // 1324,

        ERR_DISCONNECT_DEVICE_FAILED = 0x0000052B, // 1323
        ERR_DISCONNECT_STORAGE_SERVER_FAILED = 0x0000052A, // 1322

        ERR_REMOVE_DEVICE_FAILED = 0x00000529, // 1321
        ERR_REMOVE_STORAGE_FAILED = 0x00000528, // 1320

        ERR_MEDIA_CLOSE_FAILED = 0x00000527, // 1319
        ERR_MEDIA_OPEN_FAILED = 0x00000526, // 1318

        ERR_INSERT_DEVICE_FAILED = 0x00000525, // 1317
        ERR_INSERT_STORAGE_FAILED = 0x00000524, // 1316
        ERR_OBJECT_LIST_FAILED = 0x00000523, // 1315

        ERR_LICENSE_ACTIVATION_INVALID = 0x00000522, // 1314
        ERR_LICENSE_ACTIVATION_EXPIRED = 0x00000521, // 1313
        ERR_LICENSE_ACTIVATION_SYSTEM = 0x00000520, // 1312
        ERR_SYSTEM = 0x0000051F, // 1311
        ERR_PTZ_ACCESS_CONFLICTED2 = 0x0000051E, // 1310
        ERR_PTZ_ACCESS_CONFLICTED = 0x0000051D, // 1309
        ERR_PTZ_NOT_SUPPORTED = 0x0000051C, // 1308
        ERR_FILE_NOT_FOUND = 0x0000051B, // 1307
        ERR_NO_FILE = 0x0000051A, // 1306
        /// <summary>
        /// ERR_TRUE (1304) and ERR_FALSE (1305) are both nonzero, so neither equals NOERR, and a
        /// check against NOERR counts each as a non-success result.
        /// </summary>
        ERR_FALSE = 0x00000519, // 1305
        ERR_TRUE = 0x00000518, // 1304
        ERR_NO_FILE_END = 0x00000517, // 1303
        ERR_FILE_ERROR = 0x00000516, // 1302
        ERR_BEYOND_FILE_END = 0x00000515, // 1301
        ERR_BEYOND_FILE_START = 0x00000514, // 1300
        ERR_REQUEST_VLOSS = 0x00000513, // 1299
        ERR_CREATE_FILE = 0x00000512, // 1298
        ERR_CREATE_DIRECTORY = 0x00000511, // 1297
        ERR_DISK_FULL = 0x00000510, // 1296
        ERR_NO_OLDEST_FILE = 0x0000050F, // 1295
        ERR_EXPORT = 0x0000050E, // 1294
        ERR_IMPORT = 0x0000050D,   // 1293
        ERR_UPLOAD = 0x0000050C, // 1292

        ERR_INVALID_VERSION = 0x0000050B, //1291
        ERR_INVALID_FILE = 0x0000050A, //1290

        ERR_FILEOPEN = 0x00000509, //1289
        ERR_SEND_EVENT = 0x00000508, // 1288
        ERR_DB_ERROR = 0x00000507, // 1287
        ERR_VERSION_NOT_SUPPORTED = 0x00000506, // 1286
        ERR_DEVICE_NOT_SUPPORTED = 0x00000505, // 1285
        ERR_UNSUPPORTED_MEDIA_TYPE = 0x00000504, // 1284

        ERR_MEDIA_SKIPPED_BY_BANDWIDTH_LIMIT = 0x00000503, // 1283
        ERR_MEDIA_LIMIT_FULL = 0x00000502, // 1282
        ERR_MEDIA_AUTHORITY = 0x00000501, // 1281
        ERR_MEDIA_USER_FULL = 0x00000500, // 1280

        /// <summary>
        /// This band fills 1024 to 1038 with no gaps; 1039 is the next free number before the 1280
        /// band.
        /// </summary>
        ERR_UPLOAD_ING = 0x0000040E,            // 1038
        ERR_UPLOAD_DEVICE_FAIL = 0x0000040D,    // 1037
        ERR_UPLOAD_FILESIZE = 0x0000040C,       // 1036
        ERR_NO_HEARTBEAT = 0x0000040B,          // 1035
        ERR_INVALID_MAC = 0x0000040A,           // 1034
        ERR_MAC_CONFLICTED = 0x00000409,        // 1033
        ERR_ADDRESS_CONFLICTED = 0x00000408,    // 1032
        ERR_BANNED = 0x00000407,                // 1031
        ERR_AUTHORITY = 0x00000406,             // 1030
        ERR_LOGOUT_BY_ADMIN = 0x00000405,       // 1029
        ERR_MAC_ADDRESS = 0x00000404,           // 1028
        ERR_ADDRESS = 0x00000403,               // 1027
        ERR_PEND_RESPONSE = 0x00000402,         // 1026
        ERR_PEND_REQUEST = 0x00000401,          // 1025
        ERR_NO_RESPONSE = 0x00000400,            // 1024

        /// <summary>
        /// Packet and validation codes fill 768 to 781 without gaps.
        /// </summary>
        ERR_INVALID_OBJECT = 0x0000030D, // 781
        ERR_INVALID_CRC_DATA = 0x0000030C, //  780
        ERR_INVALID_CRC_HEADER = 0x0000030B, //  779
        ERR_INVALID_RANGE = 0x0000030A, //  778
        ERR_INVALID_REQUEST = 0x00000309, //  777
        ERR_INVALID_RESPONSE = 0x00000308, // 776
        ERR_INVALID_PARAMETER = 0x00000307, // 775
        ERR_INVALID_FORMAT = 0x00000306, // 774
        ERR_INVALID_DATA = 0x00000305, // 773
        ERR_INVALID_HEADER = 0x00000304, // 772
        ERR_INVALID_PACKET_LENGTH = 0x00000303, // 771
        ERR_INVALID_SESSION = 0x00000302, // 770
        ERR_RECV_PACKET = 0x00000301, // 769
        ERR_SEND_PACKET = 0x00000300, // 768

        /// <summary>
        /// Connection codes fill 512 to 517; ERR_DISCONNECTED sits at the base, 0x200.
        /// </summary>
        ERR_DO_START = 0x00000205, // 517
        ERR_DO_STOP = 0x00000204, // 516
        ERR_NETWORK = 0x00000203, // 515

        ERR_REMOTE_NOTCONNECT = 0x00000202, // 514
        ERR_NOTCONNECT = 0x00000201, // 513
        ERR_DISCONNECTED = 0x00000200, // 512

        ERR_NO_OBJECT = 0x00000100, //256

        /// <summary>
        /// These four members and FILE_TRANSFERRING use 16 to 19, carry no ERR_ prefix, and are
        /// still nonzero, so they do not equal NOERR.
        /// </summary>
        RES_VIDEO_COVERT = 0x00000013, // 19
        RES_VIDEO_LOSS = 0x00000012, // 18
        WAITING_RESPONSE = 0x00000011, // 17
        FILE_TRANSFERRING = 0x00000010, // 16
        /// <summary>
        /// The largest member by far, above every band, so a range check on any band leaves it out.
        /// </summary>
        ERR_UNKNOWN = 0x0000FFFF, // 65535
        /// <summary>
        /// Zero, so a RES_CODE field or variable that is never assigned reads as NOERR.
        /// </summary>
        NOERR = 0x00000000, // 0

        ERR_ADDRESS_CONFLICTED_IN_NETWORK = 4417,
        ERR_RECORD_TIMEOUT = 4416,
        ERR_RECORD_NOTCONNECT = 4415,
        ERR_RECORD_DISK_TATAL_CHANNEL_EXCESS = 4414,
        ERR_LOGIN = 4413,
        ERR_DEVICE_SYSTEM = 4412,
        ERR_LOGIN_NOTSUPPORT_PROTOCOL = 4411,
        ERR_LOGIN_NOT_ALLOWED = 4410,
        ERR_LOGIN_OID_MISMATCH = 4409,
        ERR_RECORD_DISK_TOTAL_SIZE_EXCESS = 4408, // 디스크에 더 이상 저장할 수 없는 최대 용량 초과
        ERR_DDNS = 4407,
        ERR_RECORD_SERVICE_KILL = 4406,
        ERR_GET_STORAGE_DISK_ALLOC = 4405,
        ERR_NOT_SUPPORT_ONVIF_MODEL = 4404,
        ERR_LOGIN_TIME_MISMATCH = 4403,
        ERR_VERSION_INCOMPATIBLE = 4402,
        ERR_REC_DISK_INVALID = 4401,
        ERR_NO_CHANGED = 4400,
        ERR_MODEL_CHANGED = 4399,
        ERR_MAC_CHANGED = 4398,
        ERR_REVERSE_SEQUENCE = 4397, // 주어진 test2 SEQ가 test1 SEQ를 역전 했음
        ERR_BANDWIDTH_LIMIT_FULL = 4396,
        ERR_BACKUP_USER_FULL = 4395,
        ERR_PARTIAL_SUCCESS = 4394,
        ERR_NOT_SUPPORT_MODEL = 4393
    }

    /// <summary>
    /// Unit kinds use one block from 0 to 37 and two more from 101 to 106 and 121 to 126; 38 to 100
    /// and 107 to 120 are unused. Many names below are set to another member, so
    /// UNIT_TYPE.UT_CAMERA == UNIT_TYPE.CAMERA is true, and a switch can hold only one case per
    /// number.
    /// </summary>
    public enum UNIT_TYPE
    {
        NONE = 0,
        ARCHIVE_SERVER      = 34,
        ESB                 = 32,
        SCHEDULE_REMOTE_BACKUP_ROOT = 29,
        SCHEDULE_REMOTE_BACKUP_LINE = 28,
        USER_ROOT           = 21,
        SCHEDULE_ROOT       = 20,
        SYSTEM_ROOT         = 19,
        USER_GROUP          = 18,
        STORAGE_SERVER      = 16,
        MASTER_SERVER       = 15,
        MACRO_ROOT          = 14,
        MACRO               = 13,
        SCHEDULE_LINE       = 9,
        VIDEO               = 5,
        IPCAM               = 3,
        ENCODER             = 2,
        DVR                 = 1,
        SSL_CONFIG          = 37,
        ARCHIVING_TASK      = 36,
        ARCHIVING_SCHEDULE  = 35,
        BOOKMARK            = 33,
        NTP                 = 31,
        SCHEDULE_REMOTE_BACKUP  = 27,
        BACKUP_REMOTE       = 26,
        EVENT_SOUND_FILE    = 25,
        DEVICE              = 24,
        BACKUP_SCHEDULE     = 23,
        EMAIL               = 22,
        USER                = 17,
        HOLIDAY             = 12,
        ALARM_OUT           = 11,
        ALARM_IN            = 10,
        SCHEDULE            = 8,
        SITE                = 7,
        LAYOUT              = 6,
        CAMERA              = 4,
        SOLRALIX                 = 30,
        /// <summary>
        /// From here on, most names alias earlier members. Enum.ToString on a shared value returns
        /// one of the sharing names without a guaranteed choice, so text output cannot show which
        /// alias was meant.
        /// </summary>
        UNDEF               = NONE,
        UT_CAMERA           = CAMERA,
        CAM_LOCAL           = CAMERA,
        VIDEO_CHANNEL       = VIDEO,
        ALARM_INPUT         = ALARM_IN,
        ALARM_OUTPUT        = ALARM_OUT,
        SCHEDULE_RECORD     = SCHEDULE,
        UT_SCHEDULE_RECORD  = SCHEDULE,
        UT_STORAGE_SERVER   = STORAGE_SERVER,
        UT_USER             = USER,
        UT_USER_GROUP       = USER_GROUP,
        UT_ARCHIVING_SCHEDULE = ARCHIVING_SCHEDULE,
        UT_ROOT_NODE        = SYSTEM_ROOT,
        UT_ROOT_USERGROUP   = USER_ROOT,
        DEV_ANALOG_RECORDER = DVR,
        /// <summary>
        /// 101 to 106 have values of their own, unlike the aliases around them, so they compare
        /// unequal to every kind in the 0 to 37 block; DEV_NVR (106) is not DVR (1), while
        /// DEV_ANALOG_RECORDER is.
        /// </summary>
        UT_ROOT_DEVICE      = 101,
        UT_ROOT_STORAGE     = 102,
        DEV_RECORDING_SERVER = 103,
        DEV_BACKUP_SERVER   = 104,
        DEV_REMOTE_STORAGE_SERVER = 105,
        DEV_NVR             = 106,
        // DllMstrSysMan: a storage is a storage server, a user role a user group, a fixed camera an
        // IP camera; the kinds nothing here holds yet are new numbers
        STORAGE             = STORAGE_SERVER,
        USER_ROLE           = USER_GROUP,
        FIXED_CAMERA        = IPCAM,
        /// <summary>
        /// 121 to 126 follow the 101 to 106 block; a new kind has to avoid both blocks and the 0 to
        /// 37 range.
        /// </summary>
        DISK_INFO           = 121,
        CAMERA_MAP          = 122,
        EVENT_ACTION        = 123,
        PTZ_CAMERA          = 124,
        DIDO                = 125,
        SENSOR_CAMERA       = 126,
    }

    /// <summary>
    /// Status is a bit mask: each member from CONNECT (0x001) up to REC_USER_DEFINED (0x2000) owns
    /// one bit, so states combine with |. A connected unit recording on motion is CONNECT |
    /// REC_MOTION = 0x009. With no [Flags] attribute, ToString of that combination prints 9 rather
    /// than names.
    /// </summary>
    public enum UNIT_STATUS
    {
        NONE                     = 0,
        REC_USER_DEFINED         = 0x2000,
        DEVICE_DISABLE           = 0x1000,
        REC_AUDIO                = 0x800,
        UNAUTHORIZED             = 0x400,
        DEACTIVATE               = 0x200,
        REC_IV                   = 0x100,
        VIDEO_LOSS               = 0x080,
        REC_NORMAL               = 0x040,
        REC_VLOSS                = 0x020,
        REC_ALARM                = 0x010,
        REC_MOTION               = 0x008,
        REC_CONTINUE             = 0x004,
        REC_MANUAL               = 0x002,
        CONNECT                  = 0x001,

        /// <summary>
        /// -1 has every bit set, so a mask test such as (status &amp; UNIT_STATUS.VIDEO_LOSS) != 0
        /// is true for TEMP, as it is for every other flag.
        /// </summary>
        TEMP                     = -1,               ///< 임시 사용
        // The DB stores a unit as online (CONNECT) or offline (NONE)
        US_ONLINE                = CONNECT,
        US_OFFLINE               = NONE,
        CONNECTED                = CONNECT,
    }

    public enum SERVER_MODE
    {
        /// <summary>
        /// Zero, so an unset field holds NONE, which differs from both MAIN and SUB.
        /// </summary>
        NONE                     = 0,
        MAIN                     = 1,                ///< Main Server만 있는 상태 (Backup 서버가 IP는 설정 되어 있으나 Network 상 연결되지 않은 상태)
        SUB                      = 2,                ///< Main Server와 Backup Server 두 서버가 Network 상 연결되어 있는 상태
    }

    /// <summary>
    /// START and CONTINUE share 1, so a switch can carry a case for only one of them, because two
    /// equal case constants do not compile, and that case runs for both.
    /// </summary>
    public enum SERVICE_STATUS
    {
        NONE                     = 0,
        START                    = 1,
        CONTINUE                 = 1,
        PAUSE                    = 2,
        STOP                     = 3,
        CLOSE                    = 4,
    }

    /// <summary>
    /// The underlying type is long because the bits run past 32: FISHEYE is 0x80000000 (bit 31),
    /// and FOG_DETECTION is 0x20000000000000 (bit 53). Narrowing a UNIT_CAP value to int in
    /// unchecked code keeps only the low 32 bits, so CAMERA_DEWARPED becomes 0 and FISHEYE a
    /// negative number; masks must stay long.
    /// </summary>
    public enum UNIT_CAP : long
    {
        NONE                            = 0,

        LIVE                            = 0x0001,
        SEARCH                          = 0x0002,
        SEARCH_DEVICE                   = 0x0004,
        LISTEN                          = 0x0008,
        TALK                            = 0x0010,
        PTZ                             = 0x0020,
        REPLAY                          = 0x0040,
        SW_UPLOAD                       = 0x0080,
        CFG_IMPORT                      = 0x0100,
        CFG_EXPORT                      = 0x0200,
        ALARM_OUT_CONTROL               = 0x0400,

        TIMEZONE                        = 0x0800,
        BACKUP                          = 0x1000,
        BACKUP_DEVICE                   = 0x2000,

        VIDEO_SETTING                   = 0x4000, // Video Setting (CODEC, resolution, quality etc.)
        IV                              = 0x8000, // IV (Intelligent Video)

        REC_STATUS                      = 0x00010000,  // Recording Status

        /// <summary>
        /// PEOPLE_COUNT (bit 18) is listed before REC_CONTROL (bit 17); the value, not the listing
        /// order, decides the bit.
        /// </summary>
        PEOPLE_COUNT                    = 0x00040000,
        REC_CONTROL                     = 0x00020000,  // Recording Control
        PANORAMA                        = 0x00080000,
        FACE_DETECTION                  = 0x00100000,
        TRACKING                        = 0x00200000,  // Tracking
        EXTERNAL_AUX                    = 0x00400000,  // External AUXILIARY
        POWER_RESTART                   = 0x00800000,  // Power Restart
        OVERLAP_TRACK_SEARCH            = 0x01000000,  // Overlap Track Recording Search (CGI)

        IV_RULE                         = 0x02000000,
        GET_VIDEO_INFO_EX               = 0x04000000,
        SET_VIDEO_INFO_EX               = 0x08000000,
        ATC                             = 0x10000000,  // Auto Tracking Camera
        AUDIO_DETECTION                 = 0x20000000,  // Audio Detection
        DAY_NIGTH                       = 0x40000000,  // Day & Night Camera on/off
        FISHEYE                         = 0x80000000,
        /// <summary>
        /// The first member above bit 31, so it cannot be held by any 32-bit mask.
        /// </summary>
        CAMERA_DEWARPED                 = 0x100000000, // Dewarped Image Control
        GET_VIDEO_INFO_EX2              = 0x200000000, // Enhanced Get_Video_Info
        FORENSIC_SEARCH                 = 0x400000000, // Forensic Search
        VIDEO_SUMMARY                   = 0x800000000,
        AUTO_RECOVERY_BACKUP            = 0x1000000000,
        MULTI_TALK                      = 0x2000000000,
        IMAGE_ENHANCEMENT               = 0x4000000000, // Enhancement Image Control
        IMAGE_CAMERA                    = 0x8000000000, // Add Image Camera Control
        AUTOTRACKING                    = 0x10000000000, // Autotracking
        IMAGE_FOCUS                     = 0x20000000000, // Focus Image Control
        DEFOG                           = 0x40000000000, // Defog Image Control
        BOOKMARK                        = 0x80000000000, // Bookmark
        CFG_IMPORT_EXCLUDE_NETWORK      = 0x100000000000,
        CFG_IMPORT_EXCLUDE_NETWORK_SELECTABLE = 0x200000000000, //Enhancement Import Filter (Network Option is Selectable)
        VIDEO_SUMMARY_BUG_FIX            = 0x400000000000, // VideoSummary bug fix
        DEFOCUSED                        = 0x800000000000,
        /// <summary>
        /// Bit 48 (0x1000000000000) has no member between DEFOCUSED (bit 47) and DIGITAL_PTZ (bit
        /// 49), so a mask with that bit set names no capability here.
        /// </summary>
        DIGITAL_PTZ                      = 0x2000000000000,
        MOTION_ROI                       = 0x4000000000000,
        DIGITAL_PTZ_PROFILE              = 0x8000000000000,
        AUDIO_ANALYTICS                  = 0x10000000000000,
        /// <summary>
        /// The next unused bit above this is 0x40000000000000 (bit 54); a long holds positive bits
        /// up to bit 62.
        /// </summary>
        FOG_DETECTION                    = 0x20000000000000,
    }
    
    /// <summary>
    /// Mixes string lengths, list counts, limits and time gaps in one enum, each read as a number
    /// by casting, for example (int)UNIT_LEN.NAME_LEN is 64. Many members share a number: 64
    /// belongs to six members and 32 to nine, including MAX_USER, PWD_LEN and UNIT_CAP. So ToString
    /// cannot tell which limit a value came from, and changing one member never changes another.
    /// </summary>
    public enum UNIT_LEN
    {
        NAME_LEN                          = 64,

        DESC_LEN                          = 50,
        MAC_LEN                           = 17,
        NIC_LEN                           = 255,
        IP_LEN                            = 15,

        URL_LEN                           = 128,
        MULTI_IP_LEN                      = 16,
        OID_LEN                           = 20,
        VENDOR_LEN                        = 50,
        MODEL_LEN                         = 50,
        VERSION_LEN                       = 128,

        DEVICE_ID_LEN                     = 50,
        DEVICE_PWD_LEN                    = 50,
        SITE_URL_LEN                      = 128,
        USER_ID_LEN                       = 64,
        USER_PWD_LEN                      = 32,
        ENCRYPT_PWD_LEN                   = 128,
        LICENSE_LEN                       = 4000,
        SERIAL_LEN                        = 16,
        RECORD_TIMETABLE                  = 336,
        LOG_DESCRIPTION		              = 128,
        NVR_VERSION                       = 32,
        DATE_TIME                         = 50,
        NVR_SYSTEM                        = 64,
        LAYOUT_CAM_MAX                    = 16,
        ALLOWED_IP_COUNT                  = 10,
        SCHEDULE_DAY_COUNT                = 8,

        EMAIL_SUBJECT                     = 128,
        EMAIL_ADDRESS                     = 64,
        EMAIL_SENDER_ID                   = 32,
        PHONE_NUMBER                      = 32,

        PATH                              = 128,
        LOG_SEND_COUNT                    = 20000,
        /// <summary>
        /// MAX_DEVICE and MAX_CAMERA are both 512 but separate members, so raising one leaves the
        /// other as it is.
        /// </summary>
        MAX_DEVICE                        = 512,
        MAX_CAMERA                        = 512,
        MAX_MS_CAMERA                     = 128, // Master + Storage camera 전체 HW 지원 산술
        MAX_USER                          = 32,
        MAX_LOG_COUNT                     = 20000,
        MIN_SYS_DISK_FREE_SPACE           = 2,
        MAX_LOG_DELETE_UNIT               = 1000,

        DELETE_LOG_FILE_COUNT             = 200,
        ID_LEN                            = 32,
        PWD_LEN                           = 32,

        /// <summary>
        /// The only negative member; cast to int it is -16.
        /// </summary>
        TRIAL_CAM_COUNT                   = -16,
        IPOLIS_DDNS_ID_LEN                = 20,

        LOG_WHAT_LEN                      = 64,
        
        /// <summary>
        /// Two separate thresholds: 3 for TIME_CHANGE_IGNORE_GAP and 30 for
        /// TIME_CHANGE_IGNORE_GAP_TO_FUTURE, so the two directions of a time change compare against
        /// different numbers.
        /// </summary>
        TIME_CHANGE_IGNORE_GAP            = 3,
        TIME_CHANGE_IGNORE_GAP_TO_FUTURE  = 30,
        NIC_COUNT                         = 10,
        SCHEDULE_REMOTE_BACKUP_DAY_COUNT  = 7,
        PROFILE_TOKEN                     = 64, // Profile Token Length

        TOTAL_RECORD_DISK_MAX_GIGA_SIZE   = 9000,
        MAX_CHANNEL_PER_DISK              =   32,  // 디스크당 최대 채널 수
        UNIT_CAP                          = 32,
    }

    /// <summary>
    /// Every nonzero member is a distinct power of two from 1 to 256, so stream types can be
    /// combined into a mask; LIVE | METADATA_LIVE is 33. Members are listed out of value order,
    /// with PLAYBACK_DEVICE (8) before BACKUP (4).
    /// </summary>
    public enum STREAM_TYPE
    {
        NONE = 0,
        LIVE = 1, // Linked with Live Media Session, Auto NAT re-mapping
        PLAYBACK = 2, // Linked with Playback Media Session, Auto NAT re-mapping
        PLAYBACK_DEVICE = 8, // Deprecated
        BACKUP = 4,
        BACKUP_DEVICE = 16, // Deprecated
        METADATA_LIVE = 32, // Linked with Live Media Session
        METADATA_SEARCH = 64, // Linked with Playback Media
        METADATA_BACKUP = 128,
        LIVE_EVENT = 256 //Live Edge of Overlap Track Recording
    }

    public enum RET_TYPE    // This is used as return value of IsValidXXX()
    {
        /// <summary>
        /// SUCCESS is 0 and every failure value is negative, while NONE is 1. A test of result &lt;
        /// 0 catches FAIL, ERROR and the -20 to -22 codes, and NONE passes neither that test nor a
        /// test of == SUCCESS.
        /// </summary>
        SUCCESS                 = 0,
        FAIL                    = -1,
        ERROR                   = -2,
        NONE                    = 1, // compatibility with VMS
        // DllDBMan: every success name is SUCCESS (callers test == 0); "could not connect" names FAIL,
        // "the query threw" names ERROR
        RET_SUCCESS             = SUCCESS,
        TYPE_OK                 = SUCCESS,
        TP_SUCCESS              = SUCCESS,
        RESULT_SUCCESS          = SUCCESS,
        TYPE_FAIL               = FAIL,
        RET_FAIL                = FAIL,
        RET_SP_FALSE            = FAIL,
        /// <summary>
        /// TP_ERROR and RESULT_ERROR equal FAIL (-1), not ERROR (-2), so a comparison with
        /// RET_TYPE.ERROR does not match them.
        /// </summary>
        TP_ERROR                = FAIL,
        RESULT_ERROR            = FAIL,
        RET_ERROR               = ERROR,
        RET_FATAL_ERROR         = ERROR,
        RET_SP_EXCEPTION        = ERROR,
        ERR_DB_QUERY            = ERROR,
        TP_ERROR_DB_ADO_EXCEPTION = ERROR,
        RESULT_SYSTEM_ERROR     = ERROR,
        /// <summary>
        /// RET_NO_EXIST and the two TP_ERROR_DB_ALREADY_ codes have numbers of their own, so they
        /// match neither FAIL nor ERROR.
        /// </summary>
        RET_NO_EXIST            = -20,
        TP_ERROR_DB_ALREADY_CONNECTED = -21,
        TP_ERROR_DB_ALREADY_CLOSED = -22,
        // DllMstrSysMan: a sync step that threw
        ERROR_EXCEPTION         = ERROR,
    }

    /// <summary>
    /// Default setting values rather than flags, read by casting to int: PRE_ALARM is 0 and
    /// POST_ALARM is 10.
    /// </summary>
    public enum UNIT_DEFAULT
    {
        PRE_ALARM                         = 0,
        POST_ALARM                        = 10,
    }

    /// <summary>
    /// Root UIDs numbered 1 to 4, not unit kinds: SYSTEM_ROOT is 1 here but 19 in UNIT_TYPE.
    /// Casting a value from one enum to the other therefore lands on an unrelated member.
    /// </summary>
    public enum UNIT_ROOT_UID
    {
        SYSTEM_ROOT             = 1,
        SCHEDULE_ROOT           = 2,
        MACRO_ROOT              = 3,
        USER_ROOT               = 4,
    }

    /// <summary>
    /// Permission bit mask over the low 20 bits, 0x00000001 to 0x00080000, each held by exactly one
    /// member. A user allowed live login and PTZ has LIVE_LOGIN | LIVE_PTZ = 0x5, tested with (caps
    /// &amp; USER_CAP.LIVE_PTZ) != 0. The nibbles group the members: live in 0x0000000F, search and
    /// manual backup in 0x000000F0, and setup above that.
    /// </summary>
    public enum USER_CAP
    {
        NONE                            = 0x00000000,
        LIVE_LOGIN                      = 0x00000001,
        LIVE_MONITORING                 = 0x00000002,
        LIVE_PTZ                        = 0x00000004,
        LIVE_COVERT                     = 0x00000008,


        SEARCH_LOGIN                    = 0x00000010,
        SEARCH_BACKUP                   = 0x00000020,
        SEARCH_COVERT                   = 0x00000040,
        BACKUP_MANUAL                   = 0x00000080,

        SETUP_LOGIN                     = 0x00000100,
        SETUP_HARDWARE                  = 0x00000200,
        SETUP_RECORDING                 = 0x00000400,
        SETUP_EVENT                     = 0x00000800,

        SETUP_BACKUP                    = 0x00001000,
        SETUP_NETWORK                   = 0x00002000,
        SETUP_SYSTEM                    = 0x00004000,

        SETUP_DEVICE_ADD_DEL            = 0x00008000, 
        SETUP_USERGROUP_CAMERA_AUTH     = 0x00010000,
        SETUP_USERGROUP_ADD_DEL         = 0x00020000,
        SETUP_INITIALIZE                = 0x00040000,

        SETUP_CONFIGURATION             = 0x00080000,
    }

    /// <summary>
    /// Recording triggers as bits 0x01 to 0x20, so they combine: a schedule that records on motion
    /// and alarm input is MOTION | ALARM = 0x6. The hex widths differ, but each value is a plain
    /// power of two.
    /// </summary>
    public enum SCHEDULE_TYPE
    {
        NONE    = 0,
        CONTINUOUS = 0x0001,
        MOTION = 0x00000002,   //  모션
        ALARM = 0x00000004, //  알람 입력
        VIDEOLOSS = 0x00000008, // Video Loss
        IV = 0x0010,           //  Soft 알람
        AUDIO = 0x00000020,            //  Audio 알람 (AUDIO Detection)
    }

    /// <summary>
    /// No explicit values, so VER1 is 0, VER2 is 1 and VER3 is 2. VER1 is what an unset field
    /// holds, and inserting a member ahead of these would shift the others.
    /// </summary>
    public enum SNMP_VERSION
    {
        VER1,   //  v1
        VER2,   //  v2c
        VER3,   //  v3
    }

    /// <summary>
    /// Event subtypes share names with SUB_REQ_TYPE, but only 0 to 16 keep the same numbers.
    /// BACKUP_MANUAL (17) exists only here, so STORAGE_REGISTER is 18 here and 17 in SUB_REQ_TYPE,
    /// and casting a number past 16 from one enum to the other lands on a different member.
    /// </summary>
    public enum SUB_EVENT_TYPE
    {
        NONE                            = 0,
        SINGLE_OBJ                      = 1,
        SINGLE_OBJ_SUBSET               = 2,
        SINGLE_OBJ_LIST                 = 3,
        ALL_OBJ_LIST                    = 4,
        SERVER_MODE                     = 5,
        STORAGE                         = 6,
        DEVICE                          = 7,
        SITE                            = 8,
        LAYOUT                          = 9,
        USERGROUP                       = 10,
        USER                            = 11,
        SCHEDULE                        = 12,
        HOLIDAY                         = 13,
        EMAIL                           = 14,
        BACKUP_SCHEDULE                 = 15,
        BACKUP_REMOTE                   = 16,
        BACKUP_MANUAL                   = 17,
        STORAGE_REGISTER                = 18,
        STORAGE_DISK_ALLOC              = 19,
        STORAGE_RECORD                  = 20,
        STORAGE_NETWORK                 = 21,
        STORAGE_NIC_LIST                = 22,
        STORAGE_DDNS                    = 23,
        DEVICE_REGISTER                 = 24,
        CAMERA                          = 25,
        CAMERA_AV                       = 26,
        CAMERA_REC_EVENT                = 27,
        CAMERA_RECORD                   = 28,
        CAMERA_SCHEDULE                 = 29,
        CAMERA_EVENT                    = 30,
        CAMERA_DISK                     = 31,
        EVENT_SOUND                     = 32,
        EVENT_SOUND_FILE                = 33,
        SERVICE_START                   = 34,
        SERVICE_STOP                    = 35,
        SYSTEM_SETTING                  = 36,
        SYSTEM_INITIALIZE               = 37,
        SYSTEM_INFORMATION              = 38,
        SYSTEM_INFORMATION_START        = 39,
        SYSTEM_INFORMATION_END          = 40,
        SYSTEM_LOG                      = 41,
        IMPORT_CFG                      = 42,
        IMPORT_CFG_DEVICE_REGISTER      = 43,
        INIT_SYSTEM                     = 44,
        VIDEO_INFO                      = 45,
        CAMERA_ACTIVATE                 = 46,
        DEVICE_CONNECT                  = 47,
        DEVICE_DISCONNECT               = 48,
        BACKUP_COMMON                   = 49,
        EVENT_ALARM_PRESET              = 50,
        CODEC_ADD                       = 51,
        CODEC_CHANGED                   = 52,
        CODEC_REMOVED                   = 53,
        SCHEDULE_REMOTE_BACKUP          = 54,
        CAMERA_SCHEDULE_REMOTE_BACKUP   = 55,
        SCHEDULE_REMOTE_BACKUP_COMMON   = 56,
        DISK_CHANGED                    = 57,
        DEVICE_MACADDR                  = 58,
        DISK_LIST_CHANGED               = 59,
        CLIENT_INFO                     = 60,
        LANGUAGE                        = 61,
        CAMERA_HDD_CONDITION_SD_CARD    = 62,
        CAMERA_HDD_CONDITION_NAS        = 63,
        /// <summary>
        /// The NAS_ERROR_ members fill 64 to 78 as one consecutive block, with NAS_ERROR_DEFAULT
        /// last.
        /// </summary>
        NAS_ERROR_ACCESS_DENIED         = 64,
        NAS_ERROR_ALREADY_ASSIGNED      = 65,
        NAS_ERROR_BAD_DEVICE            = 66,
        NAS_ERROR_BAD_NET_NAME          = 67,
        NAS_ERROR_BAD_PROVIDER          = 68,
        NAS_ERROR_CANCELLED             = 69,
        NAS_ERROR_EXTENDED_ERROR        = 70,
        NAS_ERROR_INVALID_ADDRESS       = 71,
        NAS_ERROR_INVALID_PARAMETER     = 72,
        NAS_ERROR_INVALID_PASSWORD      = 73,
        NAS_ERROR_MORE_DATA             = 74,
        NAS_ERROR_NO_MORE_ITEMS         = 75,
        NAS_ERROR_NO_NET_OR_BAD_PATH    = 76,
        NAS_ERROR_NO_NETWORK            = 77,
        NAS_ERROR_DEFAULT               = 78,
        // DllMstrSysMan: events after a storage connected
        EVENT_APPLY_CFG                 = 101,
        EVENT_CONNECTED_USER_ADMIN      = 102,
    }

    /// <summary>
    /// Request subtypes numbered 0 to 71 without gaps, then 101 to 106. Members 1 to 16 match
    /// SUB_EVENT_TYPE, and later ones mostly do not.
    /// </summary>
    public enum SUB_REQ_TYPE
    {
        NONE                            = 0,
        SINGLE_OBJ                      = 1,
        SINGLE_OBJ_SUBSET               = 2,
        SINGLE_OBJ_LIST                 = 3,
        ALL_OBJ_LIST                    = 4,
        SERVER_MODE                     = 5,
        STORAGE                         = 6,
        DEVICE                          = 7,
        SITE                            = 8,
        LAYOUT                          = 9,
        USERGROUP                       = 10,
        USER                            = 11,
        SCHEDULE                        = 12,
        HOLIDAY                         = 13,
        EMAIL                           = 14,
        BACKUP_SCHEDULE                 = 15,
        BACKUP_REMOTE                   = 16,
        STORAGE_REGISTER                = 17,
        STORAGE_DISK_ALLOC              = 18,
        STORAGE_RECORD                  = 19,
        STORAGE_NETWORK                 = 20,
        STORAGE_DDNS                    = 21,
        DEVICE_REGISTER                 = 22,
        CAMERA                          = 23,
        CAMERA_AV                       = 24,
        CAMERA_REC_EVENT                = 25,
        CAMERA_RECORD                   = 26,
        CAMERA_SCHEDULE                 = 27,
        CAMERA_EVENT                    = 28,
        CAMERA_DISK                     = 29,
        CAMERA_ACTIVATE                 = 30,
        ALARM_OUT_ACTIVATE              = 31,
        EVENT_SOUND                     = 32,
        EVENT_SOUND_FILE                = 33,
        SYSTEM_SETTING                  = 34,
        SYSTEM_INITIALIZE               = 35,
        SYSTEM_INFORMATION              = 36,
        SYSTEM_INFORMATION_START        = 37,
        SYSTEM_INFORMATION_END          = 38,
        SYSTEM_LOG                      = 39,
        IMPORT_CFG                      = 40,
        IMPORT_CFG_DEVICE_REGISTER      = 41,
        INIT_SYSTEM                     = 42,
        LOGIN_SESSION                   = 43,
        VIDEO_INFO                      = 44,
        DEVICE_CONNECT                  = 45,
        DEVICE_DISCONNECT               = 46,
        BACKUP_COMMON                   = 47,
        EVENT_ALARM_PRESET              = 48,
        SCHEDULE_REMOTE_BACKUP          = 49,
        CAMERA_SCHEDULE_REMOTE_BACKUP   = 50,
        SCHEDULE_REMOTE_BACKUP_COMMON   = 51,
        NTP                             = 52,
        DEVICE_MACADDR                  = 53,
        CAMERA_REC_EXP_HOUR             = 54,
        ISCSI_DISK_ADDED                = 55,
        ISCSI_DISK_DELETED              = 56,
        CAMERA_ARCHIVE_DISK             = 57,
        GET_RAID_INFO                   = 58,
        CLIENT_INFO                     = 59,
        DELETE_OBJECT                   = 60,
        STORAGE_DISK_RECORD             = 61,
        CAMERA_REC_SETTING              = 62,
        VA_CAMERA_LIST                  = 63,
        GET_MAX_OVERLAP_TRACKNUM        = 64,
        GET_RECORD_STATUS               = 65,
        DEVICE_CHANGE                   = 66,
        SSL_CONFIG                      = 67,
        ARCHIVING_SCHEDULE              = 68,
        ARCHIVING_TASK                  = 69,
        ARCHIVING_SCHEDULE_CAMERA       = 70,
        NAS                             = 71,
        // DllMstrSysMan: the lists and settings sent to a storage; the users and roles are the USER and
        // USERGROUP subjects, the others new numbers
        LOAD_CFG_USER_INFO              = USER,
        /// <summary>
        /// LOAD_CFG_USER_INFO is 11 and LOAD_CFG_USER_ROLE_INFO is 10, so a switch on SUB_REQ_TYPE
        /// cannot list them beside USER and USERGROUP, and a request for either arrives as the same
        /// number.
        /// </summary>
        LOAD_CFG_USER_ROLE_INFO         = USERGROUP,
        LOAD_CFG_DISK_INFO              = 101,
        SET_DISK_INFO_LIST              = 102,
        SET_CAMERA_MAP_INFO_LIST        = 103,
        RECONNECT_DEVICE                = 104,
        GET_LICENSE                     = 105,
        SET_EVENT_ACTION_INFO_LIST      = 106,
    }

    /// <summary>
    /// Areas to initialize as bits 0x01 to 0x20, so several areas combine in one value; all six
    /// together are 0x3F.
    /// </summary>
    public enum SYSTEM_INIT_TYPE
    {
        NONE                     = 0,
        HARDWARE                 = 0x01,
        RECORDING                = 0x02,
        EVENT                    = 0x04,
        BACKUP                   = 0x08,
        NETWORK                  = 0x10,
        SYSTEM                   = 0x20,
    }

    /// <summary>
    /// Explicit consecutive values, NONE 0 and then 1 to 87. A stored or received number names a
    /// member only in the range 0 to 87, and it maps back to a name only through this table.
    /// </summary>
    public enum TIMEZONE_TYPE
    {
        NONE        = 0,
        M_12        = 1,
        M_11        = 2,
        M_10        = 3,
        M_09        = 4,
        M_08_1      = 5,
        M_08_2      = 6,
        M_07_1      = 7,
        M_07_2      = 8,
        M_07_3      = 9,
        M_07_4      = 10,
        M_06_1      = 11,
        M_06_2      = 12,
        M_06_3      = 13,
        M_06_4      = 14,
        M_06_5      = 15,
        M_05_1      = 16,
        M_05_2      = 17,
        M_05_3      = 18,
        M_0430      = 19,
        M_04_1      = 20,
        M_04_2      = 21,
        M_04_3      = 22,
        M_04_4      = 23,
        M_0330      = 24,
        M_03_1      = 25,
        M_03_2      = 26,
        M_03_3      = 27,
        M_03_4      = 28,
        M_02        = 29,
        M_01_1      = 30,
        M_01_2      = 31,
        M_00_1      = 32,
        M_00_2      = 33,
        P_01_1      = 34,
        P_01_2      = 35,
        P_01_3      = 36,
        P_01_4      = 37,
        P_01_5      = 38,
        P_02_1      = 39,
        P_02_2      = 40,
        P_02_3      = 41,
        P_02_4      = 42,
        P_02_5      = 43,
        P_02_6      = 44,
        P_02_7      = 45,
        P_02_8      = 46,
        P_02_9      = 47,
        P_03_1      = 48,
        P_03_2      = 49,
        P_03_3      = 50,
        P_03_4      = 51,
        P_03_5      = 52,
        P_0330      = 53,
        P_04_1      = 54,
        P_04_2      = 55,
        P_04_3      = 56,
        P_04_4      = 57,
        P_0430      = 58,
        P_05_1      = 59,
        P_05_2      = 60,
        P_0530_1    = 61,
        P_0530_2    = 62,
        P_0545      = 63,
        P_06_1      = 64,
        P_06_2      = 65,
        P_0630      = 66,
        P_07_1      = 67,
        P_07_2      = 68,
        P_08_1      = 69,
        P_08_2      = 70,
        P_08_3      = 71,
        P_08_4      = 72,
        P_08_5      = 73,
        P_09_1      = 74,
        P_09_2      = 75,
        P_09_3      = 76,
        P_0930_1    = 77,
        P_0930_2    = 78,
        P_10_1      = 79,
        P_10_2      = 80,
        P_10_3      = 81,
        P_10_4      = 82,
        P_10_5      = 83,
        P_11        = 84,
        P_12_1      = 85,
        P_12_2      = 86,
        P_13        = 87,
    }

    /// <summary>
    /// Plain choices, not bits: DELETE (1) and REMAIN (2) exclude each other, and NONE (0) is what
    /// an unset field holds.
    /// </summary>
    public enum TIME_CHANGE_OVERWRITE_OPTION
    {
        NONE                     = 0,
        DELETE                   = 1,
        REMAIN                   = 2,
    }

    /// <summary>
    /// Bit mask of changed video settings, 0x01 to 0x40. A codec change plus a new resolution is
    /// CHANGE_CODEC | CHANGE_RESOLUTION = 0x09, tested bit by bit with &amp;.
    /// </summary>
    public enum VIDEO_CHANGE_TYPE
    {
        NONE                     = 0,
        CHANGE_CODEC             = 0x01,
        CHANGE_FRAME_RATE        = 0x02,
        CHANGE_QUALITY           = 0x04,
        CHANGE_RESOLUTION        = 0x08,
        CHANGE_BITRATE           = 0x10,
        CHANGE_BITRATE_CONTROL   = 0x20,
        CHANGE_GOP_SIZE          = 0x40,
    }

    /// <summary>
    /// VIDEO_n equals n, so (VIDEO_SOURCE)3 is VIDEO_3; a number above 10 still casts but names no
    /// member.
    /// </summary>
    public enum VIDEO_SOURCE
    {
        NONE        = 0,
        VIDEO_1     = 1,
        VIDEO_2     = 2,
        VIDEO_3     = 3,
        VIDEO_4     = 4,
        VIDEO_5     = 5,
        VIDEO_6     = 6,
        VIDEO_7     = 7,
        VIDEO_8     = 8,
        VIDEO_9     = 9,
        VIDEO_10    = 10,
    }
    #endregion
    #region Struct
    #endregion
    #region Class
    /// <summary>
    /// [Serializable] lets runtime serializers such as BinaryFormatter, imported above, write this
    /// object's fields. The class derives from BaseObj and only adds fields.
    /// </summary>
    [Serializable]
    public class RecordChanged : BaseObj
    {
        public RECORD_TYPE  m_nChanged;
        public RECORD_TYPE  m_nCurrent;

        public int m_nCurrrentTrackID;
        /// <summary>
        /// Start and last record times are held as int, not DateTime, and nothing in this class
        /// converts them.
        /// </summary>
        public int m_tStartRecordTime;
        public int m_tLastRecordTime;
    }
    #endregion
}
