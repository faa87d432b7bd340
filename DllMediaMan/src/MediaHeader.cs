/*
 * Carries one queued frame between the native callbacks and the dispatch thread: a media ID, a
 * timestamp, an optional managed byte buffer and up to three pointers to natively allocated
 * headers. Clear frees whichever pointers are set and nulls them.
 */
using System;
using System.Runtime.InteropServices;

using CommonLib;

namespace DllMediaMan
{
    internal class MediaHeader : IDisposable
    {
        public uint m_nMID;
        public unsafe xns_video_header2_tag* m_pVideo;
        public unsafe xns_audio_header2_tag* m_pAudio;
        public unsafe xns_metadata_header_tag* m_pMetaData;
        public Byte[] m_btFrameData;
        public Int64 m_i64Time;

        public unsafe MediaHeader()
        {
            // m_pMetaData is not assigned here, but as a field it already starts null.
            m_pVideo = null;
            m_pAudio = null;
            m_nMID = 0;
            m_i64Time = 0;
        }

        /// <summary>
        /// Each pointer is nulled after being freed, so calling Clear twice does not free the same
        /// block again. The pointers must come from NativeMemory allocation, and m_btFrameData is
        /// not touched here.
        /// </summary>
        public unsafe void Clear()
        {
            if (m_pVideo != null)
            {
                NativeMemory.Free(m_pVideo);
            }
            m_pVideo = null;
            if (m_pAudio != null)
            {
                NativeMemory.Free(m_pAudio);
            }
            m_pAudio = null;
            if (m_pMetaData != null)
            {
                NativeMemory.Free(m_pMetaData);
            }
            m_pMetaData = null;
        }

        protected virtual void Dispose(bool disposing)
        {
            if (disposing)
            {
                // Dispose releases only the native headers. There is no finalizer, so a header
                // that is never cleared or disposed keeps its native memory.
                Clear();
            }
        }

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }
    }
}
