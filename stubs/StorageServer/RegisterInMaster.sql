-- Registers the storage-server stand-in (StorageServer.ini: storage 1 on 127.0.0.1:4508) in the
-- master's database, as a client registers a storage, with the master itself (127.0.0.1, remote
-- port 4509), an admin user, and a camera device on that storage with one activated camera:
--   sqlite3 <install folder>/system/MS_MASTER.mdb < stubs/StorageServer/RegisterInMaster.sql
INSERT INTO [Unit] ([UID],[Type],[ParentPID],[Name]) VALUES (10,15,0,'Master'),(1,16,0,'Storage 1'),(2,17,0,'admin'),(3,3,1,'Camera device'),(4,4,3,'Camera 1');
INSERT INTO [MasterServer] ([UID],[MacAddress],[RemotePort],[PeerAddress]) VALUES (10,'00:00:00:00:00:00',4509,'127.0.0.1');
INSERT INTO [StorageServer] ([UID],[RemotePort],[PeerAddress01]) VALUES (1,4508,'127.0.0.1');
INSERT INTO [User] ([UID],[Type]) VALUES (2,17);
INSERT INTO [Device] ([UID],[UnitCap]) VALUES (3,'0');
INSERT INTO [Camera] ([UID],[UnitCap],[ResolutionCap],[FrameRateCap],[QualityCap],[IsActivation]) VALUES (4,'0','0','0','0',1);
