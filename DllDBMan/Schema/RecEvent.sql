-- Record-event database (system/<RECDBVersion>.mdb and the per-recording-file databases the
-- record-event requests name), derived from OLEDBAdapter: the columns in the order of its
-- "INSERT INTO RecEvent VALUES (...)", typed as its readers cast them (int, string, byte[]).
CREATE TABLE [RecEvent] (
    [CamOID] TEXT NOT NULL DEFAULT '',
    [Date] TEXT NOT NULL DEFAULT '',
    [FileName] TEXT NOT NULL DEFAULT '',
    [Hour] INT NOT NULL DEFAULT 0,
    [Min] INT NOT NULL DEFAULT 0,
    [Sec] INT NOT NULL DEFAULT 0,
    [MSec] INT NOT NULL DEFAULT 0,
    [EventStartIdx] INT NOT NULL DEFAULT 0,
    [EventCnt] INT NOT NULL DEFAULT 0,
    [EventArray] BLOB NOT NULL DEFAULT x'',
    [UserEventStartIdx] INT NOT NULL DEFAULT 0,
    [UserEventCnt] INT NOT NULL DEFAULT 0,
    [UserEventArray] BLOB NOT NULL DEFAULT x'',
    [Drive] INT NOT NULL DEFAULT 0
);
