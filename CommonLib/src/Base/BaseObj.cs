using System;
using System.Collections.Generic;

namespace CommonLib
{
    /// <summary>
    /// Base of every object that passes between the managers and over the network. Marked
    /// [Serializable] for the binary formatter.
    /// </summary>
    [Serializable]
    public class BaseObj
    {
        public uint m_nUID;
        public uint m_nParentLID;
        /// <summary>The unit kind; the DB code reads it on BaseObj-typed list entries.</summary>
        public UNIT_TYPE m_nType;
    }

    /// <summary>A request or its response: command, sequence number and the objects it carries.</summary>
    [Serializable]
    public class RequestObj : BaseObj
    {
        public REQ_TYPE m_nCommand;
        /// <summary>What the command is about (the list or setting a LOAD_CFG carries, ...).</summary>
        public SUB_REQ_TYPE m_nSubCommand;
        public int m_nSeqID;
        public uint m_nStorageUID;
        public List<BaseObj> m_lstData;

        public RequestObj()
        {
            m_lstData = new List<BaseObj>();
        }
    }

    /// <summary>A request to the DB manager: the query mode, the object queried and the database file.</summary>
    [Serializable]
    public class RequestDBObj : RequestObj
    {
        public QUERY_MODE m_nQryMode;
        public BaseObj m_qryObj;
        public List<BaseObj> m_lstQryObj;
        public string m_strFullPathDB;
        /// <summary>Rows changed by a record-event update.</summary>
        public int m_nUpdateCount;

        public RequestDBObj()
        {
            m_lstQryObj = new List<BaseObj>();
            m_strFullPathDB = "";
        }
    }

    /// <summary>An event with the objects it carries.</summary>
    [Serializable]
    public class EventObj : BaseObj
    {
        public EVENT_TYPE m_nEventType;
        public List<BaseObj> m_lstData;

        public EventObj()
        {
            m_lstData = new List<BaseObj>();
        }
    }

    /// <summary>One media frame with the fields of MEDIA_OBJECT_HEADER, its frame buffers and metadata.</summary>
    [Serializable]
    public class MediaObj : BaseObj
    {
        public byte[] m_aOID;
        public bool m_bCovert;
        public bool m_bUseGOP;
        public long m_i64Time;
        public int m_nBits;
        public int m_nChannel;
        public CODEC_TYPE m_nCodecType;
        public int m_nFrameRate;
        public uint m_nFrameSequence;
        public FRAME_TYPE m_nFrameType;
        public int m_nHeight;
        public uint m_nMediaCtrlID;
        public uint m_nMediaID;
        public MEDIA_TYPE m_nMediaType;
        public METADATA_TYPE m_nMetadataType;
        public CLIENT_PROTOCOL_TYPE m_nPtclType;
        public uint m_nRecTimeHigh;
        public uint m_nRecTimeLow;
        public int m_nSampling;
        public int m_nSpeed;
        public STREAM_TYPE m_nStreamType;
        public uint m_nUID;
        public int m_nWidth;
        public List<byte[]> m_lstFrameData;
        public byte[] m_btMetaData;

        public MediaObj()
        {
            m_aOID = new byte[10];
            m_lstFrameData = new List<byte[]>();
        }
    }
}
