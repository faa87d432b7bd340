// Stand-in for the camera SDK's native types that DllMediaMan reads: the object and frame
// headers (xns_*) and their enums.
// Only the fields DllMediaMan reads are here; a header and its frame are native memory.
using System.Runtime.InteropServices;

/// <summary>First byte of an object's OID: what kind of object it is.</summary>
public enum OID_HEADER
{
    OID_NVR = 1,
    OID_DVR,
    OID_DVS,
    OID_ENCODER,
    OID_DECODER,
    OID_ALARM_SENSOR,
    OID_NVR_BNC_CAM,
    OID_CAM,
    OID_VIDEO,
    OID_VIDEO_PAIR,
    OID_AUDIO,
    OID_METADATA,
    OID_ALARM_EVENT,
    OID_EXT_ALARM,
    OID_SPEAKER,
    OID_LIVE_SPEAKER,
    OID_EXT_AUDIO,
    OID_HTTP_CAMERA,
    OID_HTTP_AUDIO,
    OID_HTTP_SPEAKER,
    OID_EXT_STREAM,
    OID_XNSOID_COMMAND,
    OID_XNSOID_OBJECT,
    OID_XNSOID_SEQUENCE,
    OID_XNSOID_STATUS,
    OID_XNSOID_ZONE_VALUE,
    OID_XNSOID_MAX,
}

/// <summary>Frame type of a video frame (xns_video_header2_tag.m_wFrameType).</summary>
public enum XNS_VF_HEADER
{
    XNSVF_I_FRAME = 1,
    XNSVF_P_FRAME,
    XNSVF_B_FRAME,
}

/// <summary>
/// How a video frame is timed (xns_video_header2_tag.m_wMotionDetectOn): by its running camera
/// timestamp, or (NONE) by the camera's clock.
/// </summary>
public enum XNS_MD
{
    XNSMD_NONE = 0,
    XNSMD_TIMESTAMP = 1,
}

/// <summary>One object of a device; its 10-byte OID starts at byte 8.</summary>
[StructLayout(LayoutKind.Explicit)]
public unsafe struct xns_object_tag
{
    [FieldOffset(8)] public fixed byte m_OID[10];
}

/// <summary>A list of m_i32ObjNum objects.</summary>
[StructLayout(LayoutKind.Sequential)]
public unsafe struct xns_objects_tag
{
    public int m_i32ObjNum;
    public xns_object_tag* m_pObjInfo;
}

/// <summary>
/// One video frame. m_nCameraTimestamp runs in milliseconds; m_nCameraTime is the camera's clock
/// (its local time as time_t). m_pData is valid only during the callback.
/// </summary>
[StructLayout(LayoutKind.Sequential)]
public unsafe struct xns_video_header2_tag
{
    public ushort m_wFrameType;
    public ushort m_wGOPSize;
    public ushort m_wPGroupCount;
    public ushort m_wMotionDetectOn;
    public uint m_nSequence;
    public uint m_nCameraTimestamp;
    public int m_nCameraTime;
    public int m_nReplaySequence;
    public ushort m_wWidth;
    public ushort m_wHeight;
    public ushort m_wFrameRate;
    public uint m_nDataSize;
    public byte* m_pData;
}

/// <summary>One audio frame; m_pData is valid only during the callback.</summary>
[StructLayout(LayoutKind.Sequential)]
public unsafe struct xns_audio_header2_tag
{
    public uint m_nSequence;
    public uint m_nCameraTimestamp;
    public int m_nReplaySequence;
    public int m_nSampling;
    public ushort m_wBits;
    public ushort m_wChannel;
    public uint m_nDataSize;
    public byte* m_pData;
}

/// <summary>One metadata frame; m_pData is valid only during the callback.</summary>
[StructLayout(LayoutKind.Sequential)]
public unsafe struct xns_metadata_header_tag
{
    public uint m_nSequence;
    public uint m_nCameraTimestamp;
    public uint m_nDataSize;
    public byte* m_pData;
}
