// Stand-in for the camera SDK's device connection (XnsClient) and the camera at the other end
// (XnsCamera). A frame goes to the callbacks in a header the SDK allocated (the receiver frees it
// with NativeMemory.Free); its bytes are valid only during the callback.
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Runtime.InteropServices;
using System.Threading;

/// <summary>
/// Simulates a device connection and the camera behind it in memory: XnsCamera.At keeps one shared
/// camera per "address:port" key, Connect binds this client to it, and each OpenMedia registers a
/// new media ID and starts a background thread. Until CloseMedia or Disconnect removes that ID, the
/// thread sends metadata, video and audio frames to the client's three callbacks, sleeping
/// m_nFrameInterval ms between rounds. Each frame arrives in a newly allocated native header. Its
/// data buffer is freed as soon as the callback returns, while freeing the header is left to the
/// receiver. The callbacks' return values are ignored, and Connect returns -1 when this client is
/// already connected.
/// </summary>
public unsafe delegate int XnsVideoCallback(uint nMID, xns_video_header2_tag* pVideo);
public unsafe delegate int XnsAudioCallback(uint nMID, xns_audio_header2_tag* pAudio);
public unsafe delegate int XnsMetaDataCallback(uint nMID, xns_metadata_header_tag* pMetaData);

/// <summary>The SDK's connection to one device.</summary>
public unsafe class XnsClient
{
    private XnsVideoCallback m_cbVideo;
    private XnsAudioCallback m_cbAudio;
    private XnsMetaDataCallback m_cbMetaData;
    private XnsCamera m_Camera;

    public XnsClient(XnsVideoCallback cbVideo, XnsAudioCallback cbAudio, XnsMetaDataCallback cbMetaData)
    {
        m_cbVideo = cbVideo;
        m_cbAudio = cbAudio;
        m_cbMetaData = cbMetaData;
    }

    /// <summary>0 when connected to the camera at that address, -1 for no address or port.</summary>
    public int Connect(string strAddress, int nPort)
    {
        if (m_Camera != null || String.IsNullOrEmpty(strAddress) || nPort <= 0 || nPort > 65535)
        {
            return -1;
        }
        m_Camera = XnsCamera.At(strAddress, nPort);
        return 0;
    }

    /// <summary>Opens a media stream on the camera; its media ID, or 0 when not connected.</summary>
    public uint OpenMedia()
    {
        XnsCamera camera = m_Camera;
        return camera == null ? 0 : camera.OpenStream(this);
    }

    public int CloseMedia(uint nMID)
    {
        XnsCamera camera = m_Camera;
        return camera == null ? -1 : camera.CloseStream(nMID);
    }

    /// <summary>Closes this connection's streams.</summary>
    public void Disconnect()
    {
        XnsCamera camera = m_Camera;
        m_Camera = null;
        if (camera != null)
        {
            camera.CloseStreams(this);
        }
    }

    internal void SendVideo(uint nMID, xns_video_header2_tag header, byte[] data)
    {
        xns_video_header2_tag* p = (xns_video_header2_tag*)NativeMemory.Alloc((nuint)sizeof(xns_video_header2_tag));
        *p = header;
        byte* pData = p->m_pData = CopyIn(data, out p->m_nDataSize);
        m_cbVideo(nMID, p);
        NativeMemory.Free(pData);
    }

    internal void SendAudio(uint nMID, xns_audio_header2_tag header, byte[] data)
    {
        xns_audio_header2_tag* p = (xns_audio_header2_tag*)NativeMemory.Alloc((nuint)sizeof(xns_audio_header2_tag));
        *p = header;
        byte* pData = p->m_pData = CopyIn(data, out p->m_nDataSize);
        m_cbAudio(nMID, p);
        NativeMemory.Free(pData);
    }

    internal void SendMetaData(uint nMID, xns_metadata_header_tag header, byte[] data)
    {
        xns_metadata_header_tag* p = (xns_metadata_header_tag*)NativeMemory.Alloc((nuint)sizeof(xns_metadata_header_tag));
        *p = header;
        byte* pData = p->m_pData = CopyIn(data, out p->m_nDataSize);
        m_cbMetaData(nMID, p);
        NativeMemory.Free(pData);
    }

    private static byte* CopyIn(byte[] data, out uint nSize)
    {
        byte* p = (byte*)NativeMemory.Alloc((nuint)data.Length);
        Marshal.Copy(data, 0, (IntPtr)p, data.Length);
        nSize = (uint)data.Length;
        return p;
    }
}

/// <summary>
/// The camera at one address. Each open stream sends video frame n = 1, 2, ... (an I-frame every
/// m_nIFrameInterval frames) and an audio frame every m_nFrameInterval ms, and a metadata frame
/// before every m_nMetaDataInterval-th video frame; frame m_nLostSequence is lost on the way. A
/// payload starts with the frame's sequence number (4 bytes, little endian).
/// </summary>
public class XnsCamera
{
    private static Dictionary<string, XnsCamera> m_mapCamera = new Dictionary<string, XnsCamera>();
    private static uint m_nLastMID = 0;

    public ushort m_nGOPSize = 30;
    public uint m_nIFrameInterval = 30;
    public int m_nFrameInterval = 33;
    public uint m_nMetaDataInterval = 10;
    public bool m_bTimestampMode = true;
    public int m_nClockOffset = 0;
    public uint m_nLostSequence = 0;

    private Dictionary<uint, XnsClient> m_mapStream = new Dictionary<uint, XnsClient>();

    /// <summary>The camera at an address; a plain camera is put there when none is.</summary>
    public static XnsCamera At(string strAddress, int nPort)
    {
        lock (m_mapCamera)
        {
            XnsCamera camera;
            if (!m_mapCamera.TryGetValue(strAddress + ":" + nPort, out camera))
            {
                camera = new XnsCamera();
                m_mapCamera[strAddress + ":" + nPort] = camera;
            }
            return camera;
        }
    }

    public bool IsOpen(uint nMID)
    {
        lock (m_mapStream)
        {
            return m_mapStream.ContainsKey(nMID);
        }
    }

    internal uint OpenStream(XnsClient client)
    {
        uint nMID = (uint)Interlocked.Increment(ref m_nLastMID);
        lock (m_mapStream)
        {
            m_mapStream.Add(nMID, client);
        }
        Thread thread = new Thread(() => Stream(client, nMID));
        thread.IsBackground = true;
        thread.Start();
        return nMID;
    }

    internal int CloseStream(uint nMID)
    {
        lock (m_mapStream)
        {
            return m_mapStream.Remove(nMID) ? 0 : -1;
        }
    }

    internal void CloseStreams(XnsClient client)
    {
        lock (m_mapStream)
        {
            foreach (uint nMID in new List<uint>(m_mapStream.Keys))
            {
                if (m_mapStream[nMID] == client)
                {
                    m_mapStream.Remove(nMID);
                }
            }
        }
    }

    private unsafe void Stream(XnsClient client, uint nMID)
    {
        Stopwatch watch = Stopwatch.StartNew();
        uint nSeq = 0;
        uint nMetaSeq = 0;
        while (IsOpen(nMID))
        {
            uint nTimestamp = (uint)watch.ElapsedMilliseconds;
            if (nSeq % m_nMetaDataInterval == 0)
            {
                xns_metadata_header_tag meta = new xns_metadata_header_tag();
                meta.m_nSequence = ++nMetaSeq;
                meta.m_nCameraTimestamp = nTimestamp;
                client.SendMetaData(nMID, meta, Payload(nMetaSeq, 24));
            }

            ++nSeq;
            bool bIFrame = (nSeq - 1) % m_nIFrameInterval == 0;
            if (nSeq != m_nLostSequence)
            {
                xns_video_header2_tag video = new xns_video_header2_tag();
                video.m_wFrameType = (ushort)(bIFrame ? XNS_VF_HEADER.XNSVF_I_FRAME : XNS_VF_HEADER.XNSVF_P_FRAME);
                video.m_wGOPSize = m_nGOPSize;
                video.m_wPGroupCount = 1;
                video.m_wMotionDetectOn = (ushort)(m_bTimestampMode ? XNS_MD.XNSMD_TIMESTAMP : XNS_MD.XNSMD_NONE);
                video.m_nSequence = nSeq;
                video.m_nCameraTimestamp = nTimestamp;
                video.m_nCameraTime = (int)(DateTime.UtcNow + TimeZoneInfo.Local.BaseUtcOffset - DateTime.UnixEpoch).TotalSeconds + m_nClockOffset;
                video.m_wWidth = 640;
                video.m_wHeight = 480;
                video.m_wFrameRate = (ushort)(1000 / Math.Max(1, m_nFrameInterval));
                client.SendVideo(nMID, video, Payload(nSeq, bIFrame ? 256 : 64));
            }

            xns_audio_header2_tag audio = new xns_audio_header2_tag();
            audio.m_nSequence = nSeq;
            audio.m_nCameraTimestamp = nTimestamp;
            audio.m_nSampling = 8000;
            audio.m_wBits = 16;
            audio.m_wChannel = 1;
            client.SendAudio(nMID, audio, Payload(nSeq, 32));

            Thread.Sleep(m_nFrameInterval);
        }
    }

    private static byte[] Payload(uint nSeq, int nLength)
    {
        byte[] data = new byte[nLength];
        BitConverter.GetBytes(nSeq).CopyTo(data, 0);
        for (int i = 4; i < nLength; i++)
        {
            data[i] = (byte)(nSeq + i);
        }
        return data;
    }
}
