/*
 * Turns domain objects into OleDb parameter lists for stored-procedure commands, with one builder
 * per kind of record: holiday, storage disk, network disk, ESB status, bookmark, bookmark camera
 * OID change, archiving schedule and archiving task. Each builder tries an `as` cast of the
 * incoming BaseObj to its expected type; if the cast fails it adds nothing and returns quietly, so
 * the command is left as it was. Parameters are appended to the command's Parameters collection in
 * a fixed order. OleDb matches parameters by position, so that order has to follow the stored
 * procedure's parameter list. The two trailing helpers read a DateTime column from a data reader
 * and stamp its Kind.
 */
using System; 
using System.Data.OleDb;
using System.Data;
using System.Security.Cryptography;
using System.Net.NetworkInformation;
using System.Timers;


using CommonLib;
using CommonLib.Units;
using CommonLib.Control;


namespace DllDBMan
{
    partial class OLEDBAdapter : ADOManager
    {
        //----------------------------------------------------------------
        //텀 : Holiday
        private void GetHolidaySPParamters(ref NIWOLEDBCommand oleDbCommand, BaseObj qryObj)
        {
            // The `as` cast yields null for any object that is not a Holiday, and then no
            // parameters are added and no exception is raised.
            Holiday obj = qryObj as Holiday;
            if (obj != null)
            {
                OleDbParameter oleDbparamter;

                // The (int) cast makes the UID fit the OleDbType.Integer parameter; the next eight
                // parameters follow in the order the procedure expects.
                oleDbparamter = new OleDbParameter("@UID", OleDbType.Integer);
                oleDbparamter.Value = (int)obj.m_nUID;
                oleDbCommand.Parameters.Add(oleDbparamter);

                // The DateTime is passed as it is: its Kind is not checked, and it is not
                // converted to UTC or local time here.
                oleDbparamter = new OleDbParameter("@Date", OleDbType.Date);
                oleDbparamter.Value = obj.m_tDate;
                oleDbCommand.Parameters.Add(oleDbparamter);


                oleDbparamter = new OleDbParameter("@CycleType", OleDbType.Integer);
                oleDbparamter.Value = obj.m_nCycleType;
                oleDbCommand.Parameters.Add(oleDbparamter);

                oleDbparamter = new OleDbParameter("@CycleCount", OleDbType.Integer);
                oleDbparamter.Value = obj.m_nCycleCount;
                oleDbCommand.Parameters.Add(oleDbparamter);

                // RangeStart, RangeType, RangeCount and RangeEnd are added between CycleCount and
                // Rule; moving any of them would shift every later positional binding.
                oleDbparamter = new OleDbParameter("@RangeStart", OleDbType.Date);
                oleDbparamter.Value = obj.m_tRangeStart;
                oleDbCommand.Parameters.Add(oleDbparamter);

                oleDbparamter = new OleDbParameter("@RangeType", OleDbType.Integer);
                oleDbparamter.Value = obj.m_nRangeType;
                oleDbCommand.Parameters.Add(oleDbparamter);

                oleDbparamter = new OleDbParameter("@RangeCount", OleDbType.Integer);
                oleDbparamter.Value = obj.m_nRangeCount;
                oleDbCommand.Parameters.Add(oleDbparamter);

                oleDbparamter = new OleDbParameter("@RangeEnd", OleDbType.Date);
                oleDbparamter.Value = obj.m_tRangeEnd;
                oleDbCommand.Parameters.Add(oleDbparamter);

                // The 64 is the declared size of this VarChar parameter.
                oleDbparamter = new OleDbParameter("@Rule", OleDbType.VarChar,64);
                oleDbparamter.Value = obj.m_strRule;
                oleDbCommand.Parameters.Add(oleDbparamter);

            }
        }
        //----------------------------------------------------------------
        //텀 : STORAGE
        private void GetStorageDiskSPParamters(ref NIWOLEDBCommand oleDbCommand, BaseObj qryObj)
        {
            // A cast that fails, for example when a NetworkDiskInfo goes to the wrong builder,
            // leaves the command with no parameters.
            DiskInfo obj = qryObj as DiskInfo;
            if (obj != null)
            {
                OleDbParameter oleDbparamter;

                // This builder adds four parameters, in the order StorageUID, Name, DiskStatus,
                // FormatStatus.
                oleDbparamter = new OleDbParameter("@StorageUID", OleDbType.Integer);
                oleDbparamter.Value = (int)obj.m_nStorageUID;
                oleDbCommand.Parameters.Add(oleDbparamter);

                oleDbparamter = new OleDbParameter("@Name", OleDbType.VarChar,64);
                oleDbparamter.Value = obj.m_strName;
                oleDbCommand.Parameters.Add(oleDbparamter);

                oleDbparamter = new OleDbParameter("@DiskStatus", OleDbType.Integer);
                oleDbparamter.Value = obj.m_nDiskStatus;
                oleDbCommand.Parameters.Add(oleDbparamter);

                oleDbparamter = new OleDbParameter("@FormatStatus", OleDbType.Integer);
                oleDbparamter.Value = obj.m_nFormatStatus;
                oleDbCommand.Parameters.Add(oleDbparamter);
            }
        }

        /// <summary>
        /// The first three parameters match the storage-disk builder; the builder then adds NAS
        /// path, NAS and Windows credentials and retry settings, ten parameters in all, with no
        /// FormatStatus.
        /// </summary>
        private void GetNetworkDiskSPParamters(ref NIWOLEDBCommand oleDbCommand, BaseObj qryObj)
        {
            NetworkDiskInfo obj = qryObj as NetworkDiskInfo;
            if (obj != null)
            {
                OleDbParameter oleDbparamter;

                oleDbparamter = new OleDbParameter("@StorageUID", OleDbType.Integer);
                oleDbparamter.Value = (int)obj.m_nStorageUID;
                oleDbCommand.Parameters.Add(oleDbparamter);

                oleDbparamter = new OleDbParameter("@Name", OleDbType.VarChar, 64);
                oleDbparamter.Value = obj.m_strName;
                oleDbCommand.Parameters.Add(oleDbparamter);

                oleDbparamter = new OleDbParameter("@DiskStatus", OleDbType.Integer);
                oleDbparamter.Value = obj.m_nDiskStatus;
                oleDbCommand.Parameters.Add(oleDbparamter);

                // NasPath, NasID, NasPW, WindowsID and WindowsPW are all declared as VarChar of
                // size 64, and each value is copied from the object's field unchanged.
                oleDbparamter = new OleDbParameter("@NasPath", OleDbType.VarChar, 64);
                oleDbparamter.Value = obj.nas_path;
                oleDbCommand.Parameters.Add(oleDbparamter);

                oleDbparamter = new OleDbParameter("@NasID", OleDbType.VarChar, 64);
                oleDbparamter.Value = obj.nas_id;
                oleDbCommand.Parameters.Add(oleDbparamter);

                oleDbparamter = new OleDbParameter("@NasPW", OleDbType.VarChar, 64);
                oleDbparamter.Value = obj.nas_pw;
                oleDbCommand.Parameters.Add(oleDbparamter);

                oleDbparamter = new OleDbParameter("@WindowsID", OleDbType.VarChar, 64);
                oleDbparamter.Value = obj.windows_id;
                oleDbCommand.Parameters.Add(oleDbparamter);

                oleDbparamter = new OleDbParameter("@WindowsPW", OleDbType.VarChar, 64);
                oleDbparamter.Value = obj.windows_pw;
                oleDbCommand.Parameters.Add(oleDbparamter);


                // RetryTime and RetryCount are passed without a cast, so their field values go
                // into the Integer parameters as they are.
                oleDbparamter = new OleDbParameter("@RetryTime", OleDbType.Integer);
                oleDbparamter.Value = obj.retry_time;
                oleDbCommand.Parameters.Add(oleDbparamter);

                oleDbparamter = new OleDbParameter("@RetryCount", OleDbType.Integer);
                oleDbparamter.Value = obj.retry_count;
                oleDbCommand.Parameters.Add(oleDbparamter);
            }
        }
        
        //----------------------------------------------------------------
        //텀 : ESB
        private void GetESBSPParamters(ref NIWOLEDBCommand oleDbCommand, BaseObj qryObj)
        {
            // Builds the thirteen parameters for an ARBInfo record; any other object type adds
            // nothing.
            ARBInfo obj = qryObj as ARBInfo;

            if (obj != null)
            {
                OleDbParameter oleDbparamter;

                // ID is assigned without a cast, while UID on the next parameter is cast with
                // (int).
                oleDbparamter = new OleDbParameter("@ID", OleDbType.Integer);
                oleDbparamter.Value = obj.m_nID;
                oleDbCommand.Parameters.Add(oleDbparamter);

                oleDbparamter = new OleDbParameter("@UID", OleDbType.Integer);
                oleDbparamter.Value = (int)obj.m_nUID;
                oleDbCommand.Parameters.Add(oleDbparamter);


                oleDbparamter = new OleDbParameter("@OID", OleDbType.Integer);
                oleDbparamter.Value = obj.m_nOID;
                oleDbCommand.Parameters.Add(oleDbparamter);

                // DisConnTime and ReConnTime are date parameters, while ReConnT further down is a
                // separate integer parameter.
                oleDbparamter = new OleDbParameter("@DisConnTime", OleDbType.Date);
                oleDbparamter.Value = obj.m_tDisConnTime;
                oleDbCommand.Parameters.Add(oleDbparamter);

                oleDbparamter = new OleDbParameter("@ReConnTime", OleDbType.Date);
                oleDbparamter.Value = obj.m_tReConnTime;
                oleDbCommand.Parameters.Add(oleDbparamter);

                oleDbparamter = new OleDbParameter("@CameraStatus", OleDbType.Integer);
                oleDbparamter.Value = obj.m_nCameraStatus;
                oleDbCommand.Parameters.Add(oleDbparamter);

                oleDbparamter = new OleDbParameter("@ProcStatus", OleDbType.Integer);
                oleDbparamter.Value = obj.m_nProcStatus;
                oleDbCommand.Parameters.Add(oleDbparamter);


                oleDbparamter = new OleDbParameter("@ExcepStatus", OleDbType.Integer);
                oleDbparamter.Value = obj.m_nExcepStatus;
                oleDbCommand.Parameters.Add(oleDbparamter);

                oleDbparamter = new OleDbParameter("@VideoSourceUID", OleDbType.Integer);
                oleDbparamter.Value = obj.m_nVideoSourceUID;
                oleDbCommand.Parameters.Add(oleDbparamter);

                oleDbparamter = new OleDbParameter("@ReConnT", OleDbType.Integer);
                oleDbparamter.Value = obj.m_nReConnT;
                oleDbCommand.Parameters.Add(oleDbparamter);

                oleDbparamter = new OleDbParameter("@TrackID", OleDbType.Integer);
                oleDbparamter.Value = obj.m_nTrackID;
                oleDbCommand.Parameters.Add(oleDbparamter);

                // Each boolean is sent as the integer 1 for true or 0 for false, so IsDSTOn = true
                // arrives as 1.
                oleDbparamter = new OleDbParameter("@IsDSTOn", OleDbType.Integer);
                oleDbparamter.Value = obj.m_bIsDSTOn ? 1 : 0;
                oleDbCommand.Parameters.Add(oleDbparamter);

                // IsDSTOverlap uses the same 1/0 mapping as IsDSTOn and is the last parameter of
                // this set.
                oleDbparamter = new OleDbParameter("@IsDSTOverlap", OleDbType.Integer);
                oleDbparamter.Value = obj.m_bIsDSTOverlap ? 1 : 0;
                oleDbCommand.Parameters.Add(oleDbparamter);

              
            }

        }


        //-------------------------------------------------------------
        //텀 : Bookmark

        private void GetBookmarkSPParamters(ref NIWOLEDBCommand oleDbCommand, BaseObj qryObj, QUERY_MODE mode)
        {
            // The parameter set depends on mode as well as on the object type.
            Bookmark obj = qryObj as Bookmark;

            if (obj != null)
            {
                // ADD sends nine parameters, from UID to LockingFlag. UPDATE sends only UID and
                // Description. Any other QUERY_MODE adds no parameters.
                if (mode == QUERY_MODE.ADD)
                {
                    OleDbParameter oleDbparamter;

                    oleDbparamter = new OleDbParameter("@UID", OleDbType.Integer);
                    oleDbparamter.Value = (int)obj.m_nUID;
                    oleDbCommand.Parameters.Add(oleDbparamter);

                    oleDbparamter = new OleDbParameter("@CameraUID", OleDbType.Integer);
                    oleDbparamter.Value = (int)obj.m_nCameraUID;
                    oleDbCommand.Parameters.Add(oleDbparamter);


                    // The camera OID is sent as a VarChar of size 20, the same size used by the
                    // OID-change builder below.
                    oleDbparamter = new OleDbParameter("@CameraOID", OleDbType.VarChar, 20);
                    oleDbparamter.Value = obj.m_strCameraOID;
                    oleDbCommand.Parameters.Add(oleDbparamter);

                    // StartTime, EndTime and CreatedDate are cast to int and sent as Integer
                    // parameters, not as Date parameters.
                    oleDbparamter = new OleDbParameter("@StartTime", OleDbType.Integer);
                    oleDbparamter.Value = (int)obj.m_nStartTime;
                    oleDbCommand.Parameters.Add(oleDbparamter);

                    oleDbparamter = new OleDbParameter("@EndTime", OleDbType.Integer);
                    oleDbparamter.Value = (int)obj.m_nEndTime;

                    oleDbCommand.Parameters.Add(oleDbparamter);

                    // Description is declared as a VarChar of size 50; the UPDATE branch declares
                    // it the same way.
                    oleDbparamter = new OleDbParameter("@Description", OleDbType.VarChar, 50);
                    oleDbparamter.Value = obj.m_strDescription;
                    oleDbCommand.Parameters.Add(oleDbparamter);


                    oleDbparamter = new OleDbParameter("@CreatedDate", OleDbType.Integer);
                    oleDbparamter.Value = (int)obj.m_nCreatedDate;
                    oleDbCommand.Parameters.Add(oleDbparamter);



                    // OverlapTrackID has no cast, unlike the other numeric bookmark fields.
                    oleDbparamter = new OleDbParameter("@OverlapTrackID", OleDbType.Integer);
                    oleDbparamter.Value = obj.m_nOverlapTrackID;
                    oleDbCommand.Parameters.Add(oleDbparamter);


                    oleDbparamter = new OleDbParameter("@LockingFlag", OleDbType.Integer);
                    oleDbparamter.Value = (int)obj.m_nLockingFlag;
                    oleDbCommand.Parameters.Add(oleDbparamter);
                }
                else if (mode == QUERY_MODE.UPDATE)
                {
                    // For UPDATE only the UID, which picks the row, and the new Description are
                    // bound; the other bookmark fields are not sent.
                    OleDbParameter oleDbparamter;

                    oleDbparamter = new OleDbParameter("@UID", OleDbType.Integer);
                    oleDbparamter.Value = (int)obj.m_nUID;
                    oleDbCommand.Parameters.Add(oleDbparamter);

                    oleDbparamter = new OleDbParameter("@Description", OleDbType.VarChar, 50);
                    oleDbparamter.Value = obj.m_strDescription;
                    oleDbCommand.Parameters.Add(oleDbparamter);
                }
            }

        }

        //-------------------------------------------------------------
        //텀 : UpdateBookmarkCameraOID

        private void GetUpdateBookmarkCameraOIDSPParamters(ref NIWOLEDBCommand oleDbCommand, BaseObj qryObj)
        {
            // Expects a RequestObj whose m_lstData holds the bookmark before the change at index 0
            // and the bookmark after the change at index 1.
            RequestObj obj = qryObj as RequestObj;

            if (obj != null)
            {
                // Both entries have to exist and both have to be Bookmark instances, because their
                // m_strCameraOID fields are read right away with no null check.
                Bookmark oldBookmark = obj.m_lstData[0] as Bookmark;

                Bookmark newBookmark = obj.m_lstData[1] as Bookmark;

                String oldCameraOID = oldBookmark.m_strCameraOID;

                String newCameraOID = newBookmark.m_strCameraOID;

                OleDbParameter oleDbparamter;

                // The old OID comes first and the new OID second; as VarChar parameters of size 20
                // they match the size used for bookmarks.
                oleDbparamter = new OleDbParameter("@OldCameraOID", OleDbType.VarChar, 20);
                oleDbparamter.Value = oldCameraOID;
                oleDbCommand.Parameters.Add(oleDbparamter);

                oleDbparamter = new OleDbParameter("@NewCameraOID", OleDbType.VarChar, 20);
                oleDbparamter.Value = newCameraOID;
                oleDbCommand.Parameters.Add(oleDbparamter);

                // The camera UID is taken only from the new bookmark; the old bookmark gives only
                // its OID.
                oleDbparamter = new OleDbParameter("@NewCameraUID", OleDbType.Integer);
                oleDbparamter.Value = (int)newBookmark.m_nCameraUID;
                oleDbCommand.Parameters.Add(oleDbparamter);
            }

        }

        //-------------------------------------------------------------
        //텀 : ArchivingSchedule

        private void GetArchivingScheduleSPParamters(ref NIWOLEDBCommand oleDbCommand, BaseObj qryObj)
        {
            // Binds two parameters for an ArchivingSchedule: its UID and its overwrite flag.
            ArchivingSchedule obj = qryObj as ArchivingSchedule;

            if (obj != null)
            {
                OleDbParameter oleDbparamter;


                oleDbparamter = new OleDbParameter("@UID", OleDbType.Integer);
                oleDbparamter.Value = (int)obj.m_nUID;
                oleDbCommand.Parameters.Add(oleDbparamter);

                oleDbparamter = new OleDbParameter("@OverWriteFlag", OleDbType.Integer);
                // The boolean flag is turned into an integer, so true becomes 1 and false becomes
                // 0.
                if (obj.m_ArchivingOverWriteFlag)
                {
                    oleDbparamter.Value = 1;
                }
                else
                {
                    oleDbparamter.Value = 0;
                }
                oleDbCommand.Parameters.Add(oleDbparamter);
            }

        }

        //-------------------------------------------------------------
        //텀 : ArchivingTask

        private void GetArchivingTaskSPParamters(ref NIWOLEDBCommand oleDbCommand, BaseObj qryObj)
        {
            // Binds six parameters for an ArchivingTask, in the order UID, TargetDisk, Type,
            // Encrypt, Period, Priority.
            ArchivingTask obj = qryObj as ArchivingTask;

            if (obj != null)
            {
                OleDbParameter oleDbparamter;

                oleDbparamter = new OleDbParameter("@UID", OleDbType.Integer);
                oleDbparamter.Value = (int)obj.m_nUID;
                oleDbCommand.Parameters.Add(oleDbparamter);

                oleDbparamter = new OleDbParameter("@TargetDisk", OleDbType.Integer);
                // TargetDisk and Type are cast with (int) so that they bind as Integer parameters.
                oleDbparamter.Value = (int)obj.m_ArchivingTargetDisk;
                oleDbCommand.Parameters.Add(oleDbparamter);

                oleDbparamter = new OleDbParameter("@Type", OleDbType.Integer);
                oleDbparamter.Value = (int)obj.m_ArchivingType;
                oleDbCommand.Parameters.Add(oleDbparamter);

                oleDbparamter = new OleDbParameter("@Encrypt", OleDbType.Integer);
                // Encrypt uses the same 1/0 mapping as the schedule's overwrite flag.
                if (obj.m_EncryptEnable)
                {
                    oleDbparamter.Value = 1;
                }
                else
                {
                    oleDbparamter.Value = 0;
                }
                oleDbCommand.Parameters.Add(oleDbparamter);

                oleDbparamter = new OleDbParameter("@Period", OleDbType.Integer);
                // Period is assigned without a cast, while Priority on the next parameter is cast
                // with (int).
                oleDbparamter.Value = obj.m_ArchivingPeriod;
                oleDbCommand.Parameters.Add(oleDbparamter);

                oleDbparamter = new OleDbParameter("@Priority", OleDbType.Integer);
                oleDbparamter.Value = (int)obj.m_Priority;
                oleDbCommand.Parameters.Add(oleDbparamter);
            }

        }

        /// <summary>
        /// Reads column i from the current row into dTime through the ref argument and labels the
        /// value as UTC.
        /// </summary>
        private void GetUTCDateTime(ref DateTime dTime, int i, OleDbDataReader oleDbDataReader)
        {
            dTime = oleDbDataReader.GetDateTime(i);
            // SpecifyKind changes only the Kind label and leaves the clock value alone: a stored
            // 09:00 stays 09:00, now marked Utc, so a later ToLocalTime call will shift it by the
            // machine's offset.
            dTime = System.DateTime.SpecifyKind(dTime, System.DateTimeKind.Utc);
        }

        /// <summary>
        /// Works like GetUTCDateTime, but marks the value read from column i as Local time.
        /// </summary>
        private void GetLocalDateTime(ref DateTime dTime, int i, OleDbDataReader oleDbDataReader)
        {
            dTime = oleDbDataReader.GetDateTime(i);
            // The value is not converted: a stored 09:00 stays 09:00 marked Local, so a later
            // ToUniversalTime call will apply the machine's offset to it.
            dTime = System.DateTime.SpecifyKind(dTime, System.DateTimeKind.Local);
        }
    }
}
