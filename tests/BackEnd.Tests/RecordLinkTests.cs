/*
 * Links StrgRecordMan to a RecordServer over loopback. The constructor starts the server, writes
 * an MSInfo.ini with the server's control and media ports into a temp folder, and points
 * MSInfoManager there. It also gives the manager a Hub sink that queues responses, events and
 * media. Tests drive the server with text commands and poll with Hub.Wait: first-info exchange,
 * media open and close, media relayed both ways, reconnect after a drop, and heartbeat expiry.
 * VnpFramingTests check without a server how sessions decide a received VNP frame is complete and
 * how media headers are split. A final test runs a real socket against a TcpListener.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using CommonLib;
using CommonLib.Control;
using CommonLib.IManager;
using DllStrgRecordMan;
using MSLib.MSInfo;
using NetServerLib;
using RecordService;
using Xunit;

namespace BackEnd.Tests
{
    /// <summary>The storage's record manager linked to the record service stand-in over loopback.</summary>
    [Collection("Settings")]
    public class RecordLinkTests : IDisposable
    {
        private RecordServer m_Server = new RecordServer();
        private StrgRecordMan m_RecMan = new StrgRecordMan();
        private Hub m_Hub = new Hub();
        /// <summary>
        /// A new folder per test instance, removed again in Dispose.
        /// </summary>
        private string m_strDir = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N"));

        public RecordLinkTests()
        {
            m_Server.m_Output = TextWriter.Null;
            // The INI below is written only after Start, because the ports are read back from the
            // server.
            m_Server.Start(0, 0);
            Directory.CreateDirectory(m_strDir);
            File.WriteAllText(Path.Combine(m_strDir, "MSInfo.ini"), string.Format(
                "[Record]\nRecordServiceIP=127.0.0.1\nRecordControlPort={0}\nRecordMediaPort={1}\n", m_Server.ControlPort, m_Server.MediaPort));
            // The manager takes the record service address and ports from this folder, so it is
            // set before any StartService.
            MSInfoManager.Path = m_strDir;
            // The hub is attached first so responses and events from the first connect are caught.
            m_RecMan.AcceptInput(m_Hub.m_Sink);
        }

        public void Dispose()
        {
            // The manager stops before the server, and the folder is deleted last.
            m_RecMan.StopService();
            m_Server.Stop();
            Directory.Delete(m_strDir, true);
        }

        [Fact]
        public void FirstInfoAnsweredAndControlObjectsReachTheManager()
        {
            // Queued before the manager starts. The REC_FIRST_INFO response then carries this open
            // for video 7, and the manager registers unit 7.
            m_Server.Command("req MEDIA_OPEN 7");
            m_RecMan.StartService();

            RequestObj first = m_Hub.Response(REQ_TYPE.REC_FIRST_INFO);
            Assert.Equal(7u, ((MediaReq)first.m_lstData.Single()).m_nVideoUID);
            Assert.NotNull(m_RecMan.m_MediaCenter.GetUnit(7));

            m_Server.Command("event RECORD_START");
            // An event sent by the server is passed on to the hub.
            Assert.True(Hub.Wait(() => m_Hub.m_lstEvent.Any(e => e.m_nEventType == EVENT_TYPE.RECORD_START)));

            m_Server.Command("req MEDIA_CLOSE 7");
            m_Hub.Response(REQ_TYPE.MEDIA_CLOSE);
            // A MEDIA_CLOSE from the server removes the unit from the manager's media center.
            Assert.Null(m_RecMan.m_MediaCenter.GetUnit(7));

            RequestObj open = new RequestObj();
            open.m_nCommand = REQ_TYPE.MEDIA_OPEN;
            open.m_lstData.Add(new MediaReq { m_nVideoUID = 9 });
            // This time the open comes from the hub's side through the manager's first input. It
            // is registered locally and forwarded to the server.
            Assert.Equal(0, m_RecMan.m_lstInputSink[0].Request(open));
            Assert.NotNull(m_RecMan.m_MediaCenter.GetUnit(9));
            // The server's request dictionary is read under a lock on the dictionary itself.
            Assert.True(Hub.Wait(() => { lock (m_Server.m_dicMediaReq) return m_Server.m_dicMediaReq.ContainsKey(9); }));
        }

        [Fact]
        public void MediaSessionsAnnounceTheirTypeAndCarryMediaBothWays()
        {
            m_RecMan.StartService();
            // After start, three media sessions each announce a type other than NONE.
            Assert.True(Hub.Wait(() => m_Server.Sessions().Count(s => s.m_nMediaSessType != ObjectConvert.MEDIA_SESSION_TYPE.NONE) == 3));
            // Sorting makes the comparison independent of connect order: one session each for
            // audio, metadata and video.
            Assert.Equal(new[] { "AUDIO", "METADATA", "VIDEO" },
                m_Server.Sessions().Where(s => s.m_bMedia).Select(s => s.m_nMediaSessType.ToString()).OrderBy(s => s));

            MediaObj media = new MediaObj();
            media.m_aOID = new byte[] { 1, 2, 3, 4, 5, 6, 7, 8, 9, 10 };
            media.m_nMediaType = MEDIA_TYPE.METADATA;
            media.m_nFrameSequence = 42;
            media.m_nFrameType = FRAME_TYPE.I_FRAME;
            media.m_nCodecType = CODEC_TYPE.H264;
            media.m_i64Time = 0x0102030405060708;
            media.m_nWidth = 1920;
            media.m_nUID = 77;
            // 3000 payload bytes, each being its index cut to a byte.
            media.m_lstFrameData.Add(Enumerable.Range(0, 3000).Select(i => (byte)i).ToArray());
            media.m_btMetaData = new byte[] { 9, 8, 7, 6, 5 };
            // the hub hands media to the manager through the manager's input
            Assert.Equal(0, m_RecMan.m_lstInputSink[0].m_deleOnMedia(media));

            Assert.True(Hub.Wait(() => { lock (m_Server.m_lstMedia) return m_Server.m_lstMedia.Count == 1; }));
            KeptMedia kept = m_Server.m_lstMedia[0];
            // Metadata travels over the metadata session.
            Assert.Equal(ObjectConvert.MEDIA_SESSION_TYPE.METADATA, kept.m_nSessType);
            Assert.Equal(media.m_aOID, kept.m_Header.m_aWVNP_OID);
            // Every header field set above comes back unchanged on the server side.
            Assert.Equal((42u, FRAME_TYPE.I_FRAME, CODEC_TYPE.H264, 0x0102030405060708L, 1920, 77u),
                (kept.m_Header.m_nFrameSequence, kept.m_Header.m_nFrameType, kept.m_Header.m_nCodecType, kept.m_Header.m_i64Time, kept.m_Header.m_nWidth, kept.m_Header.m_nUID));
            Assert.Equal(media.m_lstFrameData[0], kept.m_btFrame);
            Assert.Equal(media.m_btMetaData, kept.m_btMetaData);

            // The server sends a 5000-byte frame for UID 7. It arrives as a video I-frame with
            // sequence 1, UID 7 in OID byte 0, and payload bytes i cut to a byte for i from 1 to
            // 5000.
            m_Server.Command("frame 7 5000");
            Assert.True(Hub.Wait(() => m_Hub.m_lstMedia.Count == 1));
            MediaObj back = m_Hub.m_lstMedia.Single();
            Assert.Equal((7u, MEDIA_TYPE.VIDEO, FRAME_TYPE.I_FRAME, 1u), (back.m_nUID, back.m_nMediaType, back.m_nFrameType, back.m_nFrameSequence));
            Assert.Equal(new byte[] { 7, 0, 0, 0, 0, 0, 0, 0, 0, 0 }, back.m_aOID);
            Assert.Equal(Enumerable.Range(1, 5000).Select(i => (byte)i), back.m_lstFrameData.Single());
        }

        [Fact]
        public void ReconnectsAfterTheServiceDropsTheLink()
        {
            m_Server.Command("req MEDIA_OPEN 7");
            m_RecMan.StartService();
            m_Hub.Response(REQ_TYPE.REC_FIRST_INFO);
            Assert.True(Hub.Wait(() => m_Server.Sessions().Count(s => s.m_nMediaSessType != ObjectConvert.MEDIA_SESSION_TYPE.NONE) == 3));

            m_Server.Command("drop");
            // the open requests are closed towards the hub, then everything connects again
            Assert.True(Hub.Wait(() => m_Hub.m_lstEvent.Any(e => e.m_nEventType == EVENT_TYPE.MEDIA_CLOSE && ((MediaReq)e.m_lstData[0]).m_nVideoUID == 7)));
            // The second REC_FIRST_INFO shows a new control connection. It gets up to 10 s because
            // reconnecting takes a delay.
            Assert.True(Hub.Wait(() => m_Hub.m_lstResponse.Count(r => r.m_nCommand == REQ_TYPE.REC_FIRST_INFO) == 2, 10000));
            Assert.Equal(2, m_Server.m_nControlAccepted);
            // After reconnecting, the first info again carries the open for video 7, so the unit
            // is back.
            Assert.NotNull(m_RecMan.m_MediaCenter.GetUnit(7));
            Assert.True(Hub.Wait(() => m_Server.Sessions().Count(s => s.m_nMediaSessType != ObjectConvert.MEDIA_SESSION_TYPE.NONE) == 3));
        }

        [Fact]
        public void SilentLinkExpiresAndReconnects()
        {
            m_RecMan.StartService();
            m_Hub.Response(REQ_TYPE.REC_FIRST_INFO);
            // The server stops sending heartbeats, so the link only goes silent.
            m_Server.Command("heartbeat off");
            Thread.Sleep(DEF_NETWORK.HEARTBEAT_TIME * 8);
            // After eight heartbeat periods the link is still the first one and not yet expired.
            Assert.Equal(1, m_Server.m_nControlAccepted);
            Assert.False(m_RecMan.m_ControlSession.IsExpiredHeartBeat());

            // past ten heartbeats without a frame the manager drops the link; it comes back 3 s later
            Assert.True(Hub.Wait(() => m_Server.m_nControlAccepted == 2, 12000));
        }

        /// <summary>Stands in for the system manager: keeps what the record manager hands it.</summary>
        internal class Hub
        {
            public ConcurrentQueue<RequestObj> m_lstResponse = new ConcurrentQueue<RequestObj>();
            public ConcurrentQueue<EventObj> m_lstEvent = new ConcurrentQueue<EventObj>();
            public ConcurrentQueue<MediaObj> m_lstMedia = new ConcurrentQueue<MediaObj>();
            public ManInputSink m_Sink;

            public Hub()
            {
                // The request callback answers 0 and keeps nothing. Responses, events and media go
                // into their own queues.
                m_Sink = new ManInputSink(MAN_TYPE.SYSTEM_MAN, r => 0,
                    r => { m_lstResponse.Enqueue(r); return 0; },
                    e => { m_lstEvent.Enqueue(e); return 0; },
                    m => { m_lstMedia.Enqueue(m); return 0; });
            }

            /// <summary>
            /// Waits up to five seconds and returns the first match, leaving it queued, so a second
            /// call with the same command returns the same object.
            /// </summary>
            public RequestObj Response(REQ_TYPE command)
            {
                Assert.True(Wait(() => m_lstResponse.Any(r => r.m_nCommand == command)), command + " not answered");
                return m_lstResponse.First(r => r.m_nCommand == command);
            }

            /// <summary>
            /// The condition is checked before the deadline each round, so a condition met just at
            /// the deadline still returns true. Polling is every 20 ms.
            /// </summary>
            public static bool Wait(Func<bool> condition, int nTimeout = 5000)
            {
                DateTime end = DateTime.UtcNow.AddMilliseconds(nTimeout);
                while (!condition())
                {
                    if (DateTime.UtcNow > end)
                        return false;
                    Thread.Sleep(20);
                }
                return true;
            }
        }
    }

    /// <summary>VNP framing and the MEDIA_OBJECT_HEADER layout, as the sessions read them.</summary>
    public class VnpFramingTests
    {
        /// <summary>
        /// Exposes the protected completeness check of a control session that has no manager.
        /// </summary>
        private class ControlProbe : ControlSession
        {
            public ControlProbe() : base(null) { }
            public bool Done(RecvPacket packet) { return IsDoneRecvPacket(packet); }
        }

        private class MediaProbe : MediaSession
        {
            public MediaProbe(BaseMan man) : base(man, ObjectConvert.MEDIA_SESSION_TYPE.VIDEO) { }
            public bool Done(RecvPacket packet) { return IsDoneRecvPacket(packet); }
        }

        /// <summary>
        /// Layout: three delimiter characters, byte 3 left zero, byte 4 set to 1, byte 5 the type,
        /// bytes 6 to 9 the payload length as a UInt32, then the payload. For example, 100 bytes of
        /// payload give a 110-byte frame.
        /// </summary>
        private static byte[] Frame(string strDelimiter, byte type, byte[] payload)
        {
            byte[] frame = new byte[10 + payload.Length];
            for (int i = 0; i < 3; i++)
                frame[i] = (byte)strDelimiter[i];
            frame[4] = 1;
            frame[5] = type;
            BitConverter.GetBytes((uint)payload.Length).CopyTo(frame, 6);
            payload.CopyTo(frame, 10);
            return frame;
        }

        /// <summary>
        /// Sets Length to the larger of 64 and the byte count, copies nRecvLength bytes into Buffer
        /// and records them as received.
        /// </summary>
        private static RecvPacket Packet(byte[] bytes, int nRecvLength)
        {
            RecvPacket packet = new RecvPacket(64);
            packet.Length = Math.Max(64, bytes.Length);
            Buffer.BlockCopy(bytes, 0, packet.Buffer, 0, nRecvLength);
            packet.RecvLength = nRecvLength;
            return packet;
        }

        [Theory]
        [InlineData(false, "VNP", 9, false, 0)]     // short header
        [InlineData(false, "VNQ", 110, false, 0)]   // wrong delimiter
        [InlineData(false, "VNP", 60, false, 0)]    // partial payload: wait, buffer grown
        [InlineData(false, "VNP", 130, true, 110)]  // whole frame, bytes of the next one behind it
        [InlineData(true, "VNP", 9, false, 0)]
        [InlineData(true, "VNQ", 110, false, 0)]
        [InlineData(true, "VNP", 60, false, 0)]
        [InlineData(true, "VNP", 130, true, 110)]
        public void FrameIsHeaderPlusPayloadLength(bool bMedia, string strDelimiter, int nRecv, bool bDone, int nPacketLength)
        {
            // A 110-byte frame followed by 20 bytes of a next frame, 130 in all.
            byte[] bytes = Frame(strDelimiter, 2, new byte[100]).Concat(new byte[20]).ToArray();
            RecvPacket packet = new RecvPacket(64);
            Buffer.BlockCopy(bytes, 0, packet.Buffer, 0, Math.Min(64, nRecv));
            packet.RecvLength = Math.Min(64, nRecv);
            // Receive counts up to 64 fit the default packet. Larger counts need the bigger packet
            // from Packet.
            if (nRecv > 64)
                packet = Packet(bytes, nRecv);

            // Both session kinds must give the same answers for the same bytes.
            bool bResult = bMedia ? new MediaProbe(null).Done(packet) : new ControlProbe().Done(packet);

            Assert.Equal(bDone, bResult);
            Assert.Equal(nPacketLength, packet.PacketLength);
            // Once a valid header has arrived, the buffer must have room for the whole 110-byte
            // frame, even if the payload is still partial.
            if (strDelimiter == "VNP" && nRecv >= 10)
                Assert.True(packet.Length >= 110);
        }

        [Theory]
        [InlineData(false)]
        [InlineData(true)]
        public void PayloadOverTheMaximumIsNotFramed(bool bMedia)
        {
            byte[] header = Frame("VNP", 2, new byte[0]);
            // One past VNP_HEADER.MAX_PAYLOAD makes the header invalid.
            BitConverter.GetBytes(VNP_HEADER.MAX_PAYLOAD + 1).CopyTo(header, 6);
            RecvPacket packet = Packet(header, header.Length);

            Assert.False(bMedia ? new MediaProbe(null).Done(packet) : new ControlProbe().Done(packet));
            // The buffer is not grown to fit an oversized frame.
            Assert.Equal(64, packet.Length);
        }

        [Theory]
        [InlineData(10, 0, true)]
        [InlineData(6, 4, true)]
        [InlineData(11, 0, false)]  // frame length past the frame
        [InlineData(6, 5, false)]   // metadata past the frame
        [InlineData(-1, 0, false)]
        public void MediaHeaderLengthsMustFitTheFrame(int nFrameLength, int nMetadataLength, bool bDelivered)
        {
            StrgRecordMan recMan = new StrgRecordMan();
            RecordLinkTests.Hub hub = new RecordLinkTests.Hub();
            recMan.AcceptInput(hub.m_Sink);

            MEDIA_OBJECT_HEADER header = new MEDIA_OBJECT_HEADER();
            header.m_aWVNP_OID = new byte[10];
            header.m_nFrameSequence = 5;
            header.m_nFrameLength = nFrameLength;
            header.m_nMetadataLength = nMetadataLength;
            // The header struct is followed by ten bytes, 1 to 10. Frame data plus metadata must
            // fit in those ten: 10+0 and 6+4 fit, while 11+0, 6+5 and -1 do not.
            byte[] payload = ServiceSession.StructToBytes(header).Concat(Enumerable.Range(1, 10).Select(i => (byte)i)).ToArray();
            byte[] frame = Frame("VNP", 4, payload);

            // OnReceived is called directly, with no socket, so delivery depends only on the
            // header check.
            new MediaProbe(recMan).OnReceived(Packet(frame, frame.Length));

            Assert.Equal(bDelivered, hub.m_lstMedia.Count == 1);
            if (bDelivered)
            {
                MediaObj media = hub.m_lstMedia.Single();
                Assert.Equal(Enumerable.Range(1, nFrameLength).Select(i => (byte)i), media.m_lstFrameData.Single());
                // The frame takes the first nFrameLength bytes and the metadata the bytes after
                // them. Metadata stays null when its length is 0.
                Assert.Equal(nMetadataLength == 0 ? null : Enumerable.Range(nFrameLength + 1, nMetadataLength).Select(i => (byte)i).ToArray(), media.m_btMetaData);
            }
        }

        [Fact]
        public void SessionConnectsSendsReceivesSplitFramesAndReportsTheDrop()
        {
            TcpListener listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            StrgRecordMan recMan = new StrgRecordMan();
            RecordLinkTests.Hub hub = new RecordLinkTests.Hub();
            recMan.AcceptInput(hub.m_Sink);
            recMan.m_ControlSession = new ControlSession(recMan);
            NetworkInfo netInfo = new NetworkInfo();
            netInfo.m_lstNicInfo = new List<NicInfo> { new NicInfo { m_strIPAddress = "127.0.0.1" } };
            // A media unit is open so that dropping the link has something to close towards the
            // hub.
            recMan.m_MediaCenter.UpdateUnit(new MediaReq { m_nVideoUID = 3 });
            MediaSession media = new MediaSession(recMan, ObjectConvert.MEDIA_SESSION_TYPE.VIDEO);
            try
            {
                // The control session connects to the listener from the NIC's address. Its first
                // frame is checked below.
                recMan.m_ControlSession.Connect(netInfo, ((IPEndPoint)listener.LocalEndpoint).Port);
                using (Socket peer = listener.AcceptSocket())
                {
                    // the session's first frame: REC_FIRST_INFO, read with the same header rule
                    byte[] head = new byte[10];
                    Assert.Equal(10, peer.Receive(head, 0, 10, SocketFlags.None));
                    Assert.Equal("VNP", System.Text.Encoding.ASCII.GetString(head, 0, 3));
                    // Bytes 6 to 9 of the header give the body length. The loop runs because one
                    // Receive can return fewer bytes.
                    byte[] body = new byte[BitConverter.ToUInt32(head, 6)];
                    for (int n = 0; n < body.Length;)
                        n += peer.Receive(body, n, body.Length - n, SocketFlags.None);
                    Assert.Equal(REQ_TYPE.REC_FIRST_INFO, ((RequestObj)ObjectConvert.BytesToObject(body, 0, body.Length)).m_nCommand);
                    // connected and nothing received yet: the heartbeat counts from the connect
                    Assert.False(recMan.m_ControlSession.IsExpiredHeartBeat());
                    media.Connect(netInfo, ((IPEndPoint)listener.LocalEndpoint).Port);
                    using (listener.AcceptSocket())
                        Assert.True(RecordLinkTests.Hub.Wait(() => media.IsConnected && !media.IsExpiredHeartBeat()));

                    // two frames in one write, the second cut in three pieces
                    byte[] a = Frame("VNP", 2, ObjectConvert.ObjectToBytes(new RequestObj { m_nCommand = REQ_TYPE.MEDIA_OPEN }));
                    byte[] b = Frame("VNP", 2, ObjectConvert.ObjectToBytes(new RequestObj { m_nCommand = REQ_TYPE.MEDIA_CLOSE }));
                    // Frame a arrives whole, together with the first five bytes of b's header, so
                    // exactly one response can come out.
                    peer.Send(a.Concat(b.Take(5)).ToArray());
                    Assert.True(RecordLinkTests.Hub.Wait(() => hub.m_lstResponse.Count == 1));
                    // b's header is now complete but its body is not, so after 50 ms there is
                    // still only one response.
                    peer.Send(b.Skip(5).Take(20).ToArray());
                    Thread.Sleep(50);
                    Assert.Single(hub.m_lstResponse);
                    peer.Send(b.Skip(25).ToArray());
                    // The rest of b completes it, and both responses arrive in send order.
                    Assert.True(RecordLinkTests.Hub.Wait(() => hub.m_lstResponse.Count == 2));
                    Assert.Equal(new[] { REQ_TYPE.MEDIA_OPEN, REQ_TYPE.MEDIA_CLOSE }, hub.m_lstResponse.Select(r => r.m_nCommand));
                }
                // the drop reaches the manager, which closes the open media towards the hub
                Assert.True(RecordLinkTests.Hub.Wait(() => hub.m_lstEvent.Any(e => e.m_nEventType == EVENT_TYPE.MEDIA_CLOSE)));
                // Leaving the using block closes the peer socket. This is the drop the manager
                // detects.
                Assert.False(recMan.m_ControlSession.IsConnected);
            }
            finally
            {
                // Both sessions and the listener are closed even when an assert failed.
                recMan.m_ControlSession.Close();
                media.Close();
                listener.Stop();
            }
        }
    }
}
