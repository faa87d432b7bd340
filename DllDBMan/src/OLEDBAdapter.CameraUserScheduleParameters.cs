/*
 * Turns domain objects (cameras, alarm inputs and outputs, video streams, users, user-group camera
 * links, schedules and schedule lines) into OLE DB parameter lists for stored-procedure commands.
 * Each method casts the generic BaseObj to the one type it handles. When the cast succeeds, it
 * appends one OleDbParameter per column to the command the caller passes in; for a null object or
 * another type it adds nothing. The methods share no state: they only read the object and add to
 * the command's Parameters collection, so the caller creates the command, picks the matching
 * method and runs the command afterwards. The order of the Add calls is the order in which the
 * command receives the parameters.
 */
using System;
using System.Data.OleDb;

using CommonLib;
using CommonLib.Units;

using MSLib;

using CommonLib.Control;

namespace DllDBMan
{
    partial class OLEDBAdapter : ADOManager
    {

        #region OLEDBCommand Parameter Mapping Area

        /// <summary>
        /// Builds the full camera parameter set from the camera and from its m_Record and m_Archive
        /// members. The command is passed by ref, but only its Parameters collection is changed and
        /// the reference is never reassigned. New parameters are appended after any the command
        /// already holds.
        /// </summary>
        private void GetCameraSPParamters(ref NIWOLEDBCommand oleDbCommand, BaseObj qryObj)
        {
            // The as cast gives null for a null or non-Camera object, and the guard below then
            // leaves the command untouched, so a wrong object type raises no exception here and
            // adds no parameters.
            Camera cam = qryObj as Camera;

            if (cam != null)
            {
                // The explicit int cast fixes the CLR type handed to the Integer parameter; every
                // UID and parent ID in this file is bound the same way.
                OleDbParameter pmUID = new OleDbParameter("@UID", OleDbType.Integer);
                pmUID.Value = (int)cam.m_nUID;
                oleDbCommand.Parameters.Add(pmUID);

                OleDbParameter pmOID = new OleDbParameter("@OID", OleDbType.VarChar, 20);
                // The byte-form OID is turned into text by NVRUtil, written into this local string
                // that starts empty and is passed by ref; the parameter declares a VarChar size of
                // 20.
                string strOID = "";
                NVRUtil.ConvertbyteOIDTostrOID(ref strOID, cam.m_byteOID);
                pmOID.Value = strOID;
                oleDbCommand.Parameters.Add(pmOID);

                OleDbParameter pmUnitCap = new OleDbParameter("@UnitCap", OleDbType.VarChar, 32);
                // The capability value is widened to long and sent as its decimal text, so 5
                // becomes "5". No long needs more than 20 characters with its sign, which is
                // within the declared size of 32.
                pmUnitCap.Value = ((long)cam.m_nUnitCap).ToString();
                oleDbCommand.Parameters.Add(pmUnitCap);

                OleDbParameter pmPtzCap = new OleDbParameter("@PtzCap", OleDbType.Integer);
                pmPtzCap.Value = cam.m_nPtzCap;
                oleDbCommand.Parameters.Add(pmPtzCap);

                // The playback, speed and slow-speed capabilities, unlike UnitCap, are bound to
                // Integer parameters as they are.
                OleDbParameter pmPlayCap = new OleDbParameter("@PlayCap", OleDbType.Integer);
                pmPlayCap.Value = cam.m_nPlayCap;
                oleDbCommand.Parameters.Add(pmPlayCap);

                OleDbParameter pmSpeedCap = new OleDbParameter("@SpeedCap", OleDbType.Integer);
                pmSpeedCap.Value = cam.m_nSpeedCap;
                oleDbCommand.Parameters.Add(pmSpeedCap);

                OleDbParameter pmSpeedSlowCap = new OleDbParameter("@SpeedSlowCap", OleDbType.Integer);
                pmSpeedSlowCap.Value = cam.m_nSpeedSlowCap;
                oleDbCommand.Parameters.Add(pmSpeedSlowCap);

                OleDbParameter pmVideoOn = new OleDbParameter("@VideoOn", OleDbType.Integer);
                // The video, audio and covert fields are assigned straight to Integer parameters,
                // with no conversion in this method.
                pmVideoOn.Value = cam.m_bVideoOn;
                oleDbCommand.Parameters.Add(pmVideoOn);

                OleDbParameter pmAudioOn = new OleDbParameter("@AudioOn", OleDbType.Integer);
                pmAudioOn.Value = cam.m_bAudioOn;
                oleDbCommand.Parameters.Add(pmAudioOn);

                OleDbParameter pmCovertOn = new OleDbParameter("@CovertOn", OleDbType.Integer);
                pmCovertOn.Value = cam.m_bCovert;
                oleDbCommand.Parameters.Add(pmCovertOn);

                // Record
                OleDbParameter pmScheduleUID = new OleDbParameter("@ScheduleUID", OleDbType.Integer);
                // From here many values come from cam.m_Record, which is dereferenced without a
                // null check. The camera must carry a non-null m_Record (and, further down,
                // m_Archive), or a NullReferenceException leaves the method with the earlier
                // parameters already added.
                pmScheduleUID.Value = cam.m_Record.m_nScheduleUID;
                oleDbCommand.Parameters.Add(pmScheduleUID);

                OleDbParameter pmRecType = new OleDbParameter("@RecType", OleDbType.Integer);
                pmRecType.Value = cam.m_Record.m_nRecType;
                oleDbCommand.Parameters.Add(pmRecType);

                OleDbParameter pmMotionPreRecTime = new OleDbParameter("@MotionPreRecTime", OleDbType.Integer);
                pmMotionPreRecTime.Value = cam.m_Record.m_nMotionPreRecTime;
                oleDbCommand.Parameters.Add(pmMotionPreRecTime);

                OleDbParameter pmMotionPostRecTime = new OleDbParameter("@MotionPostRecTime", OleDbType.Integer);
                pmMotionPostRecTime.Value = cam.m_Record.m_nMotionPostRecTime;
                oleDbCommand.Parameters.Add(pmMotionPostRecTime);

                OleDbParameter pmAlarmPreRecTime = new OleDbParameter("@AlarmPreRecTime", OleDbType.Integer);
                pmAlarmPreRecTime.Value = cam.m_Record.m_nAlarmPreRecTime;
                oleDbCommand.Parameters.Add(pmAlarmPreRecTime);

                OleDbParameter pmAlarmPostRecTime = new OleDbParameter("@AlarmPostRecTime", OleDbType.Integer);
                pmAlarmPostRecTime.Value = cam.m_Record.m_nAlarmPostRecTime;
                oleDbCommand.Parameters.Add(pmAlarmPostRecTime);


                // Video loss sends only a pre-record time here, while the motion, alarm, IV and
                // audio groups each send a pre-record and a post-record time.
                OleDbParameter pmVlossPreRecTime = new OleDbParameter("@VlossPreRecTime", OleDbType.Integer);
                pmVlossPreRecTime.Value = cam.m_Record.m_nVlossPreRecTime;
                oleDbCommand.Parameters.Add(pmVlossPreRecTime);

                OleDbParameter pmIVPreRecTime = new OleDbParameter("@IVPreRecTime", OleDbType.Integer);
                pmIVPreRecTime.Value = cam.m_Record.m_nIVPreRecTime;
                oleDbCommand.Parameters.Add(pmIVPreRecTime);

                OleDbParameter pmIVPostRecTime = new OleDbParameter("@IVPostRecTime", OleDbType.Integer);
                pmIVPostRecTime.Value = cam.m_Record.m_nIVPostRecTime;
                oleDbCommand.Parameters.Add(pmIVPostRecTime);

                OleDbParameter pmEventDuration = new OleDbParameter("@EventDuration", OleDbType.Integer);
                // The event duration and the video-source fields below are read from the camera
                // itself, not from m_Record.
                pmEventDuration.Value = cam.m_nEventDuration;
                oleDbCommand.Parameters.Add(pmEventDuration);

                OleDbParameter pmVideoSourceCount = new OleDbParameter("@VideoSourceCount", OleDbType.Integer);
                pmVideoSourceCount.Value = cam.m_nVideoSourceCount;
                oleDbCommand.Parameters.Add(pmVideoSourceCount);

                OleDbParameter pmLiveVideoSource = new OleDbParameter("@LiveVideoSource", OleDbType.Integer);
                // Each video source is sent as a pair, the source value followed by its UID; the
                // live, record, second live, mobile and second record sources all use this
                // pattern.
                pmLiveVideoSource.Value = cam.m_LiveVideoSource;
                oleDbCommand.Parameters.Add(pmLiveVideoSource);

                OleDbParameter pmRecordVideoSource = new OleDbParameter("@RecordVideoSource", OleDbType.Integer);
                pmRecordVideoSource.Value = cam.m_RecordVideoSource;
                oleDbCommand.Parameters.Add(pmRecordVideoSource);

                OleDbParameter pmLiveVideoSourceUID = new OleDbParameter("@LiveVideoSourceUID", OleDbType.Integer);
                pmLiveVideoSourceUID.Value = cam.m_nLiveVideoSourceUID;
                oleDbCommand.Parameters.Add(pmLiveVideoSourceUID);

                OleDbParameter pmRecordVideoSourceUID = new OleDbParameter("@RecordVideoSourceUID", OleDbType.Integer);
                pmRecordVideoSourceUID.Value = cam.m_nRecordVideoSourceUID;
                oleDbCommand.Parameters.Add(pmRecordVideoSourceUID);

                OleDbParameter pmNormalCamResolution = new OleDbParameter("@NormalCamResolution", OleDbType.Integer);
                pmNormalCamResolution.Value = cam.m_NormalCamResolution;
                oleDbCommand.Parameters.Add(pmNormalCamResolution);

                OleDbParameter pmNormalCamQuality = new OleDbParameter("@NormalCamQuality", OleDbType.Integer);
                pmNormalCamQuality.Value = cam.m_NormalCamQuality;
                oleDbCommand.Parameters.Add(pmNormalCamQuality);

                OleDbParameter pmNormalCamFrameRate = new OleDbParameter("@NormalCamFrameRate", OleDbType.Integer);
                pmNormalCamFrameRate.Value = cam.m_NormalCamFrameRate;
                oleDbCommand.Parameters.Add(pmNormalCamFrameRate);

                // These capability values go through Convert.ToString, and the VarChar size is set
                // to the length of that same text, so the declared size matches the value exactly.
                // For example, a value of 1234 gives "1234" and a size of 4. GetVideoSPParamters
                // sends caps with the same names as Integer instead.
                OleDbParameter pmResolutionCap = new OleDbParameter("@ResolutionCap", OleDbType.VarChar, Convert.ToString(cam.m_nResolutionCap).Length);
                pmResolutionCap.Value = Convert.ToString(cam.m_nResolutionCap);
                oleDbCommand.Parameters.Add(pmResolutionCap);

                OleDbParameter pmFrameRateCap = new OleDbParameter("@FrameRateCap", OleDbType.VarChar, Convert.ToString(cam.m_nFrameRateCap).Length);
                pmFrameRateCap.Value = Convert.ToString(cam.m_nFrameRateCap);
                oleDbCommand.Parameters.Add(pmFrameRateCap);

                OleDbParameter pmQualityCap = new OleDbParameter("@QualityCap", OleDbType.VarChar, Convert.ToString(cam.m_nQualityCap).Length);
                pmQualityCap.Value = Convert.ToString(cam.m_nQualityCap);
                oleDbCommand.Parameters.Add(pmQualityCap);

                OleDbParameter pmNormalRecFPS = new OleDbParameter("@NormalRecFPS", OleDbType.Integer);
                // The normal, event and max recording settings come as FPS and frame-type pairs,
                // all read from m_Record.
                pmNormalRecFPS.Value = cam.m_Record.m_NormalRecFPS;
                oleDbCommand.Parameters.Add(pmNormalRecFPS);

                OleDbParameter pmNormalRecFrameType = new OleDbParameter("@NormalRecFrameType", OleDbType.Integer);
                pmNormalRecFrameType.Value = cam.m_Record.m_NormalRecFrameType;
                oleDbCommand.Parameters.Add(pmNormalRecFrameType);

                OleDbParameter pmEventRecFPS = new OleDbParameter("@EventRecFPS", OleDbType.Integer);
                pmEventRecFPS.Value = cam.m_Record.m_EventRecFPS;
                oleDbCommand.Parameters.Add(pmEventRecFPS);

                OleDbParameter pmEventRecFrameType = new OleDbParameter("@EventRecFrameType", OleDbType.Integer);
                pmEventRecFrameType.Value = cam.m_Record.m_EventRecFrameType;
                oleDbCommand.Parameters.Add(pmEventRecFrameType);

                OleDbParameter pmNormalMaxRecFPS = new OleDbParameter("@NormalMaxRecFPS", OleDbType.Integer);
                pmNormalMaxRecFPS.Value = cam.m_Record.m_NormalMaxRecFPS;
                oleDbCommand.Parameters.Add(pmNormalMaxRecFPS);

                OleDbParameter pmNormalMaxRecFrameType = new OleDbParameter("@NormalMaxRecFrameType", OleDbType.Integer);
                pmNormalMaxRecFrameType.Value = cam.m_Record.m_NormalMaxRecFrameType;
                oleDbCommand.Parameters.Add(pmNormalMaxRecFrameType);

                OleDbParameter pmEventMaxRecFPS = new OleDbParameter("@EventMaxRecFPS", OleDbType.Integer);
                pmEventMaxRecFPS.Value = cam.m_Record.m_EventMaxRecFPS;
                oleDbCommand.Parameters.Add(pmEventMaxRecFPS);

                OleDbParameter pmEventMaxRecFrameType = new OleDbParameter("@EventMaxRecFrameType", OleDbType.Integer);
                pmEventMaxRecFrameType.Value = cam.m_Record.m_EventMaxRecFrameType;
                oleDbCommand.Parameters.Add(pmEventMaxRecFrameType);

                // The value is m_Record.m_RecDisk, but the name given to the parameter is "@Disk".
                OleDbParameter pmRecDisk = new OleDbParameter("@Disk", OleDbType.Integer);
                pmRecDisk.Value = cam.m_Record.m_RecDisk;
                oleDbCommand.Parameters.Add(pmRecDisk);

                OleDbParameter pmActivationOn = new OleDbParameter("@IsActivation", OleDbType.Integer);
                // The activation flag and index go out under the same parameter names that
                // GetAlarmOutSPParamters uses.
                pmActivationOn.Value = cam.m_bActivated;
                oleDbCommand.Parameters.Add(pmActivationOn);

                OleDbParameter pmActivationIndex = new OleDbParameter("@ActivationIndex", OleDbType.Integer);
                pmActivationIndex.Value = cam.m_nActivationIndex;
                oleDbCommand.Parameters.Add(pmActivationIndex);

                OleDbParameter pmScheduleRemoteBackupUID = new OleDbParameter("@ScheduleRemoteBackupUID", OleDbType.Integer);
                pmScheduleRemoteBackupUID.Value = cam.m_nScheduleRemoteBackupUID;
                oleDbCommand.Parameters.Add(pmScheduleRemoteBackupUID);

                // The remote OID gets the same byte-to-text conversion and 20-character size as
                // the camera's own OID.
                OleDbParameter pmRemoteOID = new OleDbParameter("@RemoteOID", OleDbType.VarChar, 20);
                string strRemoteOID = "";
                NVRUtil.ConvertbyteOIDTostrOID(ref strRemoteOID, cam.m_byteRemoteOID);
                pmRemoteOID.Value = strRemoteOID;
                oleDbCommand.Parameters.Add(pmRemoteOID);

                OleDbParameter pmRemoteName = new OleDbParameter("@RemoteName", OleDbType.VarChar, 64);
                // The remote name and model strings are bound as they are, with declared sizes of
                // 64 and 50.
                pmRemoteName.Value = cam.m_strRemoteName;
                oleDbCommand.Parameters.Add(pmRemoteName);

                OleDbParameter pmRemoteModel = new OleDbParameter("@RemoteModel", OleDbType.VarChar, 50);
                pmRemoteModel.Value = cam.m_strRemoteModel;
                oleDbCommand.Parameters.Add(pmRemoteModel);

                OleDbParameter pmLiveVideoSource2 = new OleDbParameter("@LiveVideoSource2", OleDbType.Integer);
                // The second live source follows the same value-plus-UID pair as the first.
                pmLiveVideoSource2.Value = cam.m_LiveVideoSource2;
                oleDbCommand.Parameters.Add(pmLiveVideoSource2);

                OleDbParameter pmLiveVideoSource2UID = new OleDbParameter("@LiveVideoSource2UID", OleDbType.Integer);
                pmLiveVideoSource2UID.Value = cam.m_nLiveVideoSource2UID;
                oleDbCommand.Parameters.Add(pmLiveVideoSource2UID);

                OleDbParameter pmAutoRemoveDay = new OleDbParameter("@AutoRemoveDay", OleDbType.Integer);
                // The auto-remove day and the audio pre- and post-record times come from m_Record,
                // while the audio recording flag next to them comes from the camera.
                pmAutoRemoveDay.Value = cam.m_Record.m_nAutoRemoveDay;
                oleDbCommand.Parameters.Add(pmAutoRemoveDay);

                OleDbParameter pmAudioRecOn = new OleDbParameter("@AudioRecOn", OleDbType.Integer);
                pmAudioRecOn.Value = cam.m_bAudioRecOn;
                oleDbCommand.Parameters.Add(pmAudioRecOn);

                OleDbParameter pmAudioPreRecTime = new OleDbParameter("@AudioPreRecTime", OleDbType.Integer);
                pmAudioPreRecTime.Value = cam.m_Record.m_nAudioPreRecTime;
                oleDbCommand.Parameters.Add(pmAudioPreRecTime);

                OleDbParameter pmAudioPostRecTime = new OleDbParameter("@AudioPostRecTime", OleDbType.Integer);
                pmAudioPostRecTime.Value = cam.m_Record.m_nAudioPostRecTime;
                oleDbCommand.Parameters.Add(pmAudioPostRecTime);

                OleDbParameter pmRemovedScheduleUID = new OleDbParameter("@RemovedScheduleUID", OleDbType.Integer);
                // The removed schedule UID and removed recording disk sit beside the current
                // ScheduleUID and disk, and are also read from m_Record.
                pmRemovedScheduleUID.Value = cam.m_Record.m_nRemovedScheduleUID;
                oleDbCommand.Parameters.Add(pmRemovedScheduleUID);

                OleDbParameter pmRemovedRecDisk = new OleDbParameter("@RemovedRecDisk", OleDbType.Integer);
                pmRemovedRecDisk.Value = cam.m_Record.m_RemovedRecDisk;
                oleDbCommand.Parameters.Add(pmRemovedRecDisk);

                OleDbParameter pmArchiveDisk = new OleDbParameter("@ArchiveDisk", OleDbType.Integer);
                // This is the only value taken from m_Archive, which is also dereferenced without
                // a null check.
                pmArchiveDisk.Value = cam.m_Archive.m_ArchiveDisk;
                oleDbCommand.Parameters.Add(pmArchiveDisk);

                OleDbParameter pmAutoRecoveryBackupOn = new OleDbParameter("@AutoRecoveryBackupOn", OleDbType.Integer);
                // The remaining flags and sources through the end of the list are read from the
                // camera itself.
                pmAutoRecoveryBackupOn.Value = cam.m_bAutoRecoveryBackupOn;
                oleDbCommand.Parameters.Add(pmAutoRecoveryBackupOn);

                OleDbParameter pmMobileVideoSource = new OleDbParameter("@MobileVideoSource", OleDbType.Integer);
                pmMobileVideoSource.Value = cam.m_MobileVideoSource;
                oleDbCommand.Parameters.Add(pmMobileVideoSource);

                OleDbParameter pmMobileVideoSourceUID = new OleDbParameter("@MobileVideoSourceUID", OleDbType.Integer);
                pmMobileVideoSourceUID.Value = cam.m_nMobileVideoSourceUID;
                oleDbCommand.Parameters.Add(pmMobileVideoSourceUID);

                OleDbParameter pmRecEncryptOn = new OleDbParameter("@RecEncryptOn", OleDbType.Integer);
                pmRecEncryptOn.Value = cam.m_bRecEncryptOn;
                oleDbCommand.Parameters.Add(pmRecEncryptOn);

                OleDbParameter pmRecordVideoSource2 = new OleDbParameter("@RecordVideoSource2", OleDbType.Integer);
                pmRecordVideoSource2.Value = cam.m_RecordVideoSource2;
                oleDbCommand.Parameters.Add(pmRecordVideoSource2);

                OleDbParameter pmRecordVideoSource2UID = new OleDbParameter("@RecordVideoSource2UID", OleDbType.Integer);
                pmRecordVideoSource2UID.Value = cam.m_nRecordVideoSource2UID;
                oleDbCommand.Parameters.Add(pmRecordVideoSource2UID);

                OleDbParameter pmEventRecordingProfile = new OleDbParameter("@EventRecordingProfile", OleDbType.Integer);
                // The field m_nEventRecordingProfileOn is bound to "@EventRecordingProfile"; as
                // the last Add, it closes the camera list.
                pmEventRecordingProfile.Value = cam.m_nEventRecordingProfileOn;
                oleDbCommand.Parameters.Add(pmEventRecordingProfile);
            }
        }

        /// <summary>
        /// Builds the two keys of a camera-to-alarm-input link: the alarm input's m_nParentLID is
        /// bound as the camera UID and its own UID as the alarm-input UID.
        /// </summary>
        private void GetCameraAlarmInSPParamters(ref NIWOLEDBCommand oleDbCommand, BaseObj qryObj)
        {
            AlarmIn ai = qryObj as AlarmIn;
            if (ai != null)
            {
                OleDbParameter pmCameraUID = new OleDbParameter("@CameraUID", OleDbType.Integer);
                // The parent ID is what identifies the camera here, so it has to hold the owning
                // camera's UID when this runs.
                pmCameraUID.Value = (int)ai.m_nParentLID;
                oleDbCommand.Parameters.Add(pmCameraUID);

                OleDbParameter pmAlarmInUID = new OleDbParameter("@AlarmInUID", OleDbType.Integer);
                pmAlarmInUID.Value = (int)ai.m_nUID;
                oleDbCommand.Parameters.Add(pmAlarmInUID);
            }
        }

        /// <summary>
        /// Alarm inputs share the UID, OID and UnitCap columns with cameras and outputs, converted
        /// the same way, and add only a preset value.
        /// </summary>
        private void GetAlarmInSPParamters(ref NIWOLEDBCommand oleDbCommand, BaseObj qryObj)
        {
            AlarmIn ai = qryObj as AlarmIn;
            if (ai != null)
            {
                OleDbParameter pmUID = new OleDbParameter("@UID", OleDbType.Integer);
                pmUID.Value = (int)ai.m_nUID;
                oleDbCommand.Parameters.Add(pmUID);

                OleDbParameter pmOID = new OleDbParameter("@OID", OleDbType.VarChar, 20);
                string strOID = "";
                NVRUtil.ConvertbyteOIDTostrOID(ref strOID, ai.m_byteOID);
                pmOID.Value = strOID;
                oleDbCommand.Parameters.Add(pmOID);

                OleDbParameter pmUnitCap = new OleDbParameter("@UnitCap", OleDbType.VarChar, 32);
                // Uses the same long-to-decimal-text conversion as the camera method, within the
                // same size of 32.
                pmUnitCap.Value = ((long)ai.m_nUnitCap).ToString();
                oleDbCommand.Parameters.Add(pmUnitCap);

                OleDbParameter pmPreset = new OleDbParameter("@Preset", OleDbType.Integer);
                pmPreset.Value = ai.m_nPreset;
                oleDbCommand.Parameters.Add(pmPreset);
            }
        }

        /// <summary>
        /// Alarm outputs send the shared UID, OID and UnitCap trio, then an event status and the
        /// same activation flag and index as cameras.
        /// </summary>
        private void GetAlarmOutSPParamters(ref NIWOLEDBCommand oleDbCommand, BaseObj qryObj)
        {
            AlarmOut ao = qryObj as AlarmOut;
            if (ao != null)
            {
                OleDbParameter pmUID = new OleDbParameter("@UID", OleDbType.Integer);
                pmUID.Value = (int)ao.m_nUID;
                oleDbCommand.Parameters.Add(pmUID);

                OleDbParameter pmOID = new OleDbParameter("@OID", OleDbType.VarChar, 20);
                string strOID = "";
                NVRUtil.ConvertbyteOIDTostrOID(ref strOID, ao.m_byteOID);
                pmOID.Value = strOID;
                oleDbCommand.Parameters.Add(pmOID);

                OleDbParameter pmUnitCap = new OleDbParameter("@UnitCap", OleDbType.VarChar, 32);
                pmUnitCap.Value = ((long)ao.m_nUnitCap).ToString();
                oleDbCommand.Parameters.Add(pmUnitCap);

                OleDbParameter pmEventStatus = new OleDbParameter("@EventStatus", OleDbType.Integer);
                pmEventStatus.Value = ao.m_nEventStatus;
                oleDbCommand.Parameters.Add(pmEventStatus);

                OleDbParameter pmActivationOn = new OleDbParameter("@IsActivation", OleDbType.Integer);
                pmActivationOn.Value = ao.m_bActivated;
                oleDbCommand.Parameters.Add(pmActivationOn);

                OleDbParameter pmActivationIndex = new OleDbParameter("@ActivationIndex", OleDbType.Integer);
                pmActivationIndex.Value = ao.m_nActivationIndex;
                oleDbCommand.Parameters.Add(pmActivationIndex);
            }
        }

        /// <summary>
        /// Video streams send the shared UID, OID and UnitCap trio, three capability values, a
        /// profile token, and a sensor width and height taken from the currently selected codec.
        /// </summary>
        private void GetVideoSPParamters(ref NIWOLEDBCommand oleDbCommand, BaseObj qryObj)
        {
            Video v = qryObj as Video;

            if (v != null)
            {
                OleDbParameter pmUID = new OleDbParameter("@UID", OleDbType.Integer);
                pmUID.Value = (int)v.m_nUID;
                oleDbCommand.Parameters.Add(pmUID);

                OleDbParameter pmOID = new OleDbParameter("@OID", OleDbType.VarChar, 20);
                string strOID = "";
                NVRUtil.ConvertbyteOIDTostrOID(ref strOID, v.m_byteOID);
                pmOID.Value = strOID;
                oleDbCommand.Parameters.Add(pmOID);

                OleDbParameter pmUnitCap = new OleDbParameter("@UnitCap", OleDbType.VarChar, 32);
                pmUnitCap.Value = ((long)v.m_nUnitCap).ToString();
                oleDbCommand.Parameters.Add(pmUnitCap);

                // Here the caps are Integer parameters holding the raw values, not text as in the
                // camera method.
                OleDbParameter pmResolutionCap = new OleDbParameter("@ResolutionCap", OleDbType.Integer);
                pmResolutionCap.Value = v.m_nResolutionCap;
                oleDbCommand.Parameters.Add(pmResolutionCap);

                OleDbParameter pmFrameRateCap = new OleDbParameter("@FrameRateCap", OleDbType.Integer);
                pmFrameRateCap.Value = v.m_nFrameRateCap;
                oleDbCommand.Parameters.Add(pmFrameRateCap);

                OleDbParameter pmQualityCap = new OleDbParameter("@QualityCap", OleDbType.Integer);
                pmQualityCap.Value = v.m_nQualityCap;
                oleDbCommand.Parameters.Add(pmQualityCap);

                OleDbParameter pmProfileToken = new OleDbParameter("@ProfileToken", OleDbType.VarChar, 64);
                // m_VideoGetInfo is dereferenced without a null check, here and in the codec test
                // below; the token has a declared size of 64.
                pmProfileToken.Value = v.m_VideoGetInfo.m_strProfileToken;
                oleDbCommand.Parameters.Add(pmProfileToken);

                // m_nCurrentCodecID is 1-based and counts as valid only from 1 up to the list's
                // count. With three codecs, an ID of 2 selects index 1, while an ID of 0 or 4, or
                // an empty list, goes to the else branch.
                if (v.m_VideoGetInfo.m_lstCodecInfo.Count > 0 && v.m_VideoGetInfo.m_nCurrentCodecID > 0 && v.m_VideoGetInfo.m_nCurrentCodecID <= v.m_VideoGetInfo.m_lstCodecInfo.Count)
                {
                    // Converts the 1-based ID to the zero-based list index.
                    int nCodec = v.m_VideoGetInfo.m_nCurrentCodecID - 1;

                    OleDbParameter pmSensorResolutionWidth = new OleDbParameter("@SensorResolutionWidth", OleDbType.Integer);
                    pmSensorResolutionWidth.Value = v.m_VideoGetInfo.m_lstCodecInfo[nCodec].m_SensorResolution.m_nWidth;
                    oleDbCommand.Parameters.Add(pmSensorResolutionWidth);

                    OleDbParameter pmSensorResolutionHeight = new OleDbParameter("@SensorResolutionHeight", OleDbType.Integer);
                    pmSensorResolutionHeight.Value = v.m_VideoGetInfo.m_lstCodecInfo[nCodec].m_SensorResolution.m_nHeight;
                    oleDbCommand.Parameters.Add(pmSensorResolutionHeight);
                }
                else
                {
                    // When no valid codec is selected, both sensor-resolution parameters are still
                    // added with 0, so the parameter count and order are the same on both
                    // branches.
                    OleDbParameter pmSensorResolutionWidth = new OleDbParameter("@SensorResolutionWidth", OleDbType.Integer);
                    pmSensorResolutionWidth.Value = 0;
                    oleDbCommand.Parameters.Add(pmSensorResolutionWidth);

                    OleDbParameter pmSensorResolutionHeight = new OleDbParameter("@SensorResolutionHeight", OleDbType.Integer);
                    pmSensorResolutionHeight.Value = 0;
                    oleDbCommand.Parameters.Add(pmSensorResolutionHeight);
                }
            }
        }

        /// <summary>
        /// The insert variant sends the user's type and declares FuncPermission as Integer. The
        /// update variant below leaves out the type and declares FuncPermission as BigInt, so the
        /// two build different parameter lists.
        /// </summary>
        private void GetInsertUserSPParamters(ref NIWOLEDBCommand oleDbCommand, BaseObj qryObj)
        {
            User u = qryObj as User;

            if (u != null)
            {
                OleDbParameter pmUID = new OleDbParameter("@UID", OleDbType.Integer);
                pmUID.Value = (int)u.m_nUID;
                oleDbCommand.Parameters.Add(pmUID);

                OleDbParameter pmType = new OleDbParameter("@Type", OleDbType.Integer);
                pmType.Value = u.m_nType;
                oleDbCommand.Parameters.Add(pmType);

                OleDbParameter pmPassword = new OleDbParameter("@Password", OleDbType.VarChar, 128);
                // m_strPassword is bound as it is held on the User object, with a declared size of
                // 128; phone and email get 32 and 64.
                pmPassword.Value = u.m_strPassword;
                oleDbCommand.Parameters.Add(pmPassword);

                OleDbParameter pmPhone = new OleDbParameter("@Phone", OleDbType.VarChar, 32);
                pmPhone.Value = u.m_strPhone;
                oleDbCommand.Parameters.Add(pmPhone);

                OleDbParameter pmEmail = new OleDbParameter("@Email", OleDbType.VarChar, 64);
                pmEmail.Value = u.m_strEmail;
                oleDbCommand.Parameters.Add(pmEmail);

                OleDbParameter pmFuncPermission = new OleDbParameter("@FuncPermission", OleDbType.Integer);
                pmFuncPermission.Value = u.m_nFuncPermission;
                oleDbCommand.Parameters.Add(pmFuncPermission);
            }
        }

        /// <summary>
        /// The update keys the row by UID and sends password, phone, email and permissions; the
        /// user type is not among its parameters.
        /// </summary>
        private void GetUpdateUserSPParamters(ref NIWOLEDBCommand oleDbCommand, BaseObj qryObj)
        {
            User u = qryObj as User;

            if (u != null)
            {
                OleDbParameter pmUID = new OleDbParameter("@UID", OleDbType.Integer);
                pmUID.Value = (int)u.m_nUID;
                oleDbCommand.Parameters.Add(pmUID);

                OleDbParameter pmPassword = new OleDbParameter("@Password", OleDbType.VarChar, 128);
                pmPassword.Value = u.m_strPassword;
                oleDbCommand.Parameters.Add(pmPassword);

                OleDbParameter pmPhone = new OleDbParameter("@Phone", OleDbType.VarChar, 32);
                pmPhone.Value = u.m_strPhone;
                oleDbCommand.Parameters.Add(pmPhone);

                OleDbParameter pmEmail = new OleDbParameter("@Email", OleDbType.VarChar, 64);
                pmEmail.Value = u.m_strEmail;
                oleDbCommand.Parameters.Add(pmEmail);

                // Binds the same field as the insert, but declares the parameter here as BigInt
                // rather than Integer.
                OleDbParameter pmFuncPermission = new OleDbParameter("@FuncPermission", OleDbType.BigInt);
                pmFuncPermission.Value = u.m_nFuncPermission;
                oleDbCommand.Parameters.Add(pmFuncPermission);
            }
        }

        /// <summary>
        /// Accepts any Unit and links one camera to one user group: the unit's parent ID is bound
        /// as the user-group UID and its own UID as the camera UID.
        /// </summary>
        private void GetInsertUserGroupCameraSPParamters(ref NIWOLEDBCommand oleDbCommand, BaseObj qryObj)
        {
            Unit u = qryObj as Unit;
            if (u != null)
            {
                OleDbParameter pmUserGroupUID = new OleDbParameter("@UserGroupUID", OleDbType.Integer);
                pmUserGroupUID.Value = (int)u.m_nParentLID;
                oleDbCommand.Parameters.Add(pmUserGroupUID);

                OleDbParameter pmCameraUID = new OleDbParameter("@CameraUID", OleDbType.Integer);
                pmCameraUID.Value = (int)u.m_nUID;
                oleDbCommand.Parameters.Add(pmCameraUID);
            }
        }

        /// <summary>
        /// A schedule is sent as its UID, its GUID text (declared size 64) and a revision number;
        /// its time lines have their own method below.
        /// </summary>
        private void GetScheduleSPParamters(ref NIWOLEDBCommand oleDbCommand, BaseObj qryObj)
        {
            ScheduleRecord sch = qryObj as ScheduleRecord;
            if (sch != null)
            {
                OleDbParameter pmUID = new OleDbParameter("@UID", OleDbType.Integer);
                pmUID.Value = (int)sch.m_nUID;
                oleDbCommand.Parameters.Add(pmUID);

                OleDbParameter pmGUID = new OleDbParameter("@GUID", OleDbType.VarChar, 64);
                pmGUID.Value = sch.m_strGUID;
                oleDbCommand.Parameters.Add(pmGUID);

                OleDbParameter pmRevisionNumber = new OleDbParameter("@RevisionNumber", OleDbType.Integer);
                pmRevisionNumber.Value = sch.m_nRevisionNumber;
                oleDbCommand.Parameters.Add(pmRevisionNumber);

            }
        }

        /// <summary>
        /// Each line points to its schedule through its parent ID, bound as ScheduleUID, and gives
        /// a day of week with start and end hour and minute. The values are passed unchanged, and
        /// this method does no range checks on day, hour or minute.
        /// </summary>
        private void GetInsertScheduleLineSPParamters(ref NIWOLEDBCommand oleDbCommand, BaseObj qryObj)
        {
            ScheduleLine sch = qryObj as ScheduleLine;
            if (sch != null)
            {
                OleDbParameter pmScheduleUID = new OleDbParameter("@ScheduleUID", OleDbType.Integer);
                pmScheduleUID.Value = (int)sch.m_nParentLID;
                oleDbCommand.Parameters.Add(pmScheduleUID);

                OleDbParameter pmDayOfWeek = new OleDbParameter("@DayOfWeek", OleDbType.Integer);
                pmDayOfWeek.Value = sch.m_nDayOfWeek;
                oleDbCommand.Parameters.Add(pmDayOfWeek);

                OleDbParameter pmStartHour = new OleDbParameter("@StartHour", OleDbType.Integer);
                pmStartHour.Value = sch.m_nStartHour;
                oleDbCommand.Parameters.Add(pmStartHour);

                OleDbParameter pmStartMin = new OleDbParameter("@StartMin", OleDbType.Integer);
                pmStartMin.Value = sch.m_nStartMin;
                oleDbCommand.Parameters.Add(pmStartMin);

                OleDbParameter pmEndHour = new OleDbParameter("@EndHour", OleDbType.Integer);
                pmEndHour.Value = sch.m_nEndHour;
                oleDbCommand.Parameters.Add(pmEndHour);

                OleDbParameter pmEndMin = new OleDbParameter("@EndMin", OleDbType.Integer);
                pmEndMin.Value = sch.m_nEndMin;
                oleDbCommand.Parameters.Add(pmEndMin);

                OleDbParameter pmSchType = new OleDbParameter("@ScheduleType", OleDbType.Integer);
                // The schedule type gets an explicit int cast before it is bound to the Integer
                // parameter.
                pmSchType.Value = (int)sch.m_ScheduleType;
                oleDbCommand.Parameters.Add(pmSchType);

                OleDbParameter pmUseHoliday = new OleDbParameter("@UseHoliday", OleDbType.Integer);
                // The holiday flag is the last parameter of a schedule line.
                pmUseHoliday.Value = sch.m_bUseHoliday;
                oleDbCommand.Parameters.Add(pmUseHoliday);

            }
        }



        #endregion

    }
}
