/*
 * Names shared numeric codes for languages, mail results, licensing, holiday recurrence, camera
 * image modes, disk and drive states, database kinds, callback commands and network switches. Most
 * enums count 0, 1, 2 in declaration order; several give each member its own bit so members can be
 * OR-ed together, and a few add aliases that reuse another member's number.
 */
namespace CommonLib
{
    public enum LANGUAGE_TYPE
    {
        NONE,			// none
        KOR,			// korea
        ENG,			// english
        CHA,			// chanese
        CZ,				// czech
        DAN,			// Danish
        FR,				// France
        GET,            // Germany
        ITA,			// Italy
        JAP,			// Japanese
        NL,				// Netherland
        POL,			// Polish
        RUS,			// Russian
        SPA,			// Spain
        TUR,			// Turkey
        BRA,			// Portugal	
    };

    public enum EMAIL_RESULT
    {
        SUCCESS,
        EMAIL_FORMAT_ERROR,
        SMTP_SEND_FAILURE,
        SMTP_SERVER_NOT_DEFINE,
        UNKNOWN_ERROR,
    };

    /// <summary>
    /// Starts at 1, so ON is 1 and OFF is 2; the default value 0 matches neither.
    /// </summary>
    public enum EXTERNAL_AUX_STATUS
    {
        ON = 0x01,
        OFF,
    };

    public enum LICENSE_TYPE
    {
        NONE, SPECIAL, HARDWARE, SOFTWARE,
    };

    public enum HOLIDAY_CYCLE_TYPE
    {
        NONE,
        DAY,
        WEEK,
        MONTH,
        YEAR,
        MONTH_WEEK_WEEKDAY,
    }

    public enum HOLIDAY_RANGE_TYPE
    {
        NONE,
        UNLIMITED,
        COUNT,
        END,
    };

    /// <summary>
    /// Single-bit modes, e.g. COLOR | AUTO = 0x5; COLOR is 1 here but 0 in DAY_NIGHT_MODE, so
    /// casting between the two enums changes the mode.
    /// </summary>
    public enum IMAGE_CAMERA_DAYNIGHT_MODE
    {
        NONE,
        COLOR = 0x1,
        BW = 0x2,
        AUTO = 0x4,
        EXTERNALBW = 0x8,
        SCHEDULE = 0x10,
    };

    public enum DAY_NIGHT_MODE
    {
        COLOR,
        BW,
        AUTO,
    };

    public enum IMAGE_SETTING_LEVEL
    {
        NONE,
        LOW = 0x1,
        MEDIUM = 0x2,
        HIGH = 0x4,
    };


    public enum IMAGE_CAMERA_COMPENSATION_MODE
    {
        NONE,
        OFF = 0x1,
        BLC = 0x2,
        HLC = 0x4,
        WDR = 0x8,
    };

    public enum IMAGE_CAMERA_PIRISMODE
    {
        NONE,
        AUTO = 0x1,
        MANUAL = 0x2,
    };

    public enum FORMAT_STATUS
    {
        DISK_FORAMT_NONE,
        FORMATTED,
        UNFORMATTED,
        FORMATTING,
        /// <summary>
        /// Alias of FORMATTED (1); a member added after it without a value would get 2 and collide
        /// with UNFORMATTED.
        /// </summary>
        FORMAT_SUCCESS = FORMATTED,
    };

    public enum DISK_STATUS
    {
        DISK_STATUS_NONE,
        RECORD,
        RELEASE,
        FREE,
        SYSTEM,
        ARCHIVE,
        RESTORE,
        DS_RECOVERED = 20,
        // A disk that vanished while ADDING goes to the storage's removed-allocation mask and comes
        // back ADDING: a disk allocated to recording. One that vanished while REMOVED goes to the
        // removed-restore mask: a restore disk.
        ADDING = RECORD,
        REMOVED = RESTORE,
    };

    public enum DB_TYPE
    {
        MASTER = 1,
        STORAGE,
        LOG,
        /// <summary>
        /// Aliases of MASTER (1) and STORAGE (2); a later member without a value would get 3, the
        /// same as LOG.
        /// </summary>
        DB_TYPE_MASTER = MASTER,
        DB_TYPE_STORAGE = STORAGE,
    };

    public enum DRIVE_TYPE
    {
        UNKNOWN,
        NO_ROOT_DIRECTORY,
        REMOVABLE_DISK,
        LOCAL_DISK,
        NETWORK_DRIVE,
        COMPACT_DISC,
        RAM_DISK,
        FIXED,
        DT_NETWORK = NETWORK_DRIVE,
    };

    /// <summary>
    /// One bit per letter, A at bit 0 to Z at bit 25, so a letter's bit is 1 &lt;&lt; (letter -
    /// 'A'), e.g. D = 1 &lt;&lt; 3 = 8, and C | D = 0xC.
    /// </summary>
    public enum DRIVE_INDEX
    {
        NONE,
        A = 0x1,
        B = 0x2,
        C = 0x4,
        D = 0x8,
        E = 0x10,
        F = 0x20,
        G = 0x40,
        H = 0x80,
        I = 0x100,
        J = 0x200,
        K = 0x400,
        L = 0x800,
        M = 0x1000,
        N = 0x2000,
        O = 0x4000,
        P = 0x8000,
        Q = 0x10000,
        R = 0x20000,
        S = 0x40000,
        T = 0x80000,
        U = 0x100000,
        V = 0x200000,
        W = 0x400000,
        X = 0x800000,
        Y = 0x1000000,
        Z = 0x2000000,
    };


    // VideoioObject callback function
    public enum CALLBACK_COMMAND_TYPE
    {
        /// <summary>
        /// COMMAND is 0, the default; these are the kinds passed as the first argument of
        /// FormatCallBackFunction.
        /// </summary>
        COMMAND = 0x0,
        EVENT,
        LOG,
    };
    /// <summary>
    /// OFF and ON are fixed at 0 and 1, so a cast to or from int gives the plain flag.
    /// </summary>
    public enum NIC_DHCP
    {
        OFF = 0,
        ON = 1,
    };

    public enum NIC_PPPOE
    {
        OFF = 0,
        ON = 1,
    };

    public enum DDNS_SERVICE
    {
        OFF = 0,
        ON = 1,
    };

    public enum IP_FILTER_OPTION
    {
        DISABLE = 0,
        ENABLE = 1,
    };

    public enum SYSTEM_SCHEDULE
    {
        UNUSED = 0,
        USED = 1,
    };
}
