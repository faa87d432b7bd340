/*
 * Keeps a table of which model capabilities are supported, keyed by MODEL_CAP. Init empties the
 * table and fills it with one entry per listed capability, each marked SUPPORT. Callers then read
 * entries or override them. The dictionary is not created in this class, so m_dicModelCap must
 * exist before Init runs.
 */
using System;
using System.Collections.Generic;

namespace CommonLib.Control
{
    [Serializable]
    public class ModelCap : BaseObj
    {
        /// <summary>
        /// Init needs this non-null and throws NullReferenceException otherwise.
        /// </summary>
        public Dictionary<MODEL_CAP, MODEL_CAP_VALUE> m_dicModelCap;

        public void Init()
        {
            // Clearing first lets Init run again on the same object, because Dictionary.Add throws
            // ArgumentException on a key that is already present.
            this.m_dicModelCap.Clear();

            // Every key appears once in this method. A second line for a key already listed would
            // make Init throw on that line and leave the table half filled.
            this.m_dicModelCap.Add(MODEL_CAP.SETUP, MODEL_CAP_VALUE.SUPPORT);
            this.m_dicModelCap.Add(MODEL_CAP.MANUAL_BACKUP, MODEL_CAP_VALUE.SUPPORT);

            // A capability missing from this method is absent from the table. Reading it with the
            // indexer throws KeyNotFoundException, while TryGetValue returns false.
            this.m_dicModelCap.Add(MODEL_CAP.HARDWARE, MODEL_CAP_VALUE.SUPPORT);
            this.m_dicModelCap.Add(MODEL_CAP.RECORD, MODEL_CAP_VALUE.SUPPORT);
            this.m_dicModelCap.Add(MODEL_CAP.EVENT, MODEL_CAP_VALUE.SUPPORT);
            this.m_dicModelCap.Add(MODEL_CAP.BACKUP, MODEL_CAP_VALUE.SUPPORT);
            this.m_dicModelCap.Add(MODEL_CAP.NETWORK, MODEL_CAP_VALUE.SUPPORT);
            this.m_dicModelCap.Add(MODEL_CAP.SYSTEM, MODEL_CAP_VALUE.SUPPORT);

            this.m_dicModelCap.Add(MODEL_CAP.HW_REGISTER, MODEL_CAP_VALUE.SUPPORT);
            this.m_dicModelCap.Add(MODEL_CAP.HW_ACTIVATE, MODEL_CAP_VALUE.SUPPORT);
            this.m_dicModelCap.Add(MODEL_CAP.HW_CAMERA, MODEL_CAP_VALUE.SUPPORT);
            this.m_dicModelCap.Add(MODEL_CAP.HW_VIDEO, MODEL_CAP_VALUE.SUPPORT);

            // Recording, event, backup and network entries are grouped by name prefix only for
            // reading. Dictionary enumeration order is not guaranteed, so the grouping has no
            // effect on lookups.
            this.m_dicModelCap.Add(MODEL_CAP.REC_SOLRALIX, MODEL_CAP_VALUE.SUPPORT);
            this.m_dicModelCap.Add(MODEL_CAP.REC_SCHEDULE, MODEL_CAP_VALUE.SUPPORT);
            this.m_dicModelCap.Add(MODEL_CAP.REC_EVENT, MODEL_CAP_VALUE.SUPPORT);
            this.m_dicModelCap.Add(MODEL_CAP.REC_CAMERA, MODEL_CAP_VALUE.SUPPORT);

            this.m_dicModelCap.Add(MODEL_CAP.EVT_CAMERA, MODEL_CAP_VALUE.SUPPORT);
            this.m_dicModelCap.Add(MODEL_CAP.EVT_EMAIL, MODEL_CAP_VALUE.SUPPORT);
            this.m_dicModelCap.Add(MODEL_CAP.EVT_ALERT, MODEL_CAP_VALUE.SUPPORT);
            this.m_dicModelCap.Add(MODEL_CAP.EVT_PRESET, MODEL_CAP_VALUE.SUPPORT);

            this.m_dicModelCap.Add(MODEL_CAP.BACK_SCHEDULE, MODEL_CAP_VALUE.SUPPORT);
            this.m_dicModelCap.Add(MODEL_CAP.BACK_NAS, MODEL_CAP_VALUE.SUPPORT);

            this.m_dicModelCap.Add(MODEL_CAP.NET_NETWORK, MODEL_CAP_VALUE.SUPPORT);
            this.m_dicModelCap.Add(MODEL_CAP.NET_DDNS, MODEL_CAP_VALUE.SUPPORT);

            this.m_dicModelCap.Add(MODEL_CAP.SYS_USER, MODEL_CAP_VALUE.SUPPORT);
            this.m_dicModelCap.Add(MODEL_CAP.SYS_SET, MODEL_CAP_VALUE.SUPPORT);
            this.m_dicModelCap.Add(MODEL_CAP.SYS_LOG, MODEL_CAP_VALUE.SUPPORT);
            this.m_dicModelCap.Add(MODEL_CAP.DATETIME, MODEL_CAP_VALUE.SUPPORT);
            // From here on, HW, NET and SYS keys are added in one mixed run; their order among
            // each other does not matter.
            this.m_dicModelCap.Add(MODEL_CAP.HW_FIRMWARE_UPDATE, MODEL_CAP_VALUE.SUPPORT);
            this.m_dicModelCap.Add(MODEL_CAP.HW_SHOW_DEVICEPAGE, MODEL_CAP_VALUE.SUPPORT);
            this.m_dicModelCap.Add(MODEL_CAP.HW_IP_INSTALL, MODEL_CAP_VALUE.SUPPORT);
            // NET_NIC1 and NET_NIC2 are both marked SUPPORT regardless of
            // NetworkInfo.m_nNicUseCount, which NetworkInfo.Initialize sets to 1.
            this.m_dicModelCap.Add(MODEL_CAP.NET_NIC1, MODEL_CAP_VALUE.SUPPORT);
            this.m_dicModelCap.Add(MODEL_CAP.NET_NIC2, MODEL_CAP_VALUE.SUPPORT);
            this.m_dicModelCap.Add(MODEL_CAP.NET_REMOTE, MODEL_CAP_VALUE.SUPPORT);
            this.m_dicModelCap.Add(MODEL_CAP.NET_DDNS_IPOLIS, MODEL_CAP_VALUE.SUPPORT);
            this.m_dicModelCap.Add(MODEL_CAP.NET_DDNS_QUAVILOR, MODEL_CAP_VALUE.SUPPORT);
            this.m_dicModelCap.Add(MODEL_CAP.NET_DDNS_PUBLIC, MODEL_CAP_VALUE.SUPPORT);
            this.m_dicModelCap.Add(MODEL_CAP.SYS_USERGROUP_ADD, MODEL_CAP_VALUE.SUPPORT);
            this.m_dicModelCap.Add(MODEL_CAP.SYS_USERGROUP_DELETE, MODEL_CAP_VALUE.SUPPORT);
            this.m_dicModelCap.Add(MODEL_CAP.SYS_USERGROUP_MODIFY, MODEL_CAP_VALUE.SUPPORT);
            this.m_dicModelCap.Add(MODEL_CAP.SYS_USER_AUTHENTICATION, MODEL_CAP_VALUE.SUPPORT);
            this.m_dicModelCap.Add(MODEL_CAP.SYS_LANGUAGE, MODEL_CAP_VALUE.SUPPORT);
            this.m_dicModelCap.Add(MODEL_CAP.SYS_DATE_FORMAT, MODEL_CAP_VALUE.SUPPORT);
            this.m_dicModelCap.Add(MODEL_CAP.SYS_WIN_LOGON, MODEL_CAP_VALUE.SUPPORT);
            this.m_dicModelCap.Add(MODEL_CAP.SYS_OVERWRITE_OPTION, MODEL_CAP_VALUE.SUPPORT);
            this.m_dicModelCap.Add(MODEL_CAP.SYS_IP_FILTER, MODEL_CAP_VALUE.SUPPORT);
            this.m_dicModelCap.Add(MODEL_CAP.SYS_INITIALIZE, MODEL_CAP_VALUE.SUPPORT);
            this.m_dicModelCap.Add(MODEL_CAP.SYS_UPDATER, MODEL_CAP_VALUE.SUPPORT);
            this.m_dicModelCap.Add(MODEL_CAP.SYS_SCHEDULE_RESTART, MODEL_CAP_VALUE.SUPPORT);
            this.m_dicModelCap.Add(MODEL_CAP.SYS_CONFIG, MODEL_CAP_VALUE.SUPPORT);
            // The SYS_LOG_ entries are keys separate from SYS_LOG, so a caller can turn off one
            // log kind and leave the others marked SUPPORT.
            this.m_dicModelCap.Add(MODEL_CAP.SYS_LOG_SYSTEM, MODEL_CAP_VALUE.SUPPORT);
            this.m_dicModelCap.Add(MODEL_CAP.SYS_LOG_USER, MODEL_CAP_VALUE.SUPPORT);
            this.m_dicModelCap.Add(MODEL_CAP.SYS_LOG_BACKUP, MODEL_CAP_VALUE.SUPPORT);
            this.m_dicModelCap.Add(MODEL_CAP.SYS_LOG_RECORDING, MODEL_CAP_VALUE.SUPPORT);
            this.m_dicModelCap.Add(MODEL_CAP.SYS_LOG_MOTION, MODEL_CAP_VALUE.SUPPORT);
            this.m_dicModelCap.Add(MODEL_CAP.SYS_LOG_ALARM, MODEL_CAP_VALUE.SUPPORT);
            this.m_dicModelCap.Add(MODEL_CAP.SYS_LOG_VIDEOLOSS, MODEL_CAP_VALUE.SUPPORT);
            this.m_dicModelCap.Add(MODEL_CAP.SYS_LOG_IV, MODEL_CAP_VALUE.SUPPORT);

            // To mark a backup medium unsupported, callers set its value after Init, so that
            // lookups still find the key.
            this.m_dicModelCap.Add(MODEL_CAP.MAN_BACK_MEDIA_USB_HDD, MODEL_CAP_VALUE.SUPPORT);
            this.m_dicModelCap.Add(MODEL_CAP.MAN_BACK_MEDIA_DVD, MODEL_CAP_VALUE.SUPPORT);
            this.m_dicModelCap.Add(MODEL_CAP.MAN_BACK_MEDIA_FLASH, MODEL_CAP_VALUE.SUPPORT);
        }
    }
}
