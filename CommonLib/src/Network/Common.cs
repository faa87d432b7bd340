/*
 * Declares fixed byte layouts and numeric codes for data exchanged in this network namespace. Each
 * class derived from VNP_BASE_UNIT has a sequential, one-byte-packed layout. When marshaled
 * through System.Runtime.InteropServices, its own fields therefore follow declaration order with
 * no padding, and each ByValArray field becomes an inline block of exactly SizeConst elements. The
 * enums give names to the integers carried in those exchanges: modes, protocols, search
 * sub-commands, event identifiers and parameters, sub-command identifiers, response codes and
 * recording types. Some enums hold distinct bits that can be OR-ed together; the others are
 * sequential or grouped numbers.
 */
using System.Runtime.InteropServices;

namespace CommonLib.Network
{
    #region INNER STRUCTURE DEFINE

    /// <summary>
    /// Pack = 1 removes all alignment padding. The fields declared here add 1 + 65 + 4 + 4 + 4 + 1
    /// + 4 + 4 = 87 bytes after whatever the base class contributes. Reordering, retyping or
    /// resizing any field shifts every later offset, so the other side of the exchange would read
    /// the wrong bytes.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    public class VNP_DISK_INFO : VNP_BASE_UNIT
    {
        public byte disk_type;
        /// <summary>
        /// ByValArray embeds the array inline, so its size is SizeConst times the element size and
        /// not a pointer. When marshaling out, a managed array shorter than SizeConst fails.
        /// Because these are classes, the array fields of a new instance start as null, so the
        /// array is allocated to this length before the object is written.
        /// </summary>
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 65)]      
        public byte[] disk_name;        
        public uint free_space;
        public uint used_space;
        public uint total_space;
        public byte disk_status;
        public uint write_bandwidth;
        public uint display_option;
    }

    /// <summary>
    /// This class's own part is 1 + 640 = 641 bytes, with the identifier byte placed directly
    /// before the 640-byte path block.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    public class VNP_DEVICE_SP : VNP_BASE_UNIT
    {
        public byte device_sp_id;
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 640)]
        public byte[] device_sp_path;
    }

    /// <summary>
    /// Its own fields total 1 + 1 + 65 + 33 + 33 + 1 + 18 = 152 bytes, packed with no gaps. The
    /// single byte ddns_update_duration therefore sits at offset 133 within this part, right after
    /// the two 33-byte blocks.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    public class VNP_DDNS_INFO : VNP_BASE_UNIT
    {
        public byte use_ddns;
        public byte ddns_type;
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 65)]
        public byte[] ddns_host_name;
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 33)]
        public byte[] ddns_id;
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 33)]
        public byte[] ddns_password;
        public byte ddns_update_duration;
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 18)]
        public byte[] mac_addr;
    }

    /// <summary>
    /// With one-byte packing the fields of this class add up to 249 bytes. For example, the two
    /// 10-byte blocks end at 20, the long unit_cap ends at 28, the four int capability fields end
    /// at 44 and remote_model ends at 245, leaving current_disk in the last four bytes.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    public class VNP_CAMERA : VNP_BASE_UNIT
    {
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 10)]
        public byte[] oid;
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 10)]
        public byte[] noid;
        /// <summary>
        /// A long is 8 bytes and is not aligned to 8 here, so it starts at offset 20 of this
        /// class's part, straight after the two identifier blocks.
        /// </summary>
        public long unit_cap;
        public int ptz_cap;
        public int play_cap;
        public int speed_cap;
        public int speedslow_cap;
        public uint schedule_uid;
        public byte rec_type;
        public byte is_start_manual;
        public byte video_on;
        public byte audio_on;
        public byte covert_on;
        /// <summary>
        /// These seven ushort fields take 2 bytes each, 14 in all. Adding or removing one moves
        /// usable_alarm_in_count and every field after it.
        /// </summary>
        public ushort motion_pre;
        public ushort motion_post;
        public ushort alarm_pre;
        public ushort alarm_post;
        public ushort vloss_pre;
        public ushort iv_pre;
        public ushort iv_post;
        public byte usable_alarm_in_count;
        public ushort event_duration;
        public byte video_source_count;
        public byte live_video_source;
        public byte record_video_source;
        public byte normal_resolution;
        public byte normal_quality;
        public byte normal_framerate;
        public uint resolution_cap;
        public uint framerate_cap;
        public uint quality_cap;
        public byte normal_rec_frame_type;
        public byte normal_rec_fps;
        public byte event_rec_frame_type;
        public byte event_rec_fps;
        public byte normal_rec_max_frame_type;
        public byte normal_rec_max_fps;
        public byte event_rec_max_frame_type;
        public byte event_rec_max_fps;
        public int disk;
        public byte is_activated;
        public int activate_index;
        public int video_codec;
        public int audio_codec;
        public int talk_sample_rate;
        /// <summary>
        /// The two short fields take 2 bytes each. Changing either to int would add 4 bytes and
        /// move talk_frame_size and everything after it.
        /// </summary>
        public short talk_bits_per_sample;
        public short talk_channel;
        public int talk_frame_size;
        public uint schedule_remote_backup_uid;
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 65)]
        public byte[] remote_name;
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 51)]
        public byte[] remote_model;
        public uint current_disk;
    }

    /// <summary>
    /// Own fields total 534 bytes. For example, oid (10) and unit_cap (8) reach 18, then the name,
    /// version, MAC and address blocks bring the offset to 397 before the two int ports, and the
    /// 21-byte ddns_id closes the layout at 534.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    public class VNP_DEVICE : VNP_BASE_UNIT
    {
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 10)]
        public byte[] oid;
        public long unit_cap;
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 51)]
        public byte[] vendor_name;
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 51)]
        public byte[] model_name;
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 129)]
        public byte[] version;
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 18)]
        public byte[] mac_addr;
        public byte addr_type;
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 129)]
        public byte[] address;
        public int device_port;
        public int http_port;
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 51)]
        public byte[] user_id;
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 51)]
        public byte[] password;
        public int enc;
        public byte priority;
        public byte reconnect;
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 21)]
        public byte[] ddns_id;
    }

    /// <summary>
    /// Own fields total 2896 bytes, and 2048 of them come from the dev_uid array at the end. The
    /// 2-byte ftp_port lands at offset 136, right after the 129-byte ftp_address, because no
    /// padding is inserted.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    public class VNP_BACKUP_REMOTE : VNP_BASE_UNIT
    {
        public byte cycle_type;
        public byte start_dayweek;
        public int start_time;
        public byte server_type;
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 129)]
        public byte[] ftp_address;
        public ushort ftp_port;
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 33)]
        public byte[] ftp_id;
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 33)]
        public byte[] ftp_password;
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 640)]
        public byte[] path;
        public uint option;
        /// <summary>
        /// For a uint array, SizeConst counts elements and not bytes: 512 elements × 4 bytes = 2048
        /// bytes inline.
        /// </summary>
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 512)]
        public uint[] dev_uid;
    }

    /// <summary>
    /// Own part is 10 + 8 + 4 = 22 bytes: the identifier block, the 64-bit capability value and a
    /// 32-bit status.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    public class VNP_ALARM_OUT : VNP_BASE_UNIT
    {
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 10)]
        public byte[] oid;
        public long unit_cap;        
        public int event_status;
    }

    /// <summary>
    /// Own part is 10 + 8 + 2 = 20 bytes. It matches VNP_ALARM_OUT except that the last field is a
    /// 2-byte short instead of a 4-byte int.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    public class VNP_ALARM_IN : VNP_BASE_UNIT
    {
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 10)]
        public byte[] oid;
        public long unit_cap;       
        public short preset;
    }

    /// <summary>
    /// Own fields total 3411 bytes. The three day/time pairs and server_type fill the first 17, the
    /// two 640-byte paths and two 33-byte blocks bring it to 1363, and the 512-entry uint array
    /// adds 2048.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    public class VNP_BACKUP_SCHEDULE : VNP_BASE_UNIT
    {
        public byte cycle_type;
        public byte start_dayweek;
        public int start_time;
        public byte range_start_dayweek;
        public int range_start_time;
        public byte range_end_dayweek;
        public int range_end_time;
        public byte server_type;
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 640)]
        public byte[] drive_path;
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 640)]
        public byte[] path;
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 33)]
        public byte[] nas_id;
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 33)]
        public byte[] nas_pwd;
        /// <summary>
        /// As with dev_uid, this is 512 uint elements, 2048 bytes inline. A managed array shorter
        /// than 512 cannot be marshaled out.
        /// </summary>
        [MarshalAs(UnmanagedType.ByValArray, SizeConst = 512)]       
        public uint[] cam_uid;
    }

    /// <summary>
    /// Own part is only 6 bytes: byte, ushort, byte, ushort. The ushort fields are unaligned at
    /// offsets 1 and 4 because of Pack = 1.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    public class VNP_BACKUP_COMMON : VNP_BASE_UNIT
    {
        public byte retry_cycle;
        public ushort retry_count;
        public byte use_autodel;
        public ushort autodel_duration;
    }
    #endregion

    #region PIP MSG FORMAT

    /// <summary>
    /// The non-zero values are distinct single bits, so several areas can be combined in one
    /// integer. For example, SYSTEM_INIT_HARDWARE | SYSTEM_INIT_NETWORK = 0x11. The enum has no
    /// Flags attribute, so ToString on such a combination gives the number 17 and not member names.
    /// </summary>
    public enum VNPE_SYSTEM_INIT_TYPE
    {
        SYSTEM_INIT_NONE = 0x00,
        SYSTEM_INIT_HARDWARE = 0x01,
        SYSTEM_INIT_RECORDING = 0x02,
        SYSTEM_INIT_EVENT = 0x04,
        SYSTEM_INIT_BACKUP = 0x08,
        SYSTEM_INIT_NETWORK = 0x10,
        SYSTEM_INIT_SYSTEM = 0x20,
    }

    /// <summary>
    /// Plain sequential values 0 to 7. They are not bits, so they are compared for equality and not
    /// combined.
    /// </summary>
    public enum VNPE_MODE
    {
        MODE_NONE = 0,
        MODE_NET_LIVE = 1,
        MODE_NET_SEARCH = 2,
        MODE_NET_SETUP = 3,
        MODE_NET_BACKUP = 4,
        MODE_NET_SWUPDATE = 5,
        MODE_NETI = 6,
        MODE_SOLRALIX_SETUP = 7,
    }

    /// <summary>
    /// Numbering starts at 1, so default(VNPE_PROTOCOL_TYPE), which is 0, matches no named member.
    /// An unset field of this type is therefore distinguishable from every valid protocol.
    /// </summary>
    public enum VNPE_PROTOCOL_TYPE
    {
        PROTOCOL_TCP = 1,
        PROTOCOL_UDP = 2,
        PROTOCOL_MULTICAST = 3,
    }

    /// <summary>
    /// The search kinds use 1 to 4. The token pair uses 16 and 17, so the two groups are kept apart
    /// by value.
    /// </summary>
    public enum VNPE_SEARCH_SUBCMD
    {
        CALENDAR_SEARCH     = 1,
        DAYTIME_SEARCH      = 2,
        EVENT_SEARCH        = 3,
        MOTION_SEARCH       = 4,
    
        /// <summary>
        /// TOKEN_REQUEST and TOKEN_RETURN are consecutive values, 16 and 17.
        /// </summary>
        TOKEN_REQUEST		= 16,
        TOKEN_RETURN		= 17,
    }

    /// <summary>
    /// Each value is a distinct bit from 0x01 to 0x20, so several detections can be reported
    /// together. For example, ENTERING | EXITING = 0x06. EVT_IV_PASSING holds the lowest bit
    /// although it is declared fourth, and only the numeric values matter when casting.
    /// </summary>
    public enum VNPE_IV_EVENT_TYPE
    {
        EVT_IV_ENTERING    = 0x02,
        EVT_IV_EXITING     = 0x04,
        EVT_IV_APPEARING   = 0x08,
        EVT_IV_DISAPPEARING= 0x10,
        EVT_IV_PASSING     = 0x01,
        EVT_IV_SCENE_CHANGE= 0x20,
    }

    /// <summary>
    /// With no access modifier this namespace-level enum is internal, so it cannot be used from
    /// outside this assembly, unlike the public enums around it.
    /// </summary>
    enum VNPE_IV_RULE_TYPE
    {
        IV_RULE_LINE         = 0,
        IV_RULE_AREA         = 1,
        IV_RULE_FULL         = 2,
        IV_RULE_SIZEFILTER   = 3
    }

    /// <summary>
    /// Sequential identifiers 0 to 45 with no gaps. Casting an integer outside that range still
    /// produces a value of this type, but Enum.IsDefined returns false for it.
    /// </summary>
    public enum VNPE_EVENT_ID
    {
        EVENT_DEVICE_EVENT  = 0,
        EVENT_OBJECT_LIST   = 1,
        EVENT_MEDIA_STATUS  = 2,
        EVENT_DEVICE_CONNECT   = 3,
        EVENT_DEVICE_DISCONNECT= 4,
        EVENT_OBJECT_STATUS = 5,
        EVENT_MEDIA_EVENT   = 6,
        EVENT_OBJECT_ADD    = 7,
        EVENT_OBJECT_UPDATE  = 8,
        EVENT_OBJECT_DELETE = 9,
        EVENT_NVR_AUTOSCAN  = 10,
        EVENT_DEVICE_AUTOSCAN = 11,
        EVENT_DEVICE_IPINSTALL= 12,
        EVENT_LOG           = 13,
        EVENT_MEDIA_INFO    = 14,
        EVENT_DISK_FULL     = 15,
        EVENT_DISK_FAIL     = 16,
        EVENT_DISK_SPACE_INSUFFICIENT = 17,
        EVENT_LICENSE_INVALID = 18,
        EVENT_IV_RULE_INFO  = 19,
        EVENT_AREA_ZOOM_ID  = 20,
        EVENT_PANORAMA_CREATED  = 21,
        EVENT_SYSTEM_RESTART        = 22,
        EVENT_NTP_SERVER            = 23,
        EVENT_RET_ABS_SETUP_AUTH    = 24,
        EVENT_LOGIN_USER_DELETED    = 25,
        EVENT_HTTP_PORT_CHANGED     = 26,
        EVENT_POWER_FAIL            = 27,
        EVENT_NETWORK_CONNECT       = 28,
        EVENT_NETWORK_DISCONNECT    = 29,
        EVENT_RAID_STATUS_INFO      = 30,
        EVENT_RAID_ERROR            = 31,
        EVENT_RAID_REBUILD_FAILED   = 32,
        EVENT_MS_SERVICE_START    = 33,
        EVENT_MS_SERVICE_STOP     = 34,
        EVENT_DISK_ADDED            = 35,
        EVENT_DISK_REMOVED          = 36,
        EVENT_TIME_CHANGED          = 37,
        EVENT_SYSTEM_RESET          = 38,
        EVENT_MS_VIDEO_PROFILE_CHANGED    = 39,
        EVENT_RECORD_FAIL           = 40,
        EVENT_CONNECT_FAIL          = 41,
        EVENT_ENCRYPT_ERROR         = 42,
        EVENT_NETWORK_DISK_CONNECT  = 43,
        EVENT_NETWORK_DISK_DISCONNECT   = 44,
        EVENT_NETWORK_DISK_FAIL     = 45,
    }

    /// <summary>
    /// Values run from 0x0000 to 0x0039 and are not bit flags: 0x0003 is its own member and not
    /// MOTION_DETECT | VIDEO_LOSS.
    /// </summary>
    public enum VNPE_EVENT_PARAM
    {      
        EVT_PARAM_NONE			    = 0x0000,
        EVT_PARAM_MOTION_DETECT		= 0x0001,
        EVT_PARAM_VIDEO_LOSS		= 0x0002,
        EVT_PARAM_ALARM             = 0x0003,
        EVT_PARAM_ALARM_IN          = 0x0004,
        EVT_PARAM_ALARM_OUT			= 0x0005,
        EVT_PARAM_CODEC_CHANGE		= 0x0006,
        EVT_PARAM_VIDEO_LOSS_END	= 0x0007,
        EVT_PARAM_SYSTEM_LOG		= 0x0008,

        EVT_PARAM_ADD_OBJECT		= 0x0009,
        EVT_PARAM_DELETE_OBJECT		= 0x000A,
        EVT_PARAM_UPDATE_OBJECT		= 0x000B,
        EVT_PARAM_MEDIA_ON			= 0x000C,
        EVT_PARAM_MEDIA_OFF			= 0x000D,
        EVT_PARAM_MEDIA_CLOSE		= 0x000E,
        EVT_PARAM_MEDIA_PLAY		= 0x000F,
        EVT_PARAM_MEDIA_PAUSE		= 0x0010,

        EVT_PARAM_STORAGE_CONNECT   = 0x0011,
        EVT_PARAM_STORAGE_DISCONNECT= 0x0012,
        EVT_PARAM_STORAGE_AUTOSCAN  = 0x0013,
        EVT_PARAM_STORAGE_LOG		= 0x0014,
        EVT_PARAM_STORAGE_LEAVE		= 0x0015,
        EVT_PARAM_DEVICE_CONNECT	= 0x0016,
        EVT_PARAM_DEVICE_DISCONNECT = 0x0017,
        EVT_PARAM_DEVICE_AUTOSCAN	= 0x0018,
        EVT_PARAM_DEVICE_IPINSTALL	= 0x0019,
        EVT_PARAM_DEVICE_LOG		= 0x001A,
        EVT_PARAM_CAMERA_ON			= 0x001B,
        EVT_PARAM_CAMERA_OFF		= 0x001C,
        EVT_PARAM_SERVICE_START		= 0x001D,
        EVT_PARAM_SERVICE_STOP		= 0x001E,
        EVT_PARAM_SERVICE_RESTART	= 0x001F,
        EVT_PARAM_SERVICE_FAIL		= 0x0020,
        EVT_PARAM_SERVICE_SHUTDOWN	= 0x0021,
        EVT_PARAM_RECORD_START		= 0x0022,
        EVT_PARAM_RECORD_STOP		= 0x0023,
        EVT_PARAM_RECORD_FAIL		= 0x0024,
        EVT_PARAM_BACKUP_START		= 0x0025,
        EVT_PARAM_BACKUP_STOP		= 0x0026,
        EVT_PARAM_BACKUP_FAIL		= 0x0027,
        EVT_PARAM_DISK_FULL			= 0x0028,
        EVT_PARAM_DISK_ERASE		= 0x0029,
        EVT_PARAM_DISK_FAIL			= 0x002a,
        EVT_PARAM_DISK_RECOVER		= 0x002b,
        EVT_PARAM_DISK_CHANGED		= 0x002c,

        EVT_PARAM_DISK_SPACE_INSUFFICIENT = 0x002d,
        EVT_PARAM_TIME_CHANGED		= 0x002e,
        EVT_PARAM_POWER_FAIL		= 0x002f,
        EVT_PARAM_LOG               = 0x0030,
        EVT_PARAM_LICENSE_INVALID   = 0x0031,
        EVT_PARAM_LICENSE_VALID		= 0x0032,
        /// <summary>
        /// IV_DETECT is 0x34 and IV_RULE_INFO 0x35, while MEDIA_INFO, declared after them, is 0x33.
        /// Declaration order does not follow value order, so iterating Enum.GetValues yields them
        /// sorted by value.
        /// </summary>
        EVT_PARAM_IV_DETECT			= 0x0034,
        EVT_PARAM_IV_RULE_INFO		= 0x0035,
        EVT_PARAM_MEDIA_INFO        = 0x0033,
        EVT_PARAM_PTZ_AREA_ZOOM		= 0x0036,
        EVT_PARAM_CODEC_RECONNECT	= 0x0037,
        EVT_PARAM_CLIENTMAN_LISTEN_RESTART	= 0x0038,
        EVT_PARAM_PANORAMA_CREATED  = 0x0039,
    }

    /// <summary>
    /// Plain identifiers, not bit flags. Declaration order often differs from numeric order, so new
    /// members need their value checked against every existing one, because duplicate values would
    /// make two names equal.
    /// </summary>
    public enum VNPE_SUB_COMMAND_ID
    {
        CMD_SUB_NONE			= 0x00,
        CMD_SUB_SINGLE_OBJ		= 0x01,
        CMD_SUB_SINGLE_OBJ_SUBSET	= 0x02,
        CMD_SUB_SINGLE_OBJ_LIST		= 0x03,
        CMD_SUB_ALL_OBJ_LIST		= 0x04,

        CMD_SUB_SERVER_MODE		= 0x05,
        CMD_SUB_NVR					= 0x06,
        CMD_SUB_DEVICE				= 0x07,
        CMD_SUB_SITE			= 0x08,
        CMD_SUB_LAYOUT		= 0x09,
        CMD_SUB_USERGROUP			= 0x0A,
        CMD_SUB_USER				= 0x0B,
        CMD_SUB_SCHEDULE		= 0x0C,
        CMD_SUB_HOLIDAY			= 0x0D,
        CMD_SUB_EMAIL				= 0x0E,
        CMD_SUB_BACKUP_SCHEDULE		= 0x0F,

        CMD_SUB_NVR_REGISTER		= 0x10,
        CMD_SUB_NVR_DISK_ALLOC		= 0x11,
        CMD_SUB_NVR_RECORD			= 0x12,
        CMD_SUB_NVR_NETWORK			= 0x13,
        CMD_SUB_NVR_DDNS			= 0x14,
        CMD_SUB_DEVICE_REGISTER		= 0x15,
        CMD_SUB_CAMERA				= 0x16,
        CMD_SUB_CAMERA_AV			= 0x17,
        CMD_SUB_CAMERA_REC_EVENT	= 0x18,
        CMD_SUB_CAMERA_SCHEDULE		= 0x19,
        CMD_SUB_CAMERA_EVENT		= 0x1A,
        CMD_SUB_CAMERA_RECORD		= 0x1B,
        CMD_SUB_CAMERA_DISK			= 0x1C,
        CMD_SUB_CAMERA_ACTIVATE		= 0x1D,
        CMD_SUB_ALARM_OUT_ACTIVATE	= 0x1E,
        CMD_SUB_EVENT_SOUND			= 0x1F,

        CMD_SUB_EVENT_SOUND_FILE			= 0x20,
        /// <summary>
        /// SYSTEM_INFORMATION is 0x22, declared between START (0x21) and END (0x23), so the three
        /// are consecutive by value.
        /// </summary>
        CMD_SUB_SYSTEM_INFORMATION			= 0x22,
        CMD_SUB_SYSTEM_INFORMATION_START	= 0x21,
        CMD_SUB_SYSTEM_INFORMATION_END		= 0x23,
        CMD_SUB_SYSTEM_SETTING				= 0x24,
        CMD_SUB_SYSTEM_RAID					= 0x25,
        CMD_SUB_SYSTEM_UPS					= 0x26,
        CMD_SUB_SYSTEM_LOG					= 0x27,
        CMD_SUB_BACKUP_REMOTE               = 0x28,

        CMD_SUB_SYSTEM_IPFILTER				= 0x29,
        CMD_SUB_VIDEO_INFO					= 0x2a,
        CMD_SUB_BACKUP_COMMON				= 0x2b,
        CMD_SUB_EVENT_ALARM_PRESET          = 0x2c,
        CMD_SUB_SCHEDULE_REMOTE_BACKUP      = 0x2d,
        CMD_SUB_CAMERA_SCHEDULE_REMOTE_BACKUP = 0x2e,
        CMD_SUB_SCHEDULE_REMOTE_BACKUP_COMMON = 0x2f,
        CMD_SUB_DISK_CHANGED            = 0x30,

        CMD_SUB_SYSTEM_NTP				= 0x31,
        CMD_SUB_SYSTEM_NTP_SERVER		= 0x32,
        CMD_SUB_DEVICE_MACADDR			= 0x33,
        CMD_SUB_CAMERA_REC_EXP_HOUR		= 0x34,
        CMD_SUB_DISK_LIST_CHANGED		= 0x35,
        CMD_SUB_VENDOR					= 0x36,
        CMD_SUB_CAMERA_RECV_BITRATE		= 0x37,
        /// <summary>
        /// The NAS error codes run downward from 0x57 to 0x49, with CMD_SUB_NAS itself at 0x48.
        /// Values 0x38 to 0x47 are spread over the following members in mixed order.
        /// </summary>
        CMD_SUB_NAS_ERROR_DEFAULT       = 0x57,
        CMD_SUB_NAS_ERROR_NO_NETWORK    = 0x56,
        CMD_SUB_NAS_ERROR_NO_NET_OR_BAD_PATH    = 0x55,
        CMD_SUB_NAS_ERROR_NO_MORE_ITEMS = 0x54,
        CMD_SUB_NAS_ERROR_MORE_DATA     = 0x53,
        CMD_SUB_NAS_ERROR_INVALID_PASSWORD  = 0x52,
        CMD_SUB_NAS_ERROR_INVALID_PARAMETER  = 0x51,
        CMD_SUB_NAS_ERROR_INVALID_ADDRESS   = 0x50,

        CMD_SUB_NAS_ERROR_EXTENDED_ERROR = 0x4f,
        CMD_SUB_NAS_ERROR_CANCELLED    = 0x4e,
        CMD_SUB_NAS_ERROR_BAD_PROVIDER = 0x4d,
        CMD_SUB_NAS_ERROR_BAD_NET_NAME = 0x4c,
        CMD_SUB_NAS_ERROR_BAD_DEVICE   = 0x4b,
        CMD_SUB_NAS_ERROR_ALREADY_ASSIGNED   = 0x4a,
        CMD_SUB_NAS_ERROR_ACCESS_DENIED   = 0x49,
        CMD_SUB_NAS = 0x48,
        CMD_SUB_SSL_CONFIG = 0x46,
        CMD_SUB_SSL_CONFIG_CHANGED = 0x47,
        CMD_SUB_ARCHIVING_SCHEDULE = 0x43,
        CMD_SUB_ARCHIVING_TASK = 0x44,
        CMD_SUB_ARCHIVING_SCHEDULE_CAMERA = 0x45,
        CMD_SUB_DEVICE_CHANGE = 0x42,
        /// <summary>
        /// 0x0040 is the same value as 0x40. The extra zeros do not change it.
        /// </summary>
        CMD_SUB_DVR_SCHEDULE = 0x0040,
        CMD_SUB_VA_CAMERA_LIST = 0x3f,

        CMD_SUB_CAMERA_REC_SETTING = 0x3e,
        CMD_SUB_NVR_DISK_RECORD = 0x3d,
        CMD_SUB_SYSTEM_SETTING_ETC = 0x3c,
        CMD_SUB_INVALID_PACKET = 0x3b,
        CMD_SUB_DELETE_OBJECT = 0x3a,
        CMD_SUB_DISCONNECT_OBJECT = 0x39,
        CMD_SUB_VIDEO_SOURCE = 0x38,
    }

    /// <summary>
    /// Codes are grouped by their upper bits: 0–2, then 0x200 (512–515), 0x300 (768–775), 0x400
    /// (1024–1036) and 0x500 (1280–1324). For example, RES_AUTHORITY = 1029 = 0x405 falls in the
    /// 0x400 group, and RES_NOERR = 0 is the only zero value.
    /// </summary>
    public enum VNPE_RESPONSE_CODE
    {
        RES_NOERR			       = 0,
        RES_WAITING_RESPONSE       = 1,
        RES_NO_OBJECT              = 2,

        RES_DISCONNECTED           = 512,
        RES_NOTCONNECT			   = 513,
        RES_NVR_NOTCONNECT         = 514,
        RES_NETWORK				   = 515,

        RES_SEND_PACKET			    = 768,
        RES_RECV_PACKET			    = 769,
        RES_INVALID_HEADER		    = 770,
        RES_INVALID_DATA		    = 771,
        RES_INVALID_PARAMETER	    = 772,
        RES_INVALID_RESPONSE	    = 773,
        RES_INVALID_REQUEST		    = 774,
        RES_INVALID_OBJECT          = 775,

        RES_NO_RESPONSE		    = 1024,
        RES_PEND_REQUEST	    = 1025,
        RES_ADDRESS			    = 1026,
        RES_MAC_ADDRESS		    = 1027,
        RES_LOGOUT_BY_ADMIN	    = 1028,
        RES_AUTHORITY		    = 1029,
        RES_ADDRESS_CONFLICTED	= 1030,
        RES_MAC_CONFLICTED      = 1031,
        RES_INVALID_MAC			= 1032,
        RES_NO_HEARTBEAT	    = 1033,
        RES_UPLOAD_FILESIZE		= 1034,
        RES_UPLOAD_DEVICE_FAIL	= 1035,
        RES_UPLOAD_ING			= 1036,

        RES_MEDIA_USER_FULL     = 1280,
        RES_MEDIA_AUTHORITY		= 1281,
        RES_MEDIA_LIMIT_FULL	= 1282,
        RES_DEVICE_NOT_SUPPORTED= 1283,
        RES_DB_ERROR			= 1284,
        RES_SEND_EVENT			= 1285,
        RES_FILEOPEN			= 1286,
        RES_INVALID_FILE		= 1287,
        RES_INVALID_VERSION		= 1288,
        RES_UPLOAD				= 1289,
        RES_IMPORT				= 1290,
        RES_EXPORT				= 1291,
        RES_NO_OLDEST_FILE		= 1292,
        RES_DISK_FULL			= 1293,
        RES_DISK_SPACE_INSUFFICIENT = 1294,
        RES_CREATE_DIRECTORY   = 1295,
        RES_CREATE_FILE        = 1296,
        RES_BEYOND_FILE_START    = 1297,
        RES_BEYOND_FILE_END    = 1298,
        RES_FILE_ERROR    = 1299,
        RES_NO_FILE_END        = 1300,
        RES_TRUE    = 1301,
        RES_FALSE    = 1302,
        RES_NO_FILE    = 1303,
        RES_FILE_NOT_FOUND    = 1304,
        RES_PTZ_NOT_SUPPORTED = 1305,
        RES_PTZ_ACCESS_CONFLICTED = 1306,
        RES_PTZ_ACCESS_CONFLICTED2 = 1307,
        RES_SYSTEM = 1308,
        RES_LICENSE_ACTIVATION_SYSTEM = 1309,
        RES_LICENSE_ACTIVATION_EXPIRED = 1310,
        RES_LICENSE_ACTIVATION_INVALID = 1311,
        RES_OBJECT_LIST_FAILED = 1312,
        RES_INSERT_STORAGE_FAILED = 1313,
        RES_INSERT_DEVICE_FAILED = 1314,
        RES_MEDIA_OPEN_FAILED = 1315,
        RES_MEDIA_CLOSE_FAILED = 1316,
        RES_REMOVE_STORAGE_FAILED = 1317,
        RES_REMOVE_DEVICE_FAILED = 1318,
        RES_DISCONNECT_STORAGE_SERVER_FAILED = 1319,
        RES_DISCONNECT_DEVICE_FAILED = 1320,
        RES_DEVICE_MODEL_MISMATCH = 1321,
        RES_IV_NOT_ACTIVATED = 1322,
        RES_IV_NOT_SUPPORTED_FUNCTION = 1323,
        RES_IV_NOT_SUPPORTED_RESOLUTION = 1324,

        /// <summary>
        /// A second set of groups starts at 0x1001 (4097–4112), then 0x1101 (4353–4358), 0x1111
        /// (4369–4371), 0x1151 (4433–4434) and 0x1201 (4609–4634). Within each group the codes
        /// count up by one.
        /// </summary>
        RES_INVALID_PACKET_LENGTH   = 4097,
        RES_INVALID_CRC_HEADER      = 4098,
        RES_INVALID_CRC_DATA        = 4099,
        RES_INVALID_FORMAT          = 4100,
        RES_INVALID_COMMAND         = 4101,
        RES_VERSION_NOT_SUPPORTED   = 4102,
        RES_CONTINUE                = 4103,
        RES_BAD_REQUEST             = 4104,
        RES_UNAUTHORIZED            = 4105,
        RES_NOT_ALLOWED             = 4106,
        RES_RESPONSE_TIMEOUT        = 4107,
        RES_INVALID_RANGE           = 4108,
        RES_INTERNAL_SERVER_ERROR   = 4109,
        RES_SERVICE_UNAVAILABLE     = 4110,
        RES_SEARCH_TOKEN_ALREADY_EXIST  = 4111,
        RES_SEARCH_TOKEN_FAILED     = 4112,

        /// <summary>
        /// LOGIN codes 4353–4358 and LOGOUT codes 4369–4371 differ by 16, so 0x1101 and 0x1111
        /// separate the two sets.
        /// </summary>
        RES_LOGIN_INVAILID_ID       = 4353,
        RES_LOGIN_INVAILID_PASSWORD = 4354,
        RES_LOGIN_FULL              = 4355,
        RES_LOGIN_CONFLICT          = 4356,
        RES_LOGIN_NEW_SESSION       = 4357,
        RES_LOGIN_IPFILTER          = 4358,

        RES_LOGOUT_INVAILID_ID       = 4369,
        RES_LOGOUT_INVAILID_PASSWORD = 4370,
        RES_LOGOUT_NOT_EXIST         = 4371,

        RES_UNSUPPORTED_MEDIA_TYPE        = 4433,
        RES_NOT_ENOUGH_BANDWIDTH        = 4434,

        RES_UNKNOWN	    =			4609,
        RES_REQUEST_VLOSS =			4610,
        RES_FILE_TRANSFERRING	    =	4611,
        RES_DISK_FORMATTING    =		4612,
        RES_BANNED    =			4613,
        RES_DEVICE_FULL    =		4614,
        RES_CONNECT_DENIED    =		4615,
        RES_BACKUP_FAIL    =		4616,
        RES_USER_CANCEL    =		4617,
        RES_CANCEL_DENIED    =		4618,
        RES_BACKUP_NOT_ENOUGH_SPACE = 4619,
        RES_USER_GROUP_FULL = 4620,
        RES_USER_FULL = 4621,
        RES_CONFLICT_NAME = 4622,
        RES_MINIMUM_REC_TIME = 4623,
        RES_DUPLICATE_OBJECT = 4624,
        RES_LOGIN_PERMISSION_FAIL = 4625,
        RES_LOGIN_COM_VERSION_FAIL  = 4626,
        RES_REC_START_NO_DISK = 4627,
        RES_WINDOWS_LOGON_FAIL = 4628,        
        RES_EMAIL_SEND_FAIL = 4629,        
        RES_SYSTEM_RESTART = 4630,        
        RES_MEDIA_SERVICE_UNAVAILABLE = 4631,
        RES_UPLOAD_USER_FULL = 4632,
        RES_MIN_DISK_SPACE_INSUFFICIENT = 4633,
        /// <summary>
        /// This is the highest code, 0x121A, at the end of the 0x1201 group.
        /// </summary>
        RES_DISK_NO_MORE_FREE_SPACE = 4634
    }

    /// <summary>
    /// Sequential values 0 to 18, unlike VNPE_EVENT_PARAM, which numbers its own list from 0x0000
    /// to 0x0039. Values from the two enums are not interchangeable just because some numbers
    /// coincide.
    /// </summary>
    public enum VNPE_EVENT_TYPE
    {
        EVENT_MOTION        = 0,
        EVENT_VIDEO_LOSS    = 1,
        EVENT_ALARM         = 2,
        EVENT_ALARM_OUT     = 3,
        EVENT_CODEC_CHANGE	= 4,
        EVENT_VIDEO_LOSS_END= 5,
        EVENT_SYSTEM_LOG    = 6,
        EVENT_ADD_OBJECT    = 7,
        EVENT_DELETE_OBJECT = 8,
        EVENT_UPDATE_OBJECT	= 9,
        EVENT_MEDIA_ON		= 10,
        EVENT_MEDIA_OFF		= 11,
        EVENT_MEDIA_CLOSE	= 12,
        EVENT_MEDIA_PLAY	= 13,
        EVENT_MEDIA_PAUSE	= 14,
        EVENT_IV            = 15,
        EVENT_REC_START		= 16,
        EVENT_REC_STOP      = 17,
        EVENT_AREA_ZOOM		= 18,
    }
    #endregion

    /// <summary>
    /// Each type is a separate bit from 1 to 256, so a recording can carry several types at once.
    /// For example, VNPE_RTYPE_MOTION | VNPE_RTYPE_ALARM = 6. A test like (value &amp;
    /// VNPE_RTYPE_ALARM) != 0 checks one type.
    /// </summary>
    public enum VNPE_REC_TYPE
    {
        VNPE_RTYPE_NONE          = 0,
        VNPE_RTYPE_PANIC         = 1,
        VNPE_RTYPE_MOTION        = 2,
        VNPE_RTYPE_ALARM         = 4,
        VNPE_RTYPE_VIDEOLOSS     = 8,
        VNPE_RTYPE_MANUAL        = 16,
        VNPE_RTYPE_SCHEDULE      = 32,
        VNPE_RTYPE_EVENT         = 64,
        VNPE_RTYPE_ESB           = 128,
        VNPE_RTYPE_IV_EVENT      = 256,
        /// <summary>
        /// 65535 is 0xFFFF, all 16 low bits set. It therefore includes every named type bit (1
        /// through 256), and the mask test above is true for each of them.
        /// </summary>
        VNPE_RTYPE_ALL           = 65535,
    }
}
