/*
 * Gives names to the numeric codes used across the library: object and codec kinds, client and
 * device protocols, event identifiers, camera image parameters, backup jobs and schedules, RAID
 * states and error codes. Two styles appear: sequential enums whose members count 0, 1, 2 in
 * declaration order, and bit-mask enums where every member is a distinct power of two, so several
 * can be OR-ed into one value and tested with AND. In sequential enums, inserting a member
 * anywhere but the end renumbers every later member. Some enums add alias members that reuse
 * another member's value.
 */
namespace CommonLib
{
    public enum BASE_OBJ_TYPE
    {
        NONE,
        REQUEST,
        EVENT,
        MEDIA,
        UNIT,
        CONTROL
    };

    // video codec -------------------------
    public enum CODEC_TYPE
    {
        NONE,
        JPEG,
        MJPEG,
        MPEG,
        MPEG_ASP,
        MPEG_PENTA,
        MPEG_SOLO,
        H264,
        H265,

        // audio codec -------------------------
        PCM = 0x1001,
        ADPCM,
        G711_PENTA,
        G711_IPCAM,
        G723_SOLO,
        G726_4XXX,
        G726_504X,
        ADPCM_IMA,
        G726_VER,
        AAC,
    };

    public enum CLIENT_PROTOCOL_TYPE
    {
        NONE,
        TCP,
        UDP_UNICAST,
        UDP_MULTICAST,
        UDP_MOBILE,
        TCP_SSL
    };

    public enum CLIENT_TYPE
    {
        NONE,
        NIV,
        TOOL,
        WEB_SETUP,
        WEB_VIEWER,
        UNAUTHORIZED,
        MOBILE_VIEWER,
        MEDIA_GATEWAY,
        MS_VIEWER
    };

    /// <summary>
    /// NO_ERR is 0, so zero means success and is also the value of an unset CRYPTO_RESULT.
    /// </summary>
    public enum CRYPTO_RESULT
    {
        NO_ERR,
        ERR_INVALID_KEY,		// invalid header key
        ERR_NOT_ENCRYPTED,		// header is not encrypted
        ERR_HEADER_NOT_EXIST,	// header is not exist in file
        ERR_TOO_SMALL_HEADER,	// the length of file or data is too short to analyze
        ERR_TOO_SMALL_DATA,		// the length of file or data is too short to analyze
        ERR_UNKOWN_CODEC,		// unknown codec id
        ERR_UNKOWN,				// unknown error type
    };

    public enum DATE_FORMAT_TYPE
    {
        NONE,
        YYYYMMDD,				// default
        MMDDYYYY,
        DDMMYYYY,
    };

    public enum DATE_DELEMETER_TYPE
    {
        NONE,
        SLASH,					// '/'
        DOT,					// '.'
        HYPHEN,					// '-'
    };

    public enum BITRATE_CONTROL_TYPE
    {
        NONE,
        VBR,
        CBR,
    }

    public enum FRAME_TYPE
    {
        NONE,
        I_FRAME,
        P_FRAME,
        B_FRAME,
        CHUNK_FRAME,
        CHUNK_SLICE_FRAME,
    }

    /// <summary>
    /// Six category bits; HARDWARE | NETWORK = 0x11, and all six together make 0x3F.
    /// </summary>
    public enum CFG_IMPORT_TYPE
    {
        NONE,
        HARDWARE = 0x1,
        RECORDING = 0x2,
        EVENT = 0x4,
        BACKUP = 0x8,
        NETWORK = 0x10,
        SYSTEM = 0x20,
    };

    /// <summary>
    /// Members are ordinal codes 0 to 13, not rates: BW_1M is 4, and the steps double from 128K to
    /// 64M before jumping to 100M and 1000M, so the number cannot be used as a bandwidth directly.
    /// </summary>
    public enum BANDWIDTH_TYPE
    {
        NONE,
        BW_128K,
        BW_256K,
        BW_512K,
        BW_1M,
        BW_2M,
        BW_4M,
        BW_8M,
        BW_16M,
        BW_32M,
        BW_64M,
        BW_100M,
        BW_1000M,
        BW_UNLIMITED,
    };

    /// <summary>
    /// Numbered apart from EVENT_TYPE: NETWORK_CONNECT is 2 here but 79 there, and MS_SERVICE_START
    /// is 11 here but 84 there, so a cast between the two enums changes the event.
    /// </summary>
    public enum EVENT_ID_MEDIA_SERVER
    {
        NETWORK_DISCONNECT = 1,
        NETWORK_CONNECT = 2,

        MS_SERVICE_START = 11,
        MS_SERVICE_STOP = 12,

        DONE = 0xFFFF,
    }

    /// <summary>
    /// Explicit values 41 and 109 rather than a count, so each member keeps its number whatever the
    /// declaration order.
    /// </summary>
    public enum EVENT_ID_KERNEL_POWER
    {
        POWER_FAIL_SHUTDOWN = 41,
        NORMAL_SHUTDOWN = 109,
    }

    /// <summary>
    /// Values follow declaration order from NONE = 0, and the trailing comments record that count,
    /// so a member inserted mid-list renumbers every later member and leaves those comments out of
    /// step.
    /// </summary>
    public enum EVENT_TYPE
    {
        NONE,
        MOTION_DETECT,	// 1
        VIDEO_LOSS,		// 2
        ALARM,			// 3
        ALARM_IN,		// 4
        ALARM_OUT,		// 5
        CODEC_CHANGE,	// 6
        VIDEO_LOSS_END,	// 7
        SYSTEM_LOG,		// 8
        ADD_OBJECT,		// 9
        DELETE_OBJECT,	// 10
        UPDATE_OBJECT,	// 11
        MEDIA_ON,		// 12
        MEDIA_OFF,		// 13
        MEDIA_CLOSE,	// 14
        MEDIA_PLAY,		// 15
        MEDIA_PAUSE,	// 16
        STORAGE_CONNECT,		// 17
        STORAGE_DISCONNECT,		// 18
        STORAGE_AUTOSCAN,		// 19
        STORAGE_LOG,			// 20
        STORAGE_LEAVE,			// 21
        DEVICE_CONNECT,			// 22
        DEVICE_DISCONNECT,		// 23
        DEVICE_AUTOSCAN,		// 24
        DEVICE_IPINSTALL,		// 25
        DEVICE_LOG,				// 26
        CAMERA_ON,				// 27
        CAMERA_OFF,				// 28
        SERVICE_START,			// 29
        SERVICE_STOP,			// 30
        SERVICE_RESTART,		// 31
        SERVICE_FAIL,			// 32
        SERVICE_SHUTDOWN,		// 33
        RECORD_START,			// 34
        RECORD_STOP,			// 35
        RECORD_FAIL,			// 36
        BACKUP_START,			// 37
        BACKUP_STOP,			// 38
        BACKUP_FAIL,			// 39
        DISK_FULL,				// 40
        DISK_ERASE,				// 41
        DISK_FAIL,				// 42
        DISK_RECOVER,			// 43
        DISK_CHANGED,			// 44
        DISK_SPACE_INSUFFICIENT,// 45
        TIME_CHANGED,			// 46
        POWER_FAIL,				// 47
        LOG,					// 48
        LICENSE_INVALID,		// 49
        LICENSE_VALID,			// 50
        MEDIA_INFO,				// 51
        IV_DETECT,				// 52
        IV_RULE_INFO,			// 53
        PTZ_AREA_ZOOM,			// 54
        CODEC_RECONNECT,		// 55
        CLIENTMAN_LISTEN_RESTART, // 56
        PANORAMA_CREATED,		// 57
        SYSTEM_RESTART,			// 58
        NTP_SERVER,				// 59
        RET_ABS_SETUP_AUTH,		// 60
        AUTH_CHANGED_CAMERA,	// 61
        MEDIA_ACCESS_ERROR,		// 62

        TRACKING_OCCUR,			// 63
        TRACKING_START,			// 64
        TRACKING_END,			// 65

        FACE_DETECTION_OCCUR,	// 66
        FACE_DETECTION_START,	// 67
        FACE_DETECTION_END,		// 68

        AUDIO_CODEC_CHANGED,	// 69
        LOGIN_USER_DELETED,		// 70

        HTTP_PORT_CHANGED,			// 71
        EXTERNAL_STORAGE_DISCONNECTED,		// 72
        EXTERNAL_STORAGE_FAILED,	// 73
        AUDIO_DETECT,				// 74
        DISCONNECT_VIDEOLOSS,		// 75
        ISCSI_DISK_REMOVED,			// 76
        ISCSI_DISK_ADDED,			// 77
        DISK_FULL_MANUAL,			// 78
        NETWORK_CONNECT,			// 79
        NETWORK_DISCONNECT,			// 80
        RAID_STATUS_INFO,			// 81
        RAID_ERROR,					// 82
        RAID_REBUILD_FAILED,		// 83
        MS_SERVICE_START,			// 84
        MS_SERVICE_STOP,			// 85
        SYSTEM_RESET,				// 86
        MS_VIDEO_PROFILE_CHANGED,	// 87
        DISK_ADDED,					// 88
        DISK_REMOVED,				// 89
        CONNECT_FAIL,				// 90
        AUTO_RECOVERY_BACKUP_START,		// 91
        AUTO_RECOVERY_BACKUP_SUCCESS,	// 92
        AUTO_RECOVERY_BACKUP_FAIL,		// 93
        DELETE_RECORD_DATA,			// 94
        ENCRYPT_ERROR,				// 95
        RECORD_SERVICE_START,		// 96
        AUTO_RECOVERY_BACKUP_STOP,	// 97
        ALL_AUTO_RECOVERY_BACKUP_BEGIN,	// 98
        ALL_AUTO_RECOVERY_BACKUP_END,	// 99
        CAMERA_HDD_CONDITION,		// 100
        ARCHIVE_CONNECT,			// 101
        ARCHIVE_DISCONNECT,			// 102
        WAITING_FILE_LIST,			// 103
        ARCHIVING_COPY_COMPLETE,	// 104
        ARCHIVING_FILE_DELETED,		// 105
        NO_DATA,					// 106
        ENABLE_SSL,					// 107
        DISABLE_SSL,				// 108
        DEFOCUSED,					// 109
        DIGITAL_AUTO_TRACKING,      // 110
        DIGITAL_AUTO_TRACKING_END,  // 111
        NETWORK_DISK_CONNECT,       // 112
        NETWORK_DISK_DISCONNECT,    // 113
        NETWORK_DISK_FAIL,          // 114
        AUDIO_ANALYTICS_OCCUR,       // 115
        FOG_DETECTION,               // 116
        /// <summary>
        /// Alias of STORAGE_CONNECT (17); a member added after this line without an explicit value
        /// would get 18 and collide with STORAGE_DISCONNECT, so new members go above it.
        /// </summary>
        STORAGE_CONNECTED = STORAGE_CONNECT,
    }

    /// <summary>
    /// Bit flags whose declaration order differs from bit order (FACE_DETECTION, 0x0400, follows
    /// 0x1000), and bits 0x0040 through 0x0200 have no member; a combined value is an OR, e.g.
    /// ENTERING | EXITING = 6.
    /// </summary>
    public enum IV_EVENT_TYPE
    {
        NONE,
        PASSING = 0x0001,		// 1
        ENTERING = 0x0002,		// 2
        EXITING = 0x0004,		// 4
        APPEARING = 0x0008,		// 8
        DISAPPEARING = 0x0010,	// 16
        SCENE_CHANGE = 0x0020,	// 32
        DEFOCUSED = 0x0800,	// 2048
        DIGITAL_AUTO_TRACKING = 0x1000, // 4096
        FACE_DETECTION = 0x0400, // 1024
        INTRUSION = 0x2000,  // 8192
        LOITERING = 0x4000,  // 16384
    };

    /// <summary>
    /// The four sounds take bits 0 to 3, so any mix lies between 1 and 15, e.g. SCREAM | GLASSBREAK
    /// = 9.
    /// </summary>
    public enum AUDIO_ANALYTICS_EVENT_TYPE
    {
        NONE,
        SCREAM = 0x0001, 
        GUNSHOT = 0x0002,
        EXPLOSION = 0x0004,
        GLASSBREAK = 0x0008
    }

    /// <summary>
    /// Each member is one bit, so a single value can name several backlight parameters at once,
    /// e.g. COMPENSATIONMODE | WDRLEVEL = 0x81; NONE (0) names none.
    /// </summary>
    public enum IMAGE_CAMERA_BACKLIGHT_PARAM
    {
        NONE,
        COMPENSATIONMODE = 0x1,
        BLCLEVEL = 0x2,
        BLCAREA = 0x4,
        HLCMODE = 0x8,
        HLCLEVEL = 0x10,
        HLCMASKTONE = 0x20,
        HLCMASKCOLOR = 0x40,
        WDRLEVEL = 0x80,
        WDRLIMIT = 0x100,
        WDRBLACKLEVEL = 0x200,
        WDRWHITELEVEL = 0x400,
    };

    /// <summary>
    /// Fifteen parameter bits from 0x1 to 0x4000; a mask with every member set is 0x7FFF.
    /// </summary>
    public enum IMAGE_CAMERA_EXPOSURE_PARAM
    {
        NONE,
        SHUTTERMODE = 0x1,
        MANUALSHUTTERSPEED = 0x2,
        AUTOLONGSHUTTERSPEED = 0x4,
        AUTOSHORTSHUTTERSPEED = 0x8,
        AGCMODE = 0x10,
        AGCLEVEL = 0x20,
        AFLKMODE = 0x40,
        IRISMODE = 0x80,
        PIRISMODE = 0x100,
        PIRISPOSITION = 0x200,
        IRISFNO = 0x400,
        SENSUPMODE = 0x800,
        SENSUPLEVEL = 0x1000,
        SSNRENABLE = 0x2000,
        SSNRLEVEL = 0x4000,
    };

    /// <summary>
    /// Twelve parameter bits from 0x1 to 0x800; every member set gives 0xFFF.
    /// </summary>
    public enum IMAGE_CAMERA_DAYNIGHT_PARAM
    {
        NONE,
        DAYNIGHTMODE = 0x1,
        DAYNIGHTMODESCHEDULE = 0x2,
        DAYNIGHTMODESCHEDULE_EVERYDAY = 0x4,
        SIMPLEFOCUS_AFTER_DAYNIGHT = 0x8,
        DAYNIGHTSWITCHINGTIME = 0x10,
        DAYNIGHTSWITCHINGTIMECOLORTOBW = 0x20,
        DAYNIGHTSWITCHINGBRIGHTNESSCOLORTOBW = 0x40,
        DAYNIGHTSWITCHINGTIMEBWTOCOLOR = 0x80,
        DAYNIGHTSWITCHINGBRIGHTNESSBWTOCOLOR = 0x100,
        DAYNIGHTSWITCHINGMODE = 0x200,
        DAYNIGHTALARMIN = 0x400,
        NEGATIVEMODEENABLE = 0x800,
    };

    /// <summary>
    /// Eight parameter bits from 0x1 to 0x80; every member set gives 0xFF.
    /// </summary>
    public enum IMAGE_ENHANCEMENT_PARAM
    {
        NONE,
        SHARPNESSENABLE = 0x1,
        SHARPNESSLEVEL = 0x2,
        BRIGHTNESS = 0x4,
        GAMMA = 0x8,
        SATURATION = 0x10,
        DEFOGMODE = 0x20,
        DEFOGLEVEL = 0x40,
        DISENABLE = 0x80,
    };

    /// <summary>
    /// ZOOM and FOCUS are separate bits, so both together make 3.
    /// </summary>
    public enum IMAGE_FOCUS_PARAM
    {
        NONE,
        ZOOM = 0x1,
        FOCUS = 0x2,
    };

    public enum AUTOTRACKING_PARAM
    {
        NONE,
        TARGETLOCKCOORDINATE = 0x1,
        ENABLE = 0x2,
    };

    /// <summary>
    /// VERY_LOW through VERY_HIGH rise from 1 to 5, so integer comparison follows the names' order,
    /// with NONE (0) below all of them.
    /// </summary>
    public enum CAMERA_QUALITY
    {
        NONE,
        VERY_LOW,
        LOW,
        NORMAL,
        HIGH,
        VERY_HIGH
    };
    /// <summary>
    /// Bit flags, e.g. RECORD | CBR_ONLY = 0xC.
    /// </summary>
    public enum CAMERA_PROFILE_MODE
    {
        NONE,
        DEFAULT = 0x1,
        EMAIL_FTP = 0x2,
        RECORD = 0x4,
        CBR_ONLY = 0x8,
    };

    public enum CAMERA_RESOLUTION
    {
        NONE,
        QCIF,
        CIF,
        HALF_D1,
        VGA,
        D1,
        SXGA,
        UXGA,
        QXGA
    };

    public enum DISPLAY_OPTION
    {
        NONE,
        WARNING_WRITE_BANDWIDTH_EXCEED,
    }

    //////////////////////////////////////////////////
    /// Device Enum Definition
    ///////////////////////////////////////////////////////////////////////////////////////////
    public enum ADDRESS_TYPE
    {
        NONE,
        STATIC,
        PUBLIC_DDNS,
        QUAVILOR_DDNS,
        S1_DDNS,
        IPOLIS_DDNS,
    };

    public enum DDNS_TYPE
    {
        NONE,
        QUAVILOR,
        DYNDNS,
        NOIP,
        CHANGEIP,
        IPOLIS
    };

    public enum DEVICE_PROTOCOL_TYPE
    {
        NONE,
        SUNAPI,
        SVNP,
    };

    public enum CAMERA_AUTH_INFO
    {
        NONE,
        AUTH,
        UNAUTH
    };

    /// <summary>
    /// Bit flags, so several sound triggers fit in one value, e.g. MOTION | ALARM | VIDEOLOSS =
    /// 0x7.
    /// </summary>
    public enum EVENT_SOUND_TYPE
    {
        NONE,
        MOTION = 0x1,
        ALARM = 0x2,
        VIDEOLOSS = 0x4,
        HDD_FULL = 0x8,
        HDD_FAIL = 0x10,		// network disk
        POWER_FAIL = 0x20,
        IV = 0x40,
        AUDIO = 0x80,
    };

    /// <summary>
    /// Thirteen action bits from 0x1 to 0x1000; a value can carry several, e.g. VIEW | SET = 0x3.
    /// </summary>
    public enum CAMERA_SETTING_ACTION
    {
        NONE,
        VIEW = 0x1,				// get setting information from camera
        SET = 0x2,				// apply setting to device parameters
        CONTROL = 0x4,			// move ptz and set image parameters

        ADD = 0x8,				// add a new camera device
        REMOVE = 0x10,			// remove exist camera device
        UPDATE = 0x20,			// update exist camera devce by old or new information
        INSTALL = 0x40,			// install new camera from camera finder

        MEMORIZE = 0x80,		// memorize for specific preset(camera)
        RENAME = 0x100,			// rename for specific preset(camera)

        TEST = 0x200,			// http test(tool uses)
        MONITOR = 0x400,		// monitor live stream(rtp info, etc..)		
        MONITORDIFF = 0x800,	// mointer live stream(diff value)
        CHECK = 0x1000,			// is device valid?
    };

    public enum FISHEYE_LENS_TYPE
    {
        NONE,		// normal lens
        CBC,		// widen-dynamic lans
        AMBARELLA,	// fisheye lens
    };

    public enum FISHEYE_LOCATION_TYPE
    {
        NONE,
        WALL,
        CEILING,
        GROUND,
    };

    /// <summary>
    /// Values are explicit and out of order: UNKNOWN is 0, NONE is 1 though declared last, and the
    /// view modes take 2 to 10, so each number from 0 to 10 is used exactly once.
    /// </summary>
    public enum DEWARP_VIEWMODE_TYPE : int
    {
        UNKNOWN = 0,
        OVERVIEW = 2,
        PANORAMA = 3,
        DOUBLE_PANORAMA = 4,
        QUARDVIEW = 5,
        SINGLEVIEW = 6,
        ONEOVERVIEW_TREERECTANGLE = 7,
        ONEPANORAMA_TWORECTANGLE = 8,
        ONEOVERVIEW_OCTARECTANGLE = 9,
        CROPVIEW = 10,
        NONE = 1,
    };

    public enum BACKUP_DEVICE_TYPE
    {
        NONE,
        REMOTE_HDD,
        DVD,
        USB,
        FIXED_DISK,
        REMOVABLE_DISK,
        CDROM,
        CDR,
        CDRW,
        DVDROM,
        DVDRAM,
        DVDPLUSR,
        DVDPLUSRW,
        DVDPLUSR_DUALLAYER,
        DVDDASHR,
        DVDDASHRW,
        DVDDASHR_DUALLAYER,
        DISK,
    };

    public enum BACKUP_TYPE
    {
        NONE,
        MOVIE,
        PICTURE
    }

    /// <summary>
    /// Members count up from NONE = 0, so BJ_n has the value n (BJ_1 = 1, BJ_83 = 83) and the job
    /// number is the cast integer.
    /// </summary>
    public enum BACKUP_JOB
    {
        NONE,
        BJ_1,
        BJ_2,
        BJ_3,
        BJ_4,
        BJ_5,
        BJ_6,
        BJ_7,
        BJ_8,
        BJ_9,
        BJ_10,
        BJ_11,
        BJ_12,
        BJ_13,
        BJ_14,
        BJ_15,
        BJ_16,
        BJ_17,
        BJ_18,
        BJ_19,
        BJ_20,
        BJ_21,
        BJ_22,
        BJ_23,
        BJ_24,
        BJ_25,
        BJ_26,
        BJ_27,
        BJ_28,
        BJ_29,
        BJ_30,
        BJ_31,
        BJ_32,
        BJ_33,
        BJ_34,
        BJ_35,
        BJ_36,
        BJ_37,
        BJ_38,
        BJ_39,
        BJ_40,
        BJ_41,
        BJ_42,
        BJ_43,
        BJ_44,
        BJ_45,
        BJ_46,
        BJ_47,
        BJ_48,
        BJ_49,
        BJ_50,
        BJ_51,
        BJ_52,
        BJ_53,
        BJ_54,
        BJ_55,
        BJ_56,
        BJ_57,
        BJ_58,
        BJ_59,
        BJ_60,
        BJ_61,
        BJ_62,
        BJ_63,
        BJ_64,
        BJ_65,
        BJ_66,
        BJ_67,
        BJ_68,
        BJ_69,
        BJ_70,
        BJ_71,
        BJ_72,
        BJ_73,
        BJ_74,
        BJ_75,
        BJ_76,
        BJ_77,
        BJ_78,
        BJ_79,
        BJ_80,
        BJ_81,
        BJ_82,
        BJ_83,
    }

    public enum BACKUP_FILE_TYPE
    {
        NONE,
        REC1,
        SEC
    }

    /// <summary>
    /// No NONE member: OFFLINE is 0, so an unset INTEL_RAID_VIRTUAL_STATUS reads as OFFLINE.
    /// </summary>
    public enum INTEL_RAID_VIRTUAL_STATUS
    {
        OFFLINE,
        OPTIMAL,
        PARTIALLY_DEGRADED,
        DEGRADED
    };

    /// <summary>
    /// Likewise OFFLINE is 0 here, the value of an unset field, and HOT_SPARE, last, is 7.
    /// </summary>
    public enum INTEL_RAID_PHYSICAL_STATUS
    {
        OFFLINE,
        ONLINE,
        UNCONFIGURED_GOOD,
        UNCONFIGURED_BAD,
        FAILED,
        REBUILD,
        FOREIGN,
        HOT_SPARE
    };

    public enum BACKUP_REMOTE_OPTION_TYPE
    {
        NONE,
        DELETE,
        OVERWRITE,
    };

    /// <summary>
    /// MON is 1 through SUN 7. Monday to Saturday share System.DayOfWeek's numbers 1 to 6, but
    /// DayOfWeek.Sunday is 0, which casts to NONE here, so a direct cast does not carry Sunday
    /// over.
    /// </summary>
    public enum DAY_WEEK_TYPE
    {
        NONE,
        MON,
        TUE,
        WED,
        THU,
        FRI,
        SAT,
        SUN
    };

    public enum ALARM_OUT_TYPE
    {
        NONE,
        NORMAL_OPEN = 1,
        NORMAL_CLOSE = 2
    };

    public enum ALARM_OUT_MODE
    {
        NONE,
        PULSE = 1,
        ACTIVE_INACTIVE = 2,
    };

    /// <summary>
    /// The only member is AUX = 1; zero, the value of an unset field, has no name.
    /// </summary>
    public enum EXTERNAL_CONTROL_TYPE
    {
        AUX = 0x1,
    }

    /// <summary>
    /// Eleven detection bits from 0x0001 to 0x0400, e.g. LINE_LEFT | LINE_RIGHT = 3.
    /// </summary>
    public enum IV_RULE_DETECT_TYPE
    {
        NONE = 0,
        LINE_LEFT = 0x0001,
        LINE_RIGHT = 0x0002,
        LINE_BOTH = 0x0004,
        AREA_ENTER = 0x0008,
        AREA_EXIT = 0x0010,
        AREA_APPEAR = 0x0020,
        AREA_DISAPPEAR = 0x0040,
        FULL_APPEAR = 0x0080,
        FULL_DISAPPEAR = 0x0100,
        FULL_SCENE_CHANGED = 0x0200,
        AREA_MD = 0x0400,
    };

    public enum IV_RULE_DETECTION_AREA_TYPE
    {
        NONE,
        ROI,
        ROE,
    };

    public enum IV_RULE_TYPE
    {
        NONE,
        IV_RULE_LINE,
        IV_RULE_AREA,
        IV_RULE_FULL,
        IV_RULE_SIZEFILTER,
    };

    /// <summary>
    /// Bits are explicit, so declaration order does not matter: MOTION is 0x2 though listed fourth,
    /// and CONTINUOUS | MOTION = 3.
    /// </summary>
    public enum BACKUP_SCHEDULE_BACKUP_OPTION_TYPE
    {
        NONE,
        CONTINUOUS = 0x1,
        ALARM = 0x4,
        VIDEOLOSS = 0x8,
        MOTION = 0x2,
        AUDIO = 0x10,
    };

    public enum BACKUP_SCHEDULE_TARGET_DATA_TYPE
    {
        NONE,
        YESTERDAY,
        TODAY,
    };

    public enum BACKUP_SCHEDULE_CYCLE_TYPE
    {
        NONE,
        DAY,
        WEEK,
    };

    public enum BACKUP_SCHEDULE_SERVER_TYPE
    {
        NONE,
        USB_HDD,
        NAS,
    };

    public enum BACKUP_SCHEDULE_PROGRESS_TYPE
    {
        NONE,
        COMPELETED,
        NOT_COMPELETED,
    };

    /// <summary>
    /// AUTO_RECOVERY_NONE is 0, the default; the five failure codes follow as 1 to 5.
    /// </summary>
    public enum AUTO_RECOVERY_BACKUP_ERR_CODE
    {
        AUTO_RECOVERY_NONE,
        AUTO_RECOVERY_FAILED_NO_RESPONSE,
        AUTO_RECOVERY_FAILED_NO_BACKUP_DATA,
        AUTO_RECOVERY_FAILED_DISK_FULL,
        AUTO_RECOVERY_FAILED_DEVICE_DISCONNECT,
        AUTO_RECOVERY_FAILED_NO_SERVICE
    }
    /// <summary>
    /// NONE is 0, then NO_DISK 1 through THREAD_ALREADY_PROCESS 4.
    /// </summary>
    public enum AUTO_RECOVERY_BACKUP_RES_ERR_CODE
    {
        NONE,
        NO_DISK,
        NO_SCHEDULE,
        THREAD_CREATE_FAIL,
        THREAD_ALREADY_PROCESS,
    }
}
