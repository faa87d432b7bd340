-- Configuration database of the DB manager (system/<DBVersion>.mdb, system/<SSDBVersion>.mdb),
-- derived from OLEDBAdapter: each table's columns in the order its reader reads them, each
-- stored procedure's parameters in the order the adapter adds them. Statements end with ';' at
-- the end of a line. A procedure is Jet's CREATE PROCEDURE name (@Param, ...) AS statement.

-- Units: one row per unit, then one row in the table of its kind
CREATE TABLE [Unit] (
    [UID] INT PRIMARY KEY,
    [Type] INT NOT NULL DEFAULT 0,
    [DepthP] INT NOT NULL DEFAULT 0,
    [DepthL] INT NOT NULL DEFAULT 0,
    [ParentPID] INT NOT NULL DEFAULT 0,
    [ParentLID] INT NOT NULL DEFAULT 0,
    [Name] TEXT NOT NULL DEFAULT '',
    [Status] INT NOT NULL DEFAULT 0,
    [Description] TEXT NOT NULL DEFAULT ''
);
CREATE TABLE [MasterServer] (
    [UID] INT PRIMARY KEY,
    [OID] TEXT NOT NULL DEFAULT '',
    [MacAddress] TEXT NOT NULL DEFAULT '',
    [NICName] TEXT NOT NULL DEFAULT '',
    [RemotePort] INT NOT NULL DEFAULT 0,
    [PeerAddress] TEXT NOT NULL DEFAULT '',
    [ControlPort] INT NOT NULL DEFAULT 0,
    [IPAddress1] TEXT NOT NULL DEFAULT ''
);
CREATE TABLE [StorageServer] (
    [UID] INT PRIMARY KEY,
    [OID] TEXT NOT NULL DEFAULT '',
    [MacAddress1] TEXT NOT NULL DEFAULT '',
    [MacAddress2] TEXT NOT NULL DEFAULT '',
    [RemotePort] INT NOT NULL DEFAULT 0,
    [Bandwidth1] INT NOT NULL DEFAULT 0,
    [Bandwidth2] INT NOT NULL DEFAULT 0,
    [ProtocolType] INT NOT NULL DEFAULT 0,
    [PeerAddress01] TEXT NOT NULL DEFAULT '',
    [PeerAddress02] TEXT NOT NULL DEFAULT '',
    [PeerAddress03] TEXT NOT NULL DEFAULT '',
    [PeerAddress04] TEXT NOT NULL DEFAULT '',
    [ControlPort] INT NOT NULL DEFAULT 0,
    [MediaPort] INT NOT NULL DEFAULT 0,
    [UserID] TEXT NOT NULL DEFAULT '',
    [Password] TEXT NOT NULL DEFAULT '',
    [MasterMAC] TEXT NOT NULL DEFAULT '',
    [ServerMode] INT NOT NULL DEFAULT 0,
    [Version] TEXT NOT NULL DEFAULT '',
    [RecFileSize] INT NOT NULL DEFAULT 0,
    [UseAutoRemoveFile] INT NOT NULL DEFAULT 0,
    [AutoRemoveDay] INT NOT NULL DEFAULT 0,
    [UseOverwrite] INT NOT NULL DEFAULT 0,
    [MinFreeSpace] INT NOT NULL DEFAULT 0,
    [NicUseCount] INT NOT NULL DEFAULT 0,
    [NIC1] TEXT NOT NULL DEFAULT '',
    [NetCfgIPAddress1] TEXT NOT NULL DEFAULT '',
    [NIC2] TEXT NOT NULL DEFAULT '',
    [NetCfgIPAddress2] TEXT NOT NULL DEFAULT '',
    [MaxUserCount] INT NOT NULL DEFAULT 0,
    [MulticastAddr] TEXT NOT NULL DEFAULT '',
    [MulticastPort] INT NOT NULL DEFAULT 0,
    [MulticastTTL] INT NOT NULL DEFAULT 0,
    [UseDDNS] INT NOT NULL DEFAULT 0,
    [DDNSType] INT NOT NULL DEFAULT 0,
    [DDNSHostName] TEXT NOT NULL DEFAULT '',
    [DDNSID] TEXT NOT NULL DEFAULT '',
    [DDNSPwd] TEXT NOT NULL DEFAULT '',
    [DDNSUpdateDuration] INT NOT NULL DEFAULT 0,
    [Language] INT NOT NULL DEFAULT 0,
    [DateFormat] INT NOT NULL DEFAULT 0,
    [DateDelimeter] INT NOT NULL DEFAULT 0,
    [TimeChangeOverwriteOption] INT NOT NULL DEFAULT 0,
    [LogDuration] INT NOT NULL DEFAULT 0,
    [SaveLogType] INT NOT NULL DEFAULT 0,
    [DeviceEventSound] TEXT NOT NULL DEFAULT '',
    [RecordEventSound] TEXT NOT NULL DEFAULT '',
    [UseEventSoundType] INT NOT NULL DEFAULT 0,
    [UseIPFilter] INT NOT NULL DEFAULT 0,
    [AllowedIP1] TEXT NOT NULL DEFAULT '',
    [AllowedIP2] TEXT NOT NULL DEFAULT '',
    [AllowedIP3] TEXT NOT NULL DEFAULT '',
    [AllowedIP4] TEXT NOT NULL DEFAULT '',
    [AllowedIP5] TEXT NOT NULL DEFAULT '',
    [AllowedIP6] TEXT NOT NULL DEFAULT '',
    [AllowedIP7] TEXT NOT NULL DEFAULT '',
    [AllowedIP8] TEXT NOT NULL DEFAULT '',
    [AllowedIP9] TEXT NOT NULL DEFAULT '',
    [AllowedIP10] TEXT NOT NULL DEFAULT '',
    [WindowsID] TEXT NOT NULL DEFAULT '',
    [WindowsPwd] TEXT NOT NULL DEFAULT '',
    [SBRetryCycle] INT NOT NULL DEFAULT 0,
    [SBRetryCount] INT NOT NULL DEFAULT 0,
    [SBUseAutoRemoveFile] INT NOT NULL DEFAULT 0,
    [SBAutoRemoveDay] INT NOT NULL DEFAULT 0,
    [SRBFileSize] INT NOT NULL DEFAULT 0,
    [SRBMinFreeSpace] INT NOT NULL DEFAULT 0,
    [SRBUseAutoRemoveFile] INT NOT NULL DEFAULT 0,
    [SRBAutoRemoveDay] INT NOT NULL DEFAULT 0,
    [SRBUseOverwrite] INT NOT NULL DEFAULT 0,
    [SRBRetryCycle] INT NOT NULL DEFAULT 0,
    [UseSysRestart] INT NOT NULL DEFAULT 0,
    [SysRestartDuration] INT NOT NULL DEFAULT 0,
    [SysRestartTime] DATETIME NOT NULL DEFAULT '1970-01-01 00:00:00',
    [NTPSetMode] INT NOT NULL DEFAULT 0,
    [NTPServerAddr] TEXT NOT NULL DEFAULT '',
    [NTPUseSchedule] INT NOT NULL DEFAULT 0,
    [NTPCycle] INT NOT NULL DEFAULT 0,
    [HTTPPort] INT NOT NULL DEFAULT 0,
    [RTSPPort] INT NOT NULL DEFAULT 0,
    [RemovedAllocateDisk] INT NOT NULL DEFAULT 0,
    [UseRecoverRec] INT NOT NULL DEFAULT 0,
    [RemovedArchiveDisk] INT NOT NULL DEFAULT 0,
    [RemovedRestoreDisk] INT NOT NULL DEFAULT 0,
    [EventDiscardDuration] INT NOT NULL DEFAULT 0,
    [RecEncryptKey] TEXT NOT NULL DEFAULT '',
    [RecEncryptType] INT NOT NULL DEFAULT 0,
    [RecEncryptAlgorithm] INT NOT NULL DEFAULT 0
);
CREATE TABLE [Device] (
    [UID] INT PRIMARY KEY,
    [OID] TEXT NOT NULL DEFAULT '',
    [UnitCap] TEXT NOT NULL DEFAULT '0',
    [VendorName] TEXT NOT NULL DEFAULT '',
    [ModelName] TEXT NOT NULL DEFAULT '',
    [Version] TEXT NOT NULL DEFAULT '',
    [AddressType] INT NOT NULL DEFAULT 0,
    [MACAddress] TEXT NOT NULL DEFAULT '',
    [Address] TEXT NOT NULL DEFAULT '',
    [DevicePort] INT NOT NULL DEFAULT 0,
    [HTTPPort] INT NOT NULL DEFAULT 0,
    [UserID] TEXT NOT NULL DEFAULT '',
    [Password] TEXT NOT NULL DEFAULT '',
    [Enc] INT NOT NULL DEFAULT 0,
    [DDNSID] TEXT NOT NULL DEFAULT '',
    [DisplayName] TEXT NOT NULL DEFAULT '',
    [ProtocolType] INT NOT NULL DEFAULT 0,
    [RemoteName] TEXT NOT NULL DEFAULT '',
    [DeviceProtocolType] INT NOT NULL DEFAULT 0,
    [IpAddress] TEXT NOT NULL DEFAULT ''
);
CREATE TABLE [Camera] (
    [UID] INT PRIMARY KEY,
    [OID] TEXT NOT NULL DEFAULT '',
    [UnitCap] TEXT NOT NULL DEFAULT '0',
    [PtzCap] INT NOT NULL DEFAULT 0,
    [PlayCap] INT NOT NULL DEFAULT 0,
    [SpeedCap] INT NOT NULL DEFAULT 0,
    [SpeedSlowCap] INT NOT NULL DEFAULT 0,
    [VideoOn] INT NOT NULL DEFAULT 0,
    [AudioOn] INT NOT NULL DEFAULT 0,
    [CovertOn] INT NOT NULL DEFAULT 0,
    [ScheduleUID] INT NOT NULL DEFAULT 0,
    [RecType] INT NOT NULL DEFAULT 0,
    [MotionPreRecTime] INT NOT NULL DEFAULT 0,
    [MotionPostRecTime] INT NOT NULL DEFAULT 0,
    [AlarmPreRecTime] INT NOT NULL DEFAULT 0,
    [AlarmPostRecTime] INT NOT NULL DEFAULT 0,
    [VlossPreRecTime] INT NOT NULL DEFAULT 0,
    [IVPreRecTime] INT NOT NULL DEFAULT 0,
    [IVPostRecTime] INT NOT NULL DEFAULT 0,
    [EventDuration] INT NOT NULL DEFAULT 0,
    [VideoSourceCount] INT NOT NULL DEFAULT 0,
    [LiveVideoSource] INT NOT NULL DEFAULT 0,
    [RecordVideoSource] INT NOT NULL DEFAULT 0,
    [LiveVideoSourceUID] INT NOT NULL DEFAULT 0,
    [RecordVideoSourceUID] INT NOT NULL DEFAULT 0,
    [NormalCamResolution] INT NOT NULL DEFAULT 0,
    [NormalCamQuality] INT NOT NULL DEFAULT 0,
    [NormalCamFrameRate] INT NOT NULL DEFAULT 0,
    [ResolutionCap] TEXT NOT NULL DEFAULT '0',
    [FrameRateCap] TEXT NOT NULL DEFAULT '0',
    [QualityCap] TEXT NOT NULL DEFAULT '0',
    [NormalRecFPS] INT NOT NULL DEFAULT 0,
    [NormalRecFrameType] INT NOT NULL DEFAULT 0,
    [EventRecFPS] INT NOT NULL DEFAULT 0,
    [EventRecFrameType] INT NOT NULL DEFAULT 0,
    [NormalMaxRecFPS] INT NOT NULL DEFAULT 0,
    [NormalMaxRecFrameType] INT NOT NULL DEFAULT 0,
    [EventMaxRecFPS] INT NOT NULL DEFAULT 0,
    [EventMaxRecFrameType] INT NOT NULL DEFAULT 0,
    [Disk] INT NOT NULL DEFAULT 0,
    [IsActivation] INT NOT NULL DEFAULT 0,
    [ActivationIndex] INT NOT NULL DEFAULT 0,
    [ScheduleRemoteBackupUID] INT NOT NULL DEFAULT 0,
    [RemoteOID] TEXT NOT NULL DEFAULT '',
    [RemoteName] TEXT NOT NULL DEFAULT '',
    [RemoteModel] TEXT NOT NULL DEFAULT '',
    [LiveVideoSource2] INT NOT NULL DEFAULT 0,
    [LiveVideoSource2UID] INT NOT NULL DEFAULT 0,
    [AutoRemoveDay] INT NOT NULL DEFAULT 0,
    [AudioRecOn] INT NOT NULL DEFAULT 0,
    [AudioPreRecTime] INT NOT NULL DEFAULT 0,
    [AudioPostRecTime] INT NOT NULL DEFAULT 0,
    [RemovedScheduleUID] INT NOT NULL DEFAULT 0,
    [RemovedRecDisk] INT NOT NULL DEFAULT 0,
    [ArchiveDisk] INT NOT NULL DEFAULT 0,
    [AutoRecoveryBackupOn] INT NOT NULL DEFAULT 0,
    [MobileVideoSource] INT NOT NULL DEFAULT 0,
    [MobileVideoSourceUID] INT NOT NULL DEFAULT 0,
    [RecEncryptOn] INT NOT NULL DEFAULT 0,
    [RecordVideoSource2] INT NOT NULL DEFAULT 0,
    [RecordVideoSource2UID] INT NOT NULL DEFAULT 0,
    [EventRecordingProfile] INT NOT NULL DEFAULT 0
);
CREATE TABLE [AlarmIn] (
    [UID] INT PRIMARY KEY,
    [OID] TEXT NOT NULL DEFAULT '',
    [UnitCap] TEXT NOT NULL DEFAULT '0',
    [Preset] INT NOT NULL DEFAULT 0
);
CREATE TABLE [AlarmOut] (
    [UID] INT PRIMARY KEY,
    [OID] TEXT NOT NULL DEFAULT '',
    [UnitCap] TEXT NOT NULL DEFAULT '0',
    [EventStatus] INT NOT NULL DEFAULT 0,
    [IsActivation] INT NOT NULL DEFAULT 0,
    [ActivationIndex] INT NOT NULL DEFAULT 0
);
CREATE TABLE [Video] (
    [UID] INT PRIMARY KEY,
    [OID] TEXT NOT NULL DEFAULT '',
    [UnitCap] TEXT NOT NULL DEFAULT '0',
    [ResolutionCap] INT NOT NULL DEFAULT 0,
    [FrameRateCap] INT NOT NULL DEFAULT 0,
    [QualityCap] INT NOT NULL DEFAULT 0,
    [ProfileToken] TEXT NOT NULL DEFAULT '',
    [SensorResolutionWidth] INT NOT NULL DEFAULT 0,
    [SensorResolutionHeight] INT NOT NULL DEFAULT 0
);
CREATE TABLE [User] (
    [UID] INT PRIMARY KEY,
    [Type] INT NOT NULL DEFAULT 0,
    [Password] TEXT NOT NULL DEFAULT '',
    [Phone] TEXT NOT NULL DEFAULT '',
    [Email] TEXT NOT NULL DEFAULT '',
    [FuncPermission] INT NOT NULL DEFAULT 0
);
CREATE TABLE [ScheduleRecord] (
    [UID] INT PRIMARY KEY,
    [GUID] TEXT NOT NULL DEFAULT '',
    [RevisionNumber] INT NOT NULL DEFAULT 0
);
CREATE TABLE [Holiday] (
    [UID] INT PRIMARY KEY,
    [Date] DATETIME NOT NULL DEFAULT '1970-01-01 00:00:00',
    [CycleType] INT NOT NULL DEFAULT 0,
    [CycleCount] INT NOT NULL DEFAULT 0,
    [RangeStart] DATETIME NOT NULL DEFAULT '1970-01-01 00:00:00',
    [RangeType] INT NOT NULL DEFAULT 0,
    [RangeCount] INT NOT NULL DEFAULT 0,
    [RangeEnd] DATETIME NOT NULL DEFAULT '1970-01-01 00:00:00',
    [Rule] TEXT NOT NULL DEFAULT ''
);
CREATE TABLE [ArchivingSchedule] (
    [UID] INT PRIMARY KEY,
    [OverWriteFlag] INT NOT NULL DEFAULT 0
);
CREATE TABLE [ArchivingTask] (
    [UID] INT PRIMARY KEY,
    [TargetDisk] INT NOT NULL DEFAULT 0,
    [Type] INT NOT NULL DEFAULT 0,
    [Encrypt] INT NOT NULL DEFAULT 0,
    [Period] INT NOT NULL DEFAULT 0,
    [Priority] INT NOT NULL DEFAULT 0
);
-- Links and disks
CREATE TABLE [CameraAlarmIn] (
    [CameraUID] INT NOT NULL DEFAULT 0,
    [AlarmInUID] INT NOT NULL DEFAULT 0
);
CREATE TABLE [UserGroupCamera] (
    [UserGroupUID] INT NOT NULL DEFAULT 0,
    [CameraUID] INT NOT NULL DEFAULT 0
);
CREATE TABLE [ScheduleLine] (
    [ScheduleUID] INT NOT NULL DEFAULT 0,
    [DayOfWeek] INT NOT NULL DEFAULT 0,
    [StartHour] INT NOT NULL DEFAULT 0,
    [StartMin] INT NOT NULL DEFAULT 0,
    [EndHour] INT NOT NULL DEFAULT 0,
    [EndMin] INT NOT NULL DEFAULT 0,
    [ScheduleType] INT NOT NULL DEFAULT 0,
    [UseHoliday] INT NOT NULL DEFAULT 0
);
CREATE TABLE [StorageDisk] (
    [StorageUID] INT NOT NULL DEFAULT 0,
    [Name] TEXT NOT NULL DEFAULT '',
    [DiskStatus] INT NOT NULL DEFAULT 0,
    [FormatStatus] INT NOT NULL DEFAULT 0
);
CREATE TABLE [NetworkDisk] (
    [StorageUID] INT NOT NULL DEFAULT 0,
    [Name] TEXT NOT NULL DEFAULT '',
    [DiskStatus] INT NOT NULL DEFAULT 0,
    [NasPath] TEXT NOT NULL DEFAULT '',
    [NasID] TEXT NOT NULL DEFAULT '',
    [NasPW] TEXT NOT NULL DEFAULT '',
    [WindowsID] TEXT NOT NULL DEFAULT '',
    [WindowsPW] TEXT NOT NULL DEFAULT '',
    [RetryTime] INT NOT NULL DEFAULT 0,
    [RetryCount] INT NOT NULL DEFAULT 0
);
CREATE TABLE [ArchivingScheduleCamera] (
    [ScheduleUID] INT NOT NULL DEFAULT 0,
    [CameraUID] INT NOT NULL DEFAULT 0
);
CREATE TABLE [ArchivingScheduleTask] (
    [ScheduleUID] INT NOT NULL DEFAULT 0,
    [TaskUID] INT NOT NULL DEFAULT 0
);
-- Auto-recovery backup records; ID is the counter read back with SELECT @@Identity
CREATE TABLE [AutoRecoveryBackup] (
    [ID] INTEGER PRIMARY KEY AUTOINCREMENT,
    [UID] INT NOT NULL DEFAULT 0,
    [OID] INT NOT NULL DEFAULT 0,
    [DisConnTime] DATETIME NOT NULL DEFAULT '1970-01-01 00:00:00',
    [ReConnTime] DATETIME NOT NULL DEFAULT '1970-01-01 00:00:00',
    [CameraStatus] INT NOT NULL DEFAULT 0,
    [ProcStatus] INT NOT NULL DEFAULT 0,
    [ExcepStatus] INT NOT NULL DEFAULT 0,
    [VideoSourceUID] INT NOT NULL DEFAULT 0,
    [ReConnT] INT NOT NULL DEFAULT 0,
    [TrackID] INT NOT NULL DEFAULT 0,
    [IsDSTOn] INT NOT NULL DEFAULT 0,
    [IsDSTOverlap] INT NOT NULL DEFAULT 0
);
CREATE TABLE [Bookmark] (
    [UID] INT PRIMARY KEY,
    [CameraUID] INT NOT NULL DEFAULT 0,
    [CameraOID] TEXT NOT NULL DEFAULT '',
    [StartTime] INT NOT NULL DEFAULT 0,
    [EndTime] INT NOT NULL DEFAULT 0,
    [Description] TEXT NOT NULL DEFAULT '',
    [CreatedDate] INT NOT NULL DEFAULT 0,
    [OverlapTrackID] INT NOT NULL DEFAULT 0,
    [LockingFlag] INT NOT NULL DEFAULT 0
);
-- Tables the adapter only deletes from (by the key named)
CREATE TABLE [Site] ([UID] INT NOT NULL DEFAULT 0);
CREATE TABLE [Layout] ([UID] INT NOT NULL DEFAULT 0);
CREATE TABLE [Email] ([UID] INT NOT NULL DEFAULT 0);
CREATE TABLE [BackupSchedule] ([UID] INT NOT NULL DEFAULT 0);
CREATE TABLE [BackupRemote] ([UID] INT NOT NULL DEFAULT 0);
CREATE TABLE [EventSoundFile] ([UID] INT NOT NULL DEFAULT 0);
CREATE TABLE [ScheduleRemoteBackup] ([UID] INT NOT NULL DEFAULT 0);
CREATE TABLE [BackupRemoteDevice] ([DeviceUID] INT NOT NULL DEFAULT 0);
CREATE TABLE [EmailCamera] ([CameraUID] INT NOT NULL DEFAULT 0);
CREATE TABLE [EmailCameraAlarm] ([CameraUID] INT NOT NULL DEFAULT 0);
CREATE TABLE [BackupScheduleCamera] ([CameraUID] INT NOT NULL DEFAULT 0);

-- Inserts and updates
CREATE PROCEDURE spInsertUnit (@UID, @Type, @DepthP, @DepthL, @ParentPID, @ParentLID, @Name, @Status, @Description) AS
    INSERT INTO [Unit] ([UID], [Type], [DepthP], [DepthL], [ParentPID], [ParentLID], [Name], [Status], [Description]) VALUES (@UID, @Type, @DepthP, @DepthL, @ParentPID, @ParentLID, @Name, @Status, @Description);
CREATE PROCEDURE spUpdateUnit (@UID, @Type, @DepthP, @DepthL, @ParentPID, @ParentLID, @Name, @Status, @Description) AS
    UPDATE [Unit] SET [Type] = @Type, [DepthP] = @DepthP, [DepthL] = @DepthL, [ParentPID] = @ParentPID, [ParentLID] = @ParentLID, [Name] = @Name, [Status] = @Status, [Description] = @Description WHERE [UID] = @UID;
CREATE PROCEDURE spInsertMasterServer (@UID, @OID, @MacAddress, @NICName, @RemotePort, @PeerAddress, @ControlPort, @IPAddress1) AS
    INSERT INTO [MasterServer] ([UID], [OID], [MacAddress], [NICName], [RemotePort], [PeerAddress], [ControlPort], [IPAddress1]) VALUES (@UID, @OID, @MacAddress, @NICName, @RemotePort, @PeerAddress, @ControlPort, @IPAddress1);
CREATE PROCEDURE spUpdateMasterServer (@UID, @OID, @MacAddress, @NICName, @RemotePort, @PeerAddress, @ControlPort, @IPAddress1) AS
    UPDATE [MasterServer] SET [OID] = @OID, [MacAddress] = @MacAddress, [NICName] = @NICName, [RemotePort] = @RemotePort, [PeerAddress] = @PeerAddress, [ControlPort] = @ControlPort, [IPAddress1] = @IPAddress1 WHERE [UID] = @UID;
CREATE PROCEDURE spInsertStorageServer (@UID, @OID, @MacAddress1, @MacAddress2, @RemotePort, @Bandwidth1, @Bandwidth2, @ProtocolType, @PeerAddress01, @PeerAddress02, @PeerAddress03, @PeerAddress04, @ControlPort, @MediaPort, @UserID, @Password, @MasterMAC, @ServerMode, @Version, @RecFileSize, @UseAutoRemoveFile, @AutoRemoveDay, @UseOverwrite, @MinFreeSpace, @NicUseCount, @NIC1, @NetCfgIPAddress1, @NIC2, @NetCfgIPAddress2, @MaxUserCount, @MulticastAddr, @MulticastPort, @MulticastTTL, @UseDDNS, @DDNSType, @DDNSHostName, @DDNSID, @DDNSPwd, @DDNSUpdateDuration, @Language, @DateFormat, @DateDelimeter, @TimeChangeOverwriteOption, @LogDuration, @SaveLogType, @DeviceEventSound, @RecordEventSound, @UseEventSoundType, @UseIPFilter, @AllowedIP1, @AllowedIP2, @AllowedIP3, @AllowedIP4, @AllowedIP5, @AllowedIP6, @AllowedIP7, @AllowedIP8, @AllowedIP9, @AllowedIP10, @WindowsID, @WindowsPwd, @SBRetryCycle, @SBRetryCount, @SBUseAutoRemoveFile, @SBAutoRemoveDay, @SRBFileSize, @SRBMinFreeSpace, @SRBUseAutoRemoveFile, @SRBAutoRemoveDay, @SRBUseOverwrite, @SRBRetryCycle, @UseSysRestart, @SysRestartDuration, @SysRestartTime, @NTPSetMode, @NTPServerAddr, @NTPUseSchedule, @NTPCycle, @HTTPPort, @RTSPPort, @RemovedAllocateDisk, @UseRecoverRec, @RemovedArchiveDisk, @RemovedRestoreDisk, @EventDiscardDuration, @RecEncryptKey, @RecEncryptType, @RecEncryptAlgorithm) AS
    INSERT INTO [StorageServer] ([UID], [OID], [MacAddress1], [MacAddress2], [RemotePort], [Bandwidth1], [Bandwidth2], [ProtocolType], [PeerAddress01], [PeerAddress02], [PeerAddress03], [PeerAddress04], [ControlPort], [MediaPort], [UserID], [Password], [MasterMAC], [ServerMode], [Version], [RecFileSize], [UseAutoRemoveFile], [AutoRemoveDay], [UseOverwrite], [MinFreeSpace], [NicUseCount], [NIC1], [NetCfgIPAddress1], [NIC2], [NetCfgIPAddress2], [MaxUserCount], [MulticastAddr], [MulticastPort], [MulticastTTL], [UseDDNS], [DDNSType], [DDNSHostName], [DDNSID], [DDNSPwd], [DDNSUpdateDuration], [Language], [DateFormat], [DateDelimeter], [TimeChangeOverwriteOption], [LogDuration], [SaveLogType], [DeviceEventSound], [RecordEventSound], [UseEventSoundType], [UseIPFilter], [AllowedIP1], [AllowedIP2], [AllowedIP3], [AllowedIP4], [AllowedIP5], [AllowedIP6], [AllowedIP7], [AllowedIP8], [AllowedIP9], [AllowedIP10], [WindowsID], [WindowsPwd], [SBRetryCycle], [SBRetryCount], [SBUseAutoRemoveFile], [SBAutoRemoveDay], [SRBFileSize], [SRBMinFreeSpace], [SRBUseAutoRemoveFile], [SRBAutoRemoveDay], [SRBUseOverwrite], [SRBRetryCycle], [UseSysRestart], [SysRestartDuration], [SysRestartTime], [NTPSetMode], [NTPServerAddr], [NTPUseSchedule], [NTPCycle], [HTTPPort], [RTSPPort], [RemovedAllocateDisk], [UseRecoverRec], [RemovedArchiveDisk], [RemovedRestoreDisk], [EventDiscardDuration], [RecEncryptKey], [RecEncryptType], [RecEncryptAlgorithm]) VALUES (@UID, @OID, @MacAddress1, @MacAddress2, @RemotePort, @Bandwidth1, @Bandwidth2, @ProtocolType, @PeerAddress01, @PeerAddress02, @PeerAddress03, @PeerAddress04, @ControlPort, @MediaPort, @UserID, @Password, @MasterMAC, @ServerMode, @Version, @RecFileSize, @UseAutoRemoveFile, @AutoRemoveDay, @UseOverwrite, @MinFreeSpace, @NicUseCount, @NIC1, @NetCfgIPAddress1, @NIC2, @NetCfgIPAddress2, @MaxUserCount, @MulticastAddr, @MulticastPort, @MulticastTTL, @UseDDNS, @DDNSType, @DDNSHostName, @DDNSID, @DDNSPwd, @DDNSUpdateDuration, @Language, @DateFormat, @DateDelimeter, @TimeChangeOverwriteOption, @LogDuration, @SaveLogType, @DeviceEventSound, @RecordEventSound, @UseEventSoundType, @UseIPFilter, @AllowedIP1, @AllowedIP2, @AllowedIP3, @AllowedIP4, @AllowedIP5, @AllowedIP6, @AllowedIP7, @AllowedIP8, @AllowedIP9, @AllowedIP10, @WindowsID, @WindowsPwd, @SBRetryCycle, @SBRetryCount, @SBUseAutoRemoveFile, @SBAutoRemoveDay, @SRBFileSize, @SRBMinFreeSpace, @SRBUseAutoRemoveFile, @SRBAutoRemoveDay, @SRBUseOverwrite, @SRBRetryCycle, @UseSysRestart, @SysRestartDuration, @SysRestartTime, @NTPSetMode, @NTPServerAddr, @NTPUseSchedule, @NTPCycle, @HTTPPort, @RTSPPort, @RemovedAllocateDisk, @UseRecoverRec, @RemovedArchiveDisk, @RemovedRestoreDisk, @EventDiscardDuration, @RecEncryptKey, @RecEncryptType, @RecEncryptAlgorithm);
CREATE PROCEDURE spUpdateStorageServer (@UID, @OID, @MacAddress1, @MacAddress2, @RemotePort, @Bandwidth1, @Bandwidth2, @ProtocolType, @PeerAddress01, @PeerAddress02, @PeerAddress03, @PeerAddress04, @ControlPort, @MediaPort, @UserID, @Password, @MasterMAC, @ServerMode, @Version, @RecFileSize, @UseAutoRemoveFile, @AutoRemoveDay, @UseOverwrite, @MinFreeSpace, @NicUseCount, @NIC1, @NetCfgIPAddress1, @NIC2, @NetCfgIPAddress2, @MaxUserCount, @MulticastAddr, @MulticastPort, @MulticastTTL, @UseDDNS, @DDNSType, @DDNSHostName, @DDNSID, @DDNSPwd, @DDNSUpdateDuration, @Language, @DateFormat, @DateDelimeter, @TimeChangeOverwriteOption, @LogDuration, @SaveLogType, @DeviceEventSound, @RecordEventSound, @UseEventSoundType, @UseIPFilter, @AllowedIP1, @AllowedIP2, @AllowedIP3, @AllowedIP4, @AllowedIP5, @AllowedIP6, @AllowedIP7, @AllowedIP8, @AllowedIP9, @AllowedIP10, @WindowsID, @WindowsPwd, @SBRetryCycle, @SBRetryCount, @SBUseAutoRemoveFile, @SBAutoRemoveDay, @SRBFileSize, @SRBMinFreeSpace, @SRBUseAutoRemoveFile, @SRBAutoRemoveDay, @SRBUseOverwrite, @SRBRetryCycle, @UseSysRestart, @SysRestartDuration, @SysRestartTime, @NTPSetMode, @NTPServerAddr, @NTPUseSchedule, @NTPCycle, @HTTPPort, @RTSPPort, @RemovedAllocateDisk, @UseRecoverRec, @RemovedArchiveDisk, @RemovedRestoreDisk, @EventDiscardDuration, @RecEncryptKey, @RecEncryptType, @RecEncryptAlgorithm) AS
    UPDATE [StorageServer] SET [OID] = @OID, [MacAddress1] = @MacAddress1, [MacAddress2] = @MacAddress2, [RemotePort] = @RemotePort, [Bandwidth1] = @Bandwidth1, [Bandwidth2] = @Bandwidth2, [ProtocolType] = @ProtocolType, [PeerAddress01] = @PeerAddress01, [PeerAddress02] = @PeerAddress02, [PeerAddress03] = @PeerAddress03, [PeerAddress04] = @PeerAddress04, [ControlPort] = @ControlPort, [MediaPort] = @MediaPort, [UserID] = @UserID, [Password] = @Password, [MasterMAC] = @MasterMAC, [ServerMode] = @ServerMode, [Version] = @Version, [RecFileSize] = @RecFileSize, [UseAutoRemoveFile] = @UseAutoRemoveFile, [AutoRemoveDay] = @AutoRemoveDay, [UseOverwrite] = @UseOverwrite, [MinFreeSpace] = @MinFreeSpace, [NicUseCount] = @NicUseCount, [NIC1] = @NIC1, [NetCfgIPAddress1] = @NetCfgIPAddress1, [NIC2] = @NIC2, [NetCfgIPAddress2] = @NetCfgIPAddress2, [MaxUserCount] = @MaxUserCount, [MulticastAddr] = @MulticastAddr, [MulticastPort] = @MulticastPort, [MulticastTTL] = @MulticastTTL, [UseDDNS] = @UseDDNS, [DDNSType] = @DDNSType, [DDNSHostName] = @DDNSHostName, [DDNSID] = @DDNSID, [DDNSPwd] = @DDNSPwd, [DDNSUpdateDuration] = @DDNSUpdateDuration, [Language] = @Language, [DateFormat] = @DateFormat, [DateDelimeter] = @DateDelimeter, [TimeChangeOverwriteOption] = @TimeChangeOverwriteOption, [LogDuration] = @LogDuration, [SaveLogType] = @SaveLogType, [DeviceEventSound] = @DeviceEventSound, [RecordEventSound] = @RecordEventSound, [UseEventSoundType] = @UseEventSoundType, [UseIPFilter] = @UseIPFilter, [AllowedIP1] = @AllowedIP1, [AllowedIP2] = @AllowedIP2, [AllowedIP3] = @AllowedIP3, [AllowedIP4] = @AllowedIP4, [AllowedIP5] = @AllowedIP5, [AllowedIP6] = @AllowedIP6, [AllowedIP7] = @AllowedIP7, [AllowedIP8] = @AllowedIP8, [AllowedIP9] = @AllowedIP9, [AllowedIP10] = @AllowedIP10, [WindowsID] = @WindowsID, [WindowsPwd] = @WindowsPwd, [SBRetryCycle] = @SBRetryCycle, [SBRetryCount] = @SBRetryCount, [SBUseAutoRemoveFile] = @SBUseAutoRemoveFile, [SBAutoRemoveDay] = @SBAutoRemoveDay, [SRBFileSize] = @SRBFileSize, [SRBMinFreeSpace] = @SRBMinFreeSpace, [SRBUseAutoRemoveFile] = @SRBUseAutoRemoveFile, [SRBAutoRemoveDay] = @SRBAutoRemoveDay, [SRBUseOverwrite] = @SRBUseOverwrite, [SRBRetryCycle] = @SRBRetryCycle, [UseSysRestart] = @UseSysRestart, [SysRestartDuration] = @SysRestartDuration, [SysRestartTime] = @SysRestartTime, [NTPSetMode] = @NTPSetMode, [NTPServerAddr] = @NTPServerAddr, [NTPUseSchedule] = @NTPUseSchedule, [NTPCycle] = @NTPCycle, [HTTPPort] = @HTTPPort, [RTSPPort] = @RTSPPort, [RemovedAllocateDisk] = @RemovedAllocateDisk, [UseRecoverRec] = @UseRecoverRec, [RemovedArchiveDisk] = @RemovedArchiveDisk, [RemovedRestoreDisk] = @RemovedRestoreDisk, [EventDiscardDuration] = @EventDiscardDuration, [RecEncryptKey] = @RecEncryptKey, [RecEncryptType] = @RecEncryptType, [RecEncryptAlgorithm] = @RecEncryptAlgorithm WHERE [UID] = @UID;
CREATE PROCEDURE spInsertDevice (@UID, @OID, @UnitCap, @VendorName, @ModelName, @Version, @AddressType, @MACAddress, @Address, @DevicePort, @HTTPPort, @UserID, @Password, @Enc, @DDNSID, @DisplayName, @ProtocolType, @RemoteName, @DeviceProtocolType, @IpAddress) AS
    INSERT INTO [Device] ([UID], [OID], [UnitCap], [VendorName], [ModelName], [Version], [AddressType], [MACAddress], [Address], [DevicePort], [HTTPPort], [UserID], [Password], [Enc], [DDNSID], [DisplayName], [ProtocolType], [RemoteName], [DeviceProtocolType], [IpAddress]) VALUES (@UID, @OID, @UnitCap, @VendorName, @ModelName, @Version, @AddressType, @MACAddress, @Address, @DevicePort, @HTTPPort, @UserID, @Password, @Enc, @DDNSID, @DisplayName, @ProtocolType, @RemoteName, @DeviceProtocolType, @IpAddress);
CREATE PROCEDURE spUpdateDevice (@UID, @OID, @UnitCap, @VendorName, @ModelName, @Version, @AddressType, @MACAddress, @Address, @DevicePort, @HTTPPort, @UserID, @Password, @Enc, @DDNSID, @DisplayName, @ProtocolType, @RemoteName, @DeviceProtocolType, @IpAddress) AS
    UPDATE [Device] SET [OID] = @OID, [UnitCap] = @UnitCap, [VendorName] = @VendorName, [ModelName] = @ModelName, [Version] = @Version, [AddressType] = @AddressType, [MACAddress] = @MACAddress, [Address] = @Address, [DevicePort] = @DevicePort, [HTTPPort] = @HTTPPort, [UserID] = @UserID, [Password] = @Password, [Enc] = @Enc, [DDNSID] = @DDNSID, [DisplayName] = @DisplayName, [ProtocolType] = @ProtocolType, [RemoteName] = @RemoteName, [DeviceProtocolType] = @DeviceProtocolType, [IpAddress] = @IpAddress WHERE [UID] = @UID;
CREATE PROCEDURE spInsertCamera (@UID, @OID, @UnitCap, @PtzCap, @PlayCap, @SpeedCap, @SpeedSlowCap, @VideoOn, @AudioOn, @CovertOn, @ScheduleUID, @RecType, @MotionPreRecTime, @MotionPostRecTime, @AlarmPreRecTime, @AlarmPostRecTime, @VlossPreRecTime, @IVPreRecTime, @IVPostRecTime, @EventDuration, @VideoSourceCount, @LiveVideoSource, @RecordVideoSource, @LiveVideoSourceUID, @RecordVideoSourceUID, @NormalCamResolution, @NormalCamQuality, @NormalCamFrameRate, @ResolutionCap, @FrameRateCap, @QualityCap, @NormalRecFPS, @NormalRecFrameType, @EventRecFPS, @EventRecFrameType, @NormalMaxRecFPS, @NormalMaxRecFrameType, @EventMaxRecFPS, @EventMaxRecFrameType, @Disk, @IsActivation, @ActivationIndex, @ScheduleRemoteBackupUID, @RemoteOID, @RemoteName, @RemoteModel, @LiveVideoSource2, @LiveVideoSource2UID, @AutoRemoveDay, @AudioRecOn, @AudioPreRecTime, @AudioPostRecTime, @RemovedScheduleUID, @RemovedRecDisk, @ArchiveDisk, @AutoRecoveryBackupOn, @MobileVideoSource, @MobileVideoSourceUID, @RecEncryptOn, @RecordVideoSource2, @RecordVideoSource2UID, @EventRecordingProfile) AS
    INSERT INTO [Camera] ([UID], [OID], [UnitCap], [PtzCap], [PlayCap], [SpeedCap], [SpeedSlowCap], [VideoOn], [AudioOn], [CovertOn], [ScheduleUID], [RecType], [MotionPreRecTime], [MotionPostRecTime], [AlarmPreRecTime], [AlarmPostRecTime], [VlossPreRecTime], [IVPreRecTime], [IVPostRecTime], [EventDuration], [VideoSourceCount], [LiveVideoSource], [RecordVideoSource], [LiveVideoSourceUID], [RecordVideoSourceUID], [NormalCamResolution], [NormalCamQuality], [NormalCamFrameRate], [ResolutionCap], [FrameRateCap], [QualityCap], [NormalRecFPS], [NormalRecFrameType], [EventRecFPS], [EventRecFrameType], [NormalMaxRecFPS], [NormalMaxRecFrameType], [EventMaxRecFPS], [EventMaxRecFrameType], [Disk], [IsActivation], [ActivationIndex], [ScheduleRemoteBackupUID], [RemoteOID], [RemoteName], [RemoteModel], [LiveVideoSource2], [LiveVideoSource2UID], [AutoRemoveDay], [AudioRecOn], [AudioPreRecTime], [AudioPostRecTime], [RemovedScheduleUID], [RemovedRecDisk], [ArchiveDisk], [AutoRecoveryBackupOn], [MobileVideoSource], [MobileVideoSourceUID], [RecEncryptOn], [RecordVideoSource2], [RecordVideoSource2UID], [EventRecordingProfile]) VALUES (@UID, @OID, @UnitCap, @PtzCap, @PlayCap, @SpeedCap, @SpeedSlowCap, @VideoOn, @AudioOn, @CovertOn, @ScheduleUID, @RecType, @MotionPreRecTime, @MotionPostRecTime, @AlarmPreRecTime, @AlarmPostRecTime, @VlossPreRecTime, @IVPreRecTime, @IVPostRecTime, @EventDuration, @VideoSourceCount, @LiveVideoSource, @RecordVideoSource, @LiveVideoSourceUID, @RecordVideoSourceUID, @NormalCamResolution, @NormalCamQuality, @NormalCamFrameRate, @ResolutionCap, @FrameRateCap, @QualityCap, @NormalRecFPS, @NormalRecFrameType, @EventRecFPS, @EventRecFrameType, @NormalMaxRecFPS, @NormalMaxRecFrameType, @EventMaxRecFPS, @EventMaxRecFrameType, @Disk, @IsActivation, @ActivationIndex, @ScheduleRemoteBackupUID, @RemoteOID, @RemoteName, @RemoteModel, @LiveVideoSource2, @LiveVideoSource2UID, @AutoRemoveDay, @AudioRecOn, @AudioPreRecTime, @AudioPostRecTime, @RemovedScheduleUID, @RemovedRecDisk, @ArchiveDisk, @AutoRecoveryBackupOn, @MobileVideoSource, @MobileVideoSourceUID, @RecEncryptOn, @RecordVideoSource2, @RecordVideoSource2UID, @EventRecordingProfile);
CREATE PROCEDURE spUpdateCamera (@UID, @OID, @UnitCap, @PtzCap, @PlayCap, @SpeedCap, @SpeedSlowCap, @VideoOn, @AudioOn, @CovertOn, @ScheduleUID, @RecType, @MotionPreRecTime, @MotionPostRecTime, @AlarmPreRecTime, @AlarmPostRecTime, @VlossPreRecTime, @IVPreRecTime, @IVPostRecTime, @EventDuration, @VideoSourceCount, @LiveVideoSource, @RecordVideoSource, @LiveVideoSourceUID, @RecordVideoSourceUID, @NormalCamResolution, @NormalCamQuality, @NormalCamFrameRate, @ResolutionCap, @FrameRateCap, @QualityCap, @NormalRecFPS, @NormalRecFrameType, @EventRecFPS, @EventRecFrameType, @NormalMaxRecFPS, @NormalMaxRecFrameType, @EventMaxRecFPS, @EventMaxRecFrameType, @Disk, @IsActivation, @ActivationIndex, @ScheduleRemoteBackupUID, @RemoteOID, @RemoteName, @RemoteModel, @LiveVideoSource2, @LiveVideoSource2UID, @AutoRemoveDay, @AudioRecOn, @AudioPreRecTime, @AudioPostRecTime, @RemovedScheduleUID, @RemovedRecDisk, @ArchiveDisk, @AutoRecoveryBackupOn, @MobileVideoSource, @MobileVideoSourceUID, @RecEncryptOn, @RecordVideoSource2, @RecordVideoSource2UID, @EventRecordingProfile) AS
    UPDATE [Camera] SET [OID] = @OID, [UnitCap] = @UnitCap, [PtzCap] = @PtzCap, [PlayCap] = @PlayCap, [SpeedCap] = @SpeedCap, [SpeedSlowCap] = @SpeedSlowCap, [VideoOn] = @VideoOn, [AudioOn] = @AudioOn, [CovertOn] = @CovertOn, [ScheduleUID] = @ScheduleUID, [RecType] = @RecType, [MotionPreRecTime] = @MotionPreRecTime, [MotionPostRecTime] = @MotionPostRecTime, [AlarmPreRecTime] = @AlarmPreRecTime, [AlarmPostRecTime] = @AlarmPostRecTime, [VlossPreRecTime] = @VlossPreRecTime, [IVPreRecTime] = @IVPreRecTime, [IVPostRecTime] = @IVPostRecTime, [EventDuration] = @EventDuration, [VideoSourceCount] = @VideoSourceCount, [LiveVideoSource] = @LiveVideoSource, [RecordVideoSource] = @RecordVideoSource, [LiveVideoSourceUID] = @LiveVideoSourceUID, [RecordVideoSourceUID] = @RecordVideoSourceUID, [NormalCamResolution] = @NormalCamResolution, [NormalCamQuality] = @NormalCamQuality, [NormalCamFrameRate] = @NormalCamFrameRate, [ResolutionCap] = @ResolutionCap, [FrameRateCap] = @FrameRateCap, [QualityCap] = @QualityCap, [NormalRecFPS] = @NormalRecFPS, [NormalRecFrameType] = @NormalRecFrameType, [EventRecFPS] = @EventRecFPS, [EventRecFrameType] = @EventRecFrameType, [NormalMaxRecFPS] = @NormalMaxRecFPS, [NormalMaxRecFrameType] = @NormalMaxRecFrameType, [EventMaxRecFPS] = @EventMaxRecFPS, [EventMaxRecFrameType] = @EventMaxRecFrameType, [Disk] = @Disk, [IsActivation] = @IsActivation, [ActivationIndex] = @ActivationIndex, [ScheduleRemoteBackupUID] = @ScheduleRemoteBackupUID, [RemoteOID] = @RemoteOID, [RemoteName] = @RemoteName, [RemoteModel] = @RemoteModel, [LiveVideoSource2] = @LiveVideoSource2, [LiveVideoSource2UID] = @LiveVideoSource2UID, [AutoRemoveDay] = @AutoRemoveDay, [AudioRecOn] = @AudioRecOn, [AudioPreRecTime] = @AudioPreRecTime, [AudioPostRecTime] = @AudioPostRecTime, [RemovedScheduleUID] = @RemovedScheduleUID, [RemovedRecDisk] = @RemovedRecDisk, [ArchiveDisk] = @ArchiveDisk, [AutoRecoveryBackupOn] = @AutoRecoveryBackupOn, [MobileVideoSource] = @MobileVideoSource, [MobileVideoSourceUID] = @MobileVideoSourceUID, [RecEncryptOn] = @RecEncryptOn, [RecordVideoSource2] = @RecordVideoSource2, [RecordVideoSource2UID] = @RecordVideoSource2UID, [EventRecordingProfile] = @EventRecordingProfile WHERE [UID] = @UID;
CREATE PROCEDURE spInsertAlarmIn (@UID, @OID, @UnitCap, @Preset) AS
    INSERT INTO [AlarmIn] ([UID], [OID], [UnitCap], [Preset]) VALUES (@UID, @OID, @UnitCap, @Preset);
CREATE PROCEDURE spUpdateAlarmIn (@UID, @OID, @UnitCap, @Preset) AS
    UPDATE [AlarmIn] SET [OID] = @OID, [UnitCap] = @UnitCap, [Preset] = @Preset WHERE [UID] = @UID;
CREATE PROCEDURE spInsertAlarmOut (@UID, @OID, @UnitCap, @EventStatus, @IsActivation, @ActivationIndex) AS
    INSERT INTO [AlarmOut] ([UID], [OID], [UnitCap], [EventStatus], [IsActivation], [ActivationIndex]) VALUES (@UID, @OID, @UnitCap, @EventStatus, @IsActivation, @ActivationIndex);
CREATE PROCEDURE spUpdateAlarmOut (@UID, @OID, @UnitCap, @EventStatus, @IsActivation, @ActivationIndex) AS
    UPDATE [AlarmOut] SET [OID] = @OID, [UnitCap] = @UnitCap, [EventStatus] = @EventStatus, [IsActivation] = @IsActivation, [ActivationIndex] = @ActivationIndex WHERE [UID] = @UID;
CREATE PROCEDURE spInsertVideo (@UID, @OID, @UnitCap, @ResolutionCap, @FrameRateCap, @QualityCap, @ProfileToken, @SensorResolutionWidth, @SensorResolutionHeight) AS
    INSERT INTO [Video] ([UID], [OID], [UnitCap], [ResolutionCap], [FrameRateCap], [QualityCap], [ProfileToken], [SensorResolutionWidth], [SensorResolutionHeight]) VALUES (@UID, @OID, @UnitCap, @ResolutionCap, @FrameRateCap, @QualityCap, @ProfileToken, @SensorResolutionWidth, @SensorResolutionHeight);
CREATE PROCEDURE spUpdateVideo (@UID, @OID, @UnitCap, @ResolutionCap, @FrameRateCap, @QualityCap, @ProfileToken, @SensorResolutionWidth, @SensorResolutionHeight) AS
    UPDATE [Video] SET [OID] = @OID, [UnitCap] = @UnitCap, [ResolutionCap] = @ResolutionCap, [FrameRateCap] = @FrameRateCap, [QualityCap] = @QualityCap, [ProfileToken] = @ProfileToken, [SensorResolutionWidth] = @SensorResolutionWidth, [SensorResolutionHeight] = @SensorResolutionHeight WHERE [UID] = @UID;
CREATE PROCEDURE spInsertSchedule (@UID, @GUID, @RevisionNumber) AS
    INSERT INTO [ScheduleRecord] ([UID], [GUID], [RevisionNumber]) VALUES (@UID, @GUID, @RevisionNumber);
CREATE PROCEDURE spUpdateSchedule (@UID, @GUID, @RevisionNumber) AS
    UPDATE [ScheduleRecord] SET [GUID] = @GUID, [RevisionNumber] = @RevisionNumber WHERE [UID] = @UID;
CREATE PROCEDURE spInsertHoliday (@UID, @Date, @CycleType, @CycleCount, @RangeStart, @RangeType, @RangeCount, @RangeEnd, @Rule) AS
    INSERT INTO [Holiday] ([UID], [Date], [CycleType], [CycleCount], [RangeStart], [RangeType], [RangeCount], [RangeEnd], [Rule]) VALUES (@UID, @Date, @CycleType, @CycleCount, @RangeStart, @RangeType, @RangeCount, @RangeEnd, @Rule);
CREATE PROCEDURE spUpdateHoliday (@UID, @Date, @CycleType, @CycleCount, @RangeStart, @RangeType, @RangeCount, @RangeEnd, @Rule) AS
    UPDATE [Holiday] SET [Date] = @Date, [CycleType] = @CycleType, [CycleCount] = @CycleCount, [RangeStart] = @RangeStart, [RangeType] = @RangeType, [RangeCount] = @RangeCount, [RangeEnd] = @RangeEnd, [Rule] = @Rule WHERE [UID] = @UID;
CREATE PROCEDURE spInsertArchivngSchedule (@UID, @OverWriteFlag) AS
    INSERT INTO [ArchivingSchedule] ([UID], [OverWriteFlag]) VALUES (@UID, @OverWriteFlag);
CREATE PROCEDURE spUpdateArchivingSchedule (@UID, @OverWriteFlag) AS
    UPDATE [ArchivingSchedule] SET [OverWriteFlag] = @OverWriteFlag WHERE [UID] = @UID;
CREATE PROCEDURE spInsertArchivingTask (@UID, @TargetDisk, @Type, @Encrypt, @Period, @Priority) AS
    INSERT INTO [ArchivingTask] ([UID], [TargetDisk], [Type], [Encrypt], [Period], [Priority]) VALUES (@UID, @TargetDisk, @Type, @Encrypt, @Period, @Priority);
CREATE PROCEDURE spUpdateArchivingTask (@UID, @TargetDisk, @Type, @Encrypt, @Period, @Priority) AS
    UPDATE [ArchivingTask] SET [TargetDisk] = @TargetDisk, [Type] = @Type, [Encrypt] = @Encrypt, [Period] = @Period, [Priority] = @Priority WHERE [UID] = @UID;
CREATE PROCEDURE spInsertUser (@UID, @Type, @Password, @Phone, @Email, @FuncPermission) AS
    INSERT INTO [User] ([UID], [Type], [Password], [Phone], [Email], [FuncPermission]) VALUES (@UID, @Type, @Password, @Phone, @Email, @FuncPermission);
CREATE PROCEDURE spUpdateUser (@UID, @Password, @Phone, @Email, @FuncPermission) AS
    UPDATE [User] SET [Password] = @Password, [Phone] = @Phone, [Email] = @Email, [FuncPermission] = @FuncPermission WHERE [UID] = @UID;
CREATE PROCEDURE spInsertCameraAlarmIn (@CameraUID, @AlarmInUID) AS
    INSERT INTO [CameraAlarmIn] ([CameraUID], [AlarmInUID]) VALUES (@CameraUID, @AlarmInUID);
CREATE PROCEDURE spInsertUserGroupCamera (@UserGroupUID, @CameraUID) AS
    INSERT INTO [UserGroupCamera] ([UserGroupUID], [CameraUID]) VALUES (@UserGroupUID, @CameraUID);
CREATE PROCEDURE spInsertScheduleLine (@ScheduleUID, @DayOfWeek, @StartHour, @StartMin, @EndHour, @EndMin, @ScheduleType, @UseHoliday) AS
    INSERT INTO [ScheduleLine] ([ScheduleUID], [DayOfWeek], [StartHour], [StartMin], [EndHour], [EndMin], [ScheduleType], [UseHoliday]) VALUES (@ScheduleUID, @DayOfWeek, @StartHour, @StartMin, @EndHour, @EndMin, @ScheduleType, @UseHoliday);
CREATE PROCEDURE spInsertStorageDisk (@StorageUID, @Name, @DiskStatus, @FormatStatus) AS
    INSERT INTO [StorageDisk] ([StorageUID], [Name], [DiskStatus], [FormatStatus]) VALUES (@StorageUID, @Name, @DiskStatus, @FormatStatus);
CREATE PROCEDURE spUpdateStorageDisk (@StorageUID, @Name, @DiskStatus, @FormatStatus) AS
    UPDATE [StorageDisk] SET [DiskStatus] = @DiskStatus, [FormatStatus] = @FormatStatus WHERE [StorageUID] = @StorageUID AND [Name] = @Name;
CREATE PROCEDURE spInsertNetworkDisk (@StorageUID, @Name, @DiskStatus, @NasPath, @NasID, @NasPW, @WindowsID, @WindowsPW, @RetryTime, @RetryCount) AS
    INSERT INTO [NetworkDisk] ([StorageUID], [Name], [DiskStatus], [NasPath], [NasID], [NasPW], [WindowsID], [WindowsPW], [RetryTime], [RetryCount]) VALUES (@StorageUID, @Name, @DiskStatus, @NasPath, @NasID, @NasPW, @WindowsID, @WindowsPW, @RetryTime, @RetryCount);
CREATE PROCEDURE spUpdateNetworkDisk (@StorageUID, @Name, @DiskStatus, @NasPath, @NasID, @NasPW, @WindowsID, @WindowsPW, @RetryTime, @RetryCount) AS
    UPDATE [NetworkDisk] SET [DiskStatus] = @DiskStatus, [NasPath] = @NasPath, [NasID] = @NasID, [NasPW] = @NasPW, [WindowsID] = @WindowsID, [WindowsPW] = @WindowsPW, [RetryTime] = @RetryTime, [RetryCount] = @RetryCount WHERE [StorageUID] = @StorageUID AND [Name] = @Name;
CREATE PROCEDURE spInsertAutoRecoveryBackup (@ID, @UID, @OID, @DisConnTime, @ReConnTime, @CameraStatus, @ProcStatus, @ExcepStatus, @VideoSourceUID, @ReConnT, @TrackID, @IsDSTOn, @IsDSTOverlap) AS
    INSERT INTO [AutoRecoveryBackup] ([UID], [OID], [DisConnTime], [ReConnTime], [CameraStatus], [ProcStatus], [ExcepStatus], [VideoSourceUID], [ReConnT], [TrackID], [IsDSTOn], [IsDSTOverlap]) VALUES (@UID, @OID, @DisConnTime, @ReConnTime, @CameraStatus, @ProcStatus, @ExcepStatus, @VideoSourceUID, @ReConnT, @TrackID, @IsDSTOn, @IsDSTOverlap);
CREATE PROCEDURE spUpdateAutoRecoveryBackup (@ID, @UID, @OID, @DisConnTime, @ReConnTime, @CameraStatus, @ProcStatus, @ExcepStatus, @VideoSourceUID, @ReConnT, @TrackID, @IsDSTOn, @IsDSTOverlap) AS
    UPDATE [AutoRecoveryBackup] SET [UID] = @UID, [OID] = @OID, [DisConnTime] = @DisConnTime, [ReConnTime] = @ReConnTime, [CameraStatus] = @CameraStatus, [ProcStatus] = @ProcStatus, [ExcepStatus] = @ExcepStatus, [VideoSourceUID] = @VideoSourceUID, [ReConnT] = @ReConnT, [TrackID] = @TrackID, [IsDSTOn] = @IsDSTOn, [IsDSTOverlap] = @IsDSTOverlap WHERE [ID] = @ID;
CREATE PROCEDURE spInsertBookmark (@UID, @CameraUID, @CameraOID, @StartTime, @EndTime, @Description, @CreatedDate, @OverlapTrackID, @LockingFlag) AS
    INSERT INTO [Bookmark] ([UID], [CameraUID], [CameraOID], [StartTime], [EndTime], [Description], [CreatedDate], [OverlapTrackID], [LockingFlag]) VALUES (@UID, @CameraUID, @CameraOID, @StartTime, @EndTime, @Description, @CreatedDate, @OverlapTrackID, @LockingFlag);
CREATE PROCEDURE spUpdateBookmark (@UID, @Description) AS
    UPDATE [Bookmark] SET [Description] = @Description WHERE [UID] = @UID;
CREATE PROCEDURE spUpdateBookmarkCameraOID (@OldCameraOID, @NewCameraOID, @NewCameraUID) AS
    UPDATE [Bookmark] SET [CameraOID] = @NewCameraOID, [CameraUID] = @NewCameraUID WHERE [CameraOID] = @OldCameraOID;
CREATE PROCEDURE spInsertArchivingScheduleCamera (@UID, @CameraUID) AS
    INSERT INTO [ArchivingScheduleCamera] ([ScheduleUID], [CameraUID]) VALUES (@UID, @CameraUID);
CREATE PROCEDURE spInsertArchivingScheduleTask (@UID, @TaskUID) AS
    INSERT INTO [ArchivingScheduleTask] ([ScheduleUID], [TaskUID]) VALUES (@UID, @TaskUID);

-- Selects: the unit columns, then the columns of the kind
CREATE PROCEDURE spSelectMasterServerList AS
    SELECT u.[UID], u.[Type], u.[DepthP], u.[DepthL], u.[ParentPID], u.[ParentLID], u.[Name], u.[Status], u.[Description], k.[OID], k.[MacAddress], k.[NICName], k.[RemotePort], k.[PeerAddress], k.[ControlPort], k.[IPAddress1] FROM [Unit] AS u INNER JOIN [MasterServer] AS k ON u.[UID] = k.[UID] ORDER BY u.[UID];
CREATE PROCEDURE spSelectStorageServerList AS
    SELECT u.[UID], u.[Type], u.[DepthP], u.[DepthL], u.[ParentPID], u.[ParentLID], u.[Name], u.[Status], u.[Description], k.[OID], k.[MacAddress1], k.[MacAddress2], k.[RemotePort], k.[Bandwidth1], k.[Bandwidth2], k.[ProtocolType], k.[PeerAddress01], k.[PeerAddress02], k.[PeerAddress03], k.[PeerAddress04], k.[ControlPort], k.[MediaPort], k.[UserID], k.[Password], k.[MasterMAC], k.[ServerMode], k.[Version], k.[RecFileSize], k.[UseAutoRemoveFile], k.[AutoRemoveDay], k.[UseOverwrite], k.[MinFreeSpace], k.[NicUseCount], k.[NIC1], k.[NetCfgIPAddress1], k.[NIC2], k.[NetCfgIPAddress2], k.[MaxUserCount], k.[MulticastAddr], k.[MulticastPort], k.[MulticastTTL], k.[UseDDNS], k.[DDNSType], k.[DDNSHostName], k.[DDNSID], k.[DDNSPwd], k.[DDNSUpdateDuration], k.[Language], k.[DateFormat], k.[DateDelimeter], k.[TimeChangeOverwriteOption], k.[LogDuration], k.[SaveLogType], k.[DeviceEventSound], k.[RecordEventSound], k.[UseEventSoundType], k.[UseIPFilter], k.[AllowedIP1], k.[AllowedIP2], k.[AllowedIP3], k.[AllowedIP4], k.[AllowedIP5], k.[AllowedIP6], k.[AllowedIP7], k.[AllowedIP8], k.[AllowedIP9], k.[AllowedIP10], k.[WindowsID], k.[WindowsPwd], k.[SBRetryCycle], k.[SBRetryCount], k.[SBUseAutoRemoveFile], k.[SBAutoRemoveDay], k.[SRBFileSize], k.[SRBMinFreeSpace], k.[SRBUseAutoRemoveFile], k.[SRBAutoRemoveDay], k.[SRBUseOverwrite], k.[SRBRetryCycle], k.[UseSysRestart], k.[SysRestartDuration], k.[SysRestartTime], k.[NTPSetMode], k.[NTPServerAddr], k.[NTPUseSchedule], k.[NTPCycle], k.[HTTPPort], k.[RTSPPort], k.[RemovedAllocateDisk], k.[UseRecoverRec], k.[RemovedArchiveDisk], k.[RemovedRestoreDisk], k.[EventDiscardDuration], k.[RecEncryptKey], k.[RecEncryptType], k.[RecEncryptAlgorithm] FROM [Unit] AS u INNER JOIN [StorageServer] AS k ON u.[UID] = k.[UID] ORDER BY u.[UID];
CREATE PROCEDURE spSelectDeviceList AS
    SELECT u.[UID], u.[Type], u.[DepthP], u.[DepthL], u.[ParentPID], u.[ParentLID], u.[Name], u.[Status], u.[Description], k.[OID], k.[UnitCap], k.[VendorName], k.[ModelName], k.[Version], k.[AddressType], k.[MACAddress], k.[Address], k.[DevicePort], k.[HTTPPort], k.[UserID], k.[Password], k.[Enc], k.[DDNSID], k.[DisplayName], k.[ProtocolType], k.[RemoteName], k.[DeviceProtocolType], k.[IpAddress] FROM [Unit] AS u INNER JOIN [Device] AS k ON u.[UID] = k.[UID] ORDER BY u.[UID];
CREATE PROCEDURE spSelectCameraList AS
    SELECT u.[UID], u.[Type], u.[DepthP], u.[DepthL], u.[ParentPID], u.[ParentLID], u.[Name], u.[Status], u.[Description], k.[OID], k.[UnitCap], k.[PtzCap], k.[PlayCap], k.[SpeedCap], k.[SpeedSlowCap], k.[VideoOn], k.[AudioOn], k.[CovertOn], k.[ScheduleUID], k.[RecType], k.[MotionPreRecTime], k.[MotionPostRecTime], k.[AlarmPreRecTime], k.[AlarmPostRecTime], k.[VlossPreRecTime], k.[IVPreRecTime], k.[IVPostRecTime], k.[EventDuration], k.[VideoSourceCount], k.[LiveVideoSource], k.[RecordVideoSource], k.[LiveVideoSourceUID], k.[RecordVideoSourceUID], k.[NormalCamResolution], k.[NormalCamQuality], k.[NormalCamFrameRate], k.[ResolutionCap], k.[FrameRateCap], k.[QualityCap], k.[NormalRecFPS], k.[NormalRecFrameType], k.[EventRecFPS], k.[EventRecFrameType], k.[NormalMaxRecFPS], k.[NormalMaxRecFrameType], k.[EventMaxRecFPS], k.[EventMaxRecFrameType], k.[Disk], k.[IsActivation], k.[ActivationIndex], k.[ScheduleRemoteBackupUID], k.[RemoteOID], k.[RemoteName], k.[RemoteModel], k.[LiveVideoSource2], k.[LiveVideoSource2UID], k.[AutoRemoveDay], k.[AudioRecOn], k.[AudioPreRecTime], k.[AudioPostRecTime], k.[RemovedScheduleUID], k.[RemovedRecDisk], k.[ArchiveDisk], k.[AutoRecoveryBackupOn], k.[MobileVideoSource], k.[MobileVideoSourceUID], k.[RecEncryptOn], k.[RecordVideoSource2], k.[RecordVideoSource2UID], k.[EventRecordingProfile] FROM [Unit] AS u INNER JOIN [Camera] AS k ON u.[UID] = k.[UID] ORDER BY u.[UID];
CREATE PROCEDURE spSelectAlarmInList AS
    SELECT u.[UID], u.[Type], u.[DepthP], u.[DepthL], u.[ParentPID], u.[ParentLID], u.[Name], u.[Status], u.[Description], k.[OID], k.[UnitCap], k.[Preset] FROM [Unit] AS u INNER JOIN [AlarmIn] AS k ON u.[UID] = k.[UID] ORDER BY u.[UID];
CREATE PROCEDURE spSelectAlarmOutList AS
    SELECT u.[UID], u.[Type], u.[DepthP], u.[DepthL], u.[ParentPID], u.[ParentLID], u.[Name], u.[Status], u.[Description], k.[OID], k.[UnitCap], k.[EventStatus], k.[IsActivation], k.[ActivationIndex] FROM [Unit] AS u INNER JOIN [AlarmOut] AS k ON u.[UID] = k.[UID] ORDER BY u.[UID];
CREATE PROCEDURE spSelectVideoList AS
    SELECT u.[UID], u.[Type], u.[DepthP], u.[DepthL], u.[ParentPID], u.[ParentLID], u.[Name], u.[Status], u.[Description], k.[OID], k.[UnitCap], k.[ResolutionCap], k.[FrameRateCap], k.[QualityCap], k.[ProfileToken], k.[SensorResolutionWidth], k.[SensorResolutionHeight] FROM [Unit] AS u INNER JOIN [Video] AS k ON u.[UID] = k.[UID] ORDER BY u.[UID];
CREATE PROCEDURE spSelectScheduleRecordList AS
    SELECT u.[UID], u.[Type], u.[DepthP], u.[DepthL], u.[ParentPID], u.[ParentLID], u.[Name], u.[Status], u.[Description], k.[GUID], k.[RevisionNumber] FROM [Unit] AS u INNER JOIN [ScheduleRecord] AS k ON u.[UID] = k.[UID] ORDER BY u.[UID];
CREATE PROCEDURE spSelectHolidayList AS
    SELECT u.[UID], u.[Type], u.[DepthP], u.[DepthL], u.[ParentPID], u.[ParentLID], u.[Name], u.[Status], u.[Description], k.[Date], k.[CycleType], k.[CycleCount], k.[RangeStart], k.[RangeType], k.[RangeCount], k.[RangeEnd], k.[Rule] FROM [Unit] AS u INNER JOIN [Holiday] AS k ON u.[UID] = k.[UID] ORDER BY u.[UID];
CREATE PROCEDURE spSelectUserAndGroupList AS
    SELECT u.[UID], u.[Type], u.[DepthP], u.[DepthL], u.[ParentPID], u.[ParentLID], u.[Name], u.[Status], u.[Description], k.[Password], k.[Phone], k.[Email], k.[FuncPermission] FROM [Unit] AS u INNER JOIN [User] AS k ON u.[UID] = k.[UID] ORDER BY u.[UID];
CREATE PROCEDURE spSelectArchivingSchedule AS
    SELECT u.[UID], u.[Type], u.[DepthP], u.[DepthL], u.[ParentPID], u.[ParentLID], u.[Name], u.[Status], u.[Description], k.[OverWriteFlag] FROM [Unit] AS u INNER JOIN [ArchivingSchedule] AS k ON u.[UID] = k.[UID] ORDER BY u.[UID];
CREATE PROCEDURE spSelectArchivingTask AS
    SELECT u.[UID], u.[Type], u.[DepthP], u.[DepthL], u.[ParentPID], u.[ParentLID], u.[Name], u.[Status], u.[Description], k.[TargetDisk], k.[Type], k.[Encrypt], k.[Period], k.[Priority] FROM [Unit] AS u INNER JOIN [ArchivingTask] AS k ON u.[UID] = k.[UID] ORDER BY u.[UID];
CREATE PROCEDURE spSelectCameraAlarmInWithCUID (@CameraUID) AS
    SELECT [AlarmInUID], [CameraUID] FROM [CameraAlarmIn] WHERE [CameraUID] = @CameraUID;
CREATE PROCEDURE spSelectUserGroupCameraWithUGUID (@UserGroupUID) AS
    SELECT [CameraUID], [UserGroupUID] FROM [UserGroupCamera] WHERE [UserGroupUID] = @UserGroupUID;
CREATE PROCEDURE spSelectScheduleLineListWithSUIDWeek (@ScheduleUID, @DayOfWeek) AS
    SELECT [ScheduleUID], [DayOfWeek], [StartHour], [StartMin], [EndHour], [EndMin], [ScheduleType], [UseHoliday] FROM [ScheduleLine] WHERE [ScheduleUID] = @ScheduleUID AND [DayOfWeek] = @DayOfWeek;
CREATE PROCEDURE spSelectStorageDiskWithSUIDName (@StorageUID, @Name) AS
    SELECT [DiskStatus], [FormatStatus] FROM [StorageDisk] WHERE [StorageUID] = @StorageUID AND [Name] = @Name;
CREATE PROCEDURE spSelectStorageDiskWithSUID (@StorageUID) AS
    SELECT [Name], [DiskStatus], [FormatStatus] FROM [StorageDisk] WHERE [StorageUID] = @StorageUID;
CREATE PROCEDURE spSelectNetworkDiskWithSUIDName (@StorageUID, @Name) AS
    SELECT [DiskStatus], [NasPath], [NasID], [NasPW], [WindowsID], [WindowsPW], [RetryTime], [RetryCount] FROM [NetworkDisk] WHERE [StorageUID] = @StorageUID AND [Name] = @Name;
CREATE PROCEDURE spSelectNetworkDiskWithSUID (@StorageUID) AS
    SELECT [Name], [DiskStatus], [NasPath], [NasID], [NasPW], [WindowsID], [WindowsPW], [RetryTime], [RetryCount] FROM [NetworkDisk] WHERE [StorageUID] = @StorageUID;
CREATE PROCEDURE spSelectAutoRecoveryBackup AS
    SELECT [ID], [UID], [OID], [DisConnTime], [ReConnTime], [CameraStatus], [ProcStatus], [ExcepStatus], [VideoSourceUID], [ReConnT], [TrackID], [IsDSTOn], [IsDSTOverlap] FROM [AutoRecoveryBackup] ORDER BY [ID];
CREATE PROCEDURE spSelectBookmarkList (@CameraOID, @StartTime, @EndTime, @OverlapTrackID) AS
    SELECT [UID], [CameraUID], [CameraOID], [StartTime], [EndTime], [Description], [CreatedDate], [OverlapTrackID], [LockingFlag] FROM [Bookmark] WHERE [CameraOID] = @CameraOID AND [StartTime] >= @StartTime AND [StartTime] <= @EndTime AND [OverlapTrackID] = @OverlapTrackID;
CREATE PROCEDURE spSelectArchivingScheduleCameraWithScheduleUID (@UID) AS
    SELECT [ScheduleUID], [CameraUID] FROM [ArchivingScheduleCamera] WHERE [ScheduleUID] = @UID;
CREATE PROCEDURE spSelectArchivingScheduleTaskWithScheduleUID (@UID) AS
    SELECT [ScheduleUID], [TaskUID] FROM [ArchivingScheduleTask] WHERE [ScheduleUID] = @UID;
