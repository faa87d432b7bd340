/*
 * Runs MediaMan end to end against local XnsCamera objects and checks what reaches its hub input.
 * The static constructor registers a sink that queues every MediaObj into one shared queue, then
 * starts the service once for the whole class. Connect sets up a camera on a port taken from the
 * device UID, sends DEVICE_CONNECT and returns the media ID that MediaCenter assigned. Take then
 * filters the shared queue by that media ID and media type. The queue is never drained, so each
 * test method uses its own device UID to keep its frames apart. The last tests call MediaSession
 * and DeviceSession directly, without the service.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Threading;
using CommonLib;
using CommonLib.Control;
using CommonLib.IManager;
using CommonLib.Units;
using DllMediaMan;
using Xunit;

// Camera frames through the SDK stand-in's camera, DeviceCenter and MediaCenter out of MediaMan to its hub input.
[Collection("Settings")]
public class MediaManTests
{
    /// <summary>
    /// Filled only by the hub's media callback and read only by Take. It holds every frame since
    /// the class started.
    /// </summary>
    static readonly ConcurrentQueue<MediaObj> s_media = new ConcurrentQueue<MediaObj>();
    /// <summary>
    /// The sink presents itself as SYSTEM_MAN and has only a media callback. That callback queues
    /// the object and returns 0.
    /// </summary>
    static readonly ManInputSink s_hub = new ManInputSink(MAN_TYPE.SYSTEM_MAN, null, null, null, m => { s_media.Enqueue(m); return 0; });
    /// <summary>
    /// The sink is accepted before StartService, so it is already in place when any test connects a
    /// device.
    /// </summary>
    static MediaManTests() { MediaMan.GetInstance().AcceptInput(s_hub); MediaMan.GetInstance().StartService(); }

    /// <summary>Sets up the camera at the device's address, then connects the device.</summary>
    static uint Connect(uint uid, Action<XnsCamera> setCamera, UNIT_TYPE type = UNIT_TYPE.IPCAM)
    {
        // For example, UID 3 gives port 20003. The camera and the Device must agree on this port
        // for the connect to reach this camera.
        int port = 20000 + (int)uid;
        // The caller's settings (intervals, GOP size, clock mode, lost frame) are applied before
        // the connect, so they hold from the first frame.
        setCamera(XnsCamera.At("127.0.0.1", port));
        Device dev = new Device { m_nUID = uid, m_nType = type, m_strAddress = "127.0.0.1", m_nDevicePort = port };
        // Byte 0 carries the camera OID header and byte 9 the UID. The first test checks that byte
        // 9 comes back on each delivered MediaObj.
        dev.m_byteOID[0] = (byte)OID_HEADER.OID_CAM; dev.m_byteOID[9] = (byte)uid;
        RequestObj req = new RequestObj { m_nCommand = REQ_TYPE.DEVICE_CONNECT };
        req.m_lstData.Add(dev);
        Assert.Equal(0, MediaMan.GetInstance().Request(req));
        // First throws if MediaCenter has no session for the UID, so the media session must exist
        // as soon as Request returns 0.
        return MediaCenter.GetInstance().m_lstMedia.First(s => s.m_nDeviceUID == uid).m_nMediaID;
    }

    /// <summary>
    /// Only the UID is set on the Device. The result is ignored, because this runs in finally
    /// blocks after the assertions.
    /// </summary>
    static void Disconnect(uint uid)
    {
        RequestObj req = new RequestObj { m_nCommand = REQ_TYPE.DEVICE_DISCONNECT };
        req.m_lstData.Add(new Device { m_nUID = uid });
        MediaMan.GetInstance().Request(req);
    }

    /// <summary>
    /// Polls every 20 ms, rebuilding the list from the whole queue in arrival order, until done
    /// holds or 5000 ms pass. The final assert turns a timeout into a "timed out" failure.
    /// </summary>
    static List<MediaObj> Take(uint mid, MEDIA_TYPE type, Func<List<MediaObj>, bool> done)
    {
        Stopwatch sw = Stopwatch.StartNew();
        List<MediaObj> got;
        do
        {
            Thread.Sleep(20);
            got = s_media.Where(m => m.m_nMediaID == mid && m.m_nMediaType == type).ToList();
        } while (!done(got) && sw.ElapsedMilliseconds < 5000);
        Assert.True(done(got), "timed out");
        return got;
    }

    /// <summary>
    /// Reads the first four bytes of a payload as a UInt32 in machine byte order. The tests compare
    /// this with the camera's running frame count.
    /// </summary>
    static uint Seq(byte[] data) => BitConverter.ToUInt32(data, 0);
    /// <summary>
    /// Whole seconds plus milliseconds. For example, high 1001 and low 250 give 1001.25.
    /// </summary>
    static double Time(MediaObj m) => m.m_nRecTimeHigh + m.m_nRecTimeLow / 1000.0;
    /// <summary>
    /// The current UTC time in time_t seconds, shifted by offset, for example +3600 for
    /// camera-clock mode.
    /// </summary>
    static double Now(int offset = 0) => NVRUtil.ConvertDateTimeToTimeT(DateTime.UtcNow) + offset;

    [Fact]
    public void FramesComeOutAsMediaObjWithRecordingTimes_MetadataWaitsForVideo()
    {
        uint mid = Connect(1, c => { c.m_nFrameInterval = 10; c.m_nGOPSize = 10; c.m_nIFrameInterval = 10; c.m_nMetaDataInterval = 4; });
        try
        {
            List<MediaObj> video = Take(mid, MEDIA_TYPE.VIDEO, l => l.Count >= 12);
            // Payload counters 1 to 12, in order, show that no frame was dropped or reordered.
            Assert.Equal(Enumerable.Range(1, 12).Select(i => (uint)i), video.Take(12).Select(m => Seq(m.m_lstFrameData[0])));
            Assert.Equal(Enumerable.Range(1, 12).Select(i => (uint)i), video.Take(12).Select(m => m.m_nFrameSequence));
            // With an I-frame every 10 frames, frame 11 (index 10) starts a new GOP and frame 10
            // (index 9) is still a P-frame.
            Assert.Equal(FRAME_TYPE.I_FRAME, video[10].m_nFrameType);
            Assert.Equal(FRAME_TYPE.P_FRAME, video[9].m_nFrameType);
            Assert.Equal(STREAM_TYPE.LIVE, video[0].m_nStreamType);
            Assert.Equal(1u, video[0].m_aOID[9]);
            Assert.All(video, m => Assert.InRange(Time(m), Now() - 2, Now() + 2));
            // Record times must rise strictly from frame to frame, not just stay within the
            // two-second window.
            for (int i = 1; i < video.Count; i++) Assert.True(Time(video[i]) > Time(video[i - 1]));

            List<MediaObj> audio = Take(mid, MEDIA_TYPE.AUDIO, l => l.Count >= 5);
            Assert.All(audio, m => Assert.InRange(Time(m), Now() - 2, Now() + 2));

            // Metadata 1 goes before the first video frame: no video time yet, so it is dropped.
            List<MediaObj> meta = Take(mid, MEDIA_TYPE.METADATA, l => l.Count >= 2);
            // The first two delivered metadata objects carry payload counters 2 and 3.
            Assert.Equal(new uint[] { 2, 3 }, meta.Take(2).Select(m => Seq(m.m_btMetaData)));
            // The first metadata time is not earlier than the second of the first video frame.
            Assert.True(Time(meta[0]) >= video[0].m_nRecTimeHigh);
        }
        finally { Disconnect(1); }
    }

    [Theory]
    [InlineData(true, 0)]       // timestamp mode: the time the frames came in
    [InlineData(false, 3600)]   // camera-clock mode: the camera's clock, an hour ahead
    public void TimestampAndCameraClockModes(bool timestampMode, int expectedOffset)
    {
        // Both cases give the camera the same 3600-second clock offset. Only the mode decides
        // which clock the expected window follows.
        uint mid = Connect(2, c => { c.m_nFrameInterval = 10; c.m_bTimestampMode = timestampMode; c.m_nClockOffset = 3600; });
        try
        {
            List<MediaObj> video = Take(mid, MEDIA_TYPE.VIDEO, l => l.Count >= 5);
            Assert.All(video, m => Assert.InRange(Time(m), Now(expectedOffset) - 2, Now(expectedOffset) + 2));
        }
        finally { Disconnect(2); }
    }

    [Theory]
    [InlineData(12, 0, new uint[] { 11, 12 })]             // P-frames past the announced GOP of 10
    [InlineData(10, 5, new uint[] { 5, 6, 7, 8, 9, 10 })]  // frame 5 lost: the P-frames after the gap go too
    public void BadFrameSequencesAreDropped(uint iFrameInterval, uint lost, uint[] dropped)
    {
        // Traced with GOP 10. With I-frames every 12, frames 11 and 12 are P-frames beyond the GOP
        // and are dropped, and frame 13 resumes. With frame 5 lost, frames 6 to 10 depend on it
        // and are dropped until I-frame 11.
        uint mid = Connect(3, c => { c.m_nFrameInterval = 5; c.m_nGOPSize = 10; c.m_nIFrameInterval = iFrameInterval; c.m_nLostSequence = lost; });
        try
        {
            // The test waits until counter 14 has arrived. TakeWhile then ignores anything later.
            List<MediaObj> video = Take(mid, MEDIA_TYPE.VIDEO, l => l.Any(m => Seq(m.m_lstFrameData[0]) >= 14));
            IEnumerable<uint> expected = Enumerable.Range(1, 14).Select(i => (uint)i).Except(dropped);
            Assert.Equal(expected, video.Select(m => Seq(m.m_lstFrameData[0])).TakeWhile(s => s <= 14));
        }
        finally { Disconnect(3); }
    }

    [Fact]
    public void MediaSessionsCloseOneAtATimeOrAll()
    {
        XnsCamera cam1 = null, cam2 = null;
        // The setCamera callbacks capture both cameras so the test can check their open streams.
        uint mid1 = Connect(4, c => cam1 = c), mid2 = Connect(5, c => cam2 = c);
        // A media open from the hub opens a second stream on device 4.
        RequestObj open = new RequestObj { m_nCommand = REQ_TYPE.MEDIA_OPEN };
        // m_nParentUID picks device 4. Request writes the new media ID back into m_nAgentMID,
        // which the test reads next.
        MediaReq req = new MediaReq { m_nParentUID = 4, m_nUID = 40, m_nVideoUID = 41, m_nStreamType = STREAM_TYPE.LIVE };
        open.m_lstData.Add(req);
        Assert.Equal(0, MediaMan.GetInstance().Request(open));
        uint mid3 = req.m_nAgentMID;
        Assert.True(cam1.IsOpen(mid3));
        Assert.Equal(41u, MediaCenter.GetInstance().GetMediaSession(mid3).m_nVideoUID);

        RequestObj close = new RequestObj { m_nCommand = REQ_TYPE.MEDIA_CLOSE };
        close.m_lstData.Add(new MediaReq { m_nAgentMID = mid3 });
        Assert.Equal(0, MediaMan.GetInstance().Request(close));
        Assert.False(cam1.IsOpen(mid3));
        Assert.Null(MediaCenter.GetInstance().GetMediaSession(mid3));
        Assert.True(cam1.IsOpen(mid1));
        // A second close of the same media ID returns -1 once its session is gone.
        Assert.Equal(-1, MediaMan.GetInstance().Request(close));

        // Stopping the service closes every stream that is still open and empties both the media
        // list and the device sessions.
        MediaMan.GetInstance().StopService();
        Assert.False(cam1.IsOpen(mid1));
        Assert.False(cam2.IsOpen(mid2));
        Assert.Empty(MediaCenter.GetInstance().m_lstMedia);
        Assert.Null(DeviceCenter.GetInstance().GetDeviceSession(4));
    }

    [Fact]
    public void CalibrateRecTime_StepsFromItsAnchor_AndReanchors()
    {
        // A fresh session with no anchor yet.
        MediaSession s = new MediaSession();
        uint high = 0, low = 0;
        // Arguments are the arrival second, the frame timestamp in milliseconds (as the steps
        // show) and the replay sequence. For example, 6250 - 5000 = 1250 ms after an anchor of
        // 1000 gives "1001.250". Low is printed unpadded.
        Func<uint, uint, uint, string> at = (rec, ts, replay) =>
            s.CalibrateRecTime(rec, ts, ref high, ref low, 1, MEDIA_TYPE.AUDIO, 1, replay) ? high + "." + low : "dropped";
        Assert.Equal("1000.0", at(1000, 5000, 1));     // first frame: anchored on the second it came in
        Assert.Equal("1001.250", at(1001, 6250, 1));   // steps by the timestamp
        Assert.Equal("1002.0", at(1002, 4000, 1));     // timestamp went back: anchored again
        Assert.Equal("1009.0", at(1009, 4500, 1));     // 6.5 s behind the time it came in: anchored again
        Assert.Equal("1010.0", at(1010, 4600, 2));     // a new replay sequence: anchored again
        Assert.Equal("dropped", at(1011, 5600, 0));    // an older replay sequence
    }

    /// <summary>
    /// Builds a Device whose OID has the given header byte and the UID in byte 9, so the same head
    /// and UID always give the same OID.
    /// </summary>
    static Device Dev(byte head, uint uid, UNIT_TYPE type, string name = "")
    {
        Device d = new Device { m_nUID = uid, m_nType = type, m_strName = name };
        d.m_byteOID[0] = head; d.m_byteOID[9] = (byte)uid;
        return d;
    }

    [Fact]
    public unsafe void DeviceSession_KeepsUnitsByOid_AndTellsIpCams()
    {
        // The session's UID 7 matches the device's UID, which IsIpcam falls back on.
        DeviceSession session = new DeviceSession { m_nUID = 7 };
        Device dev = Dev((byte)OID_HEADER.OID_NVR, 7, UNIT_TYPE.IPCAM, "a");
        Camera cam = new Camera { m_nUID = 8 };
        cam.m_byteOID[0] = (byte)OID_HEADER.OID_CAM;
        session.AddObject(new Unit { m_nUID = 5 });   // a type without an OID, held as it is
        session.AddObject(dev);
        session.AddObject(cam);
        session.AddObject(Dev((byte)OID_HEADER.OID_NVR, 7, UNIT_TYPE.IPCAM, "b"));   // same OID: replaced
        // The three units are the plain Unit, device "b" (which replaced "a") and the camera.
        Assert.Equal(3, session.m_lstUnit.Count);
        Assert.Equal("b", session.GetObject(dev.m_byteOID).m_strName);
        // UpdateObject returns 0 when a held unit has the same OID.
        Assert.Equal(0, session.UpdateObject(Dev((byte)OID_HEADER.OID_NVR, 7, UNIT_TYPE.IPCAM, "c")));
        Assert.Equal("c", ((Device)session.GetObject(7u)).m_strName);
        // Replacing by OID keeps the unit's place in the list.
        Assert.Equal(new uint[] { 5, 7, 8 }, session.m_lstUnit.Select(u => u.m_nUID));
        Assert.Same(session.m_lstUnit[2], session.GetObject(cam.m_byteOID));
        // An OID the session does not hold returns -1 and changes nothing.
        Assert.Equal(-1, session.UpdateObject(Dev((byte)OID_HEADER.OID_NVR, 9, UNIT_TYPE.IPCAM)));

        // A native object list on the stack with two entries: the camera's OID, then the device's.
        xns_object_tag* objs = stackalloc xns_object_tag[2];
        xns_objects_tag list = new xns_objects_tag { m_i32ObjNum = 2, m_pObjInfo = objs };
        for (int i = 0; i < 10; i++) { objs[0].m_OID[i] = cam.m_byteOID[i]; objs[1].m_OID[i] = dev.m_byteOID[i]; }
        Assert.True(session.IsIpcam(&list));
        objs[1].m_OID[9] = 99;   // unknown OID: the session's own device by m_nUID
        Assert.True(session.IsIpcam(&list));
        DeviceSession camSession = new DeviceSession { m_nUID = 8 };   // its UID names a camera
        camSession.AddObject(cam);
        // Here the session's UID names a camera, not an IPCAM device, so the answer is false.
        Assert.False(camSession.IsIpcam(&list));
        session.UpdateObject(Dev((byte)OID_HEADER.OID_NVR, 7, UNIT_TYPE.DVR));
        // The same list is no longer an IP camera once the device's type is DVR.
        Assert.False(session.IsIpcam(&list));

        // The first delete removes the device and returns 0. The second finds nothing and returns
        // -1.
        Assert.Equal(0, session.DeleteObject(dev));
        Assert.Equal(-1, session.DeleteObject(dev));
        Assert.Null(session.GetObject(dev.m_byteOID));
        // Without the device, neither the listed OID nor the fallback by UID finds an IPCAM.
        Assert.False(session.IsIpcam(&list));
    }
}
