using System;

namespace CommonLib.Units
{
    /// <summary>
    /// The SSL setting the master sends to a storage server (REQ_TYPE.SSL_CONFIG): use_ssl is 1
    /// when SSLEnable is Y in the settings, else 0.
    /// </summary>
    [Serializable]
    public class SSLConfig : Unit
    {
        public int use_ssl;

        public SSLConfig()
        {
            m_nType = UNIT_TYPE.SSL_CONFIG;
        }
    }
}
