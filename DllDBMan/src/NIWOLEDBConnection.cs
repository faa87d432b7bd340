/*
 * Keeps a single OleDbConnection for the life of the object. Callers set ConnectionString, call
 * Open, and pass this object to NIWOLEDBCommand, which binds to Connection. Close and Dispose act
 * on that same instance.
 */
using System.Data;
using System.Data.OleDb;
using CommonLib;

namespace DllDBMan
{
    /******************************************************************************
    Class name     :   NIWOLEDBConnection
    Description    :   OLE DB 연결에 대한 Wrapper Class
    * *****************************************************************************/
    class NIWOLEDBConnection
    {
        private readonly OleDbConnection m_OleDbConnection;

        public NIWOLEDBConnection()
        {
            m_OleDbConnection = new OleDbConnection();
        }

        public OleDbConnection Connection
        {
            get
            {
                return m_OleDbConnection;
            }
        }


        /// <summary>
        /// OleDbConnection throws if the connection string is set while the connection is open, so
        /// set it before Open or after Close.
        /// </summary>
        public string ConnectionString
        {
            set
            {
                m_OleDbConnection.ConnectionString = value;
            }
            get
            {
                return m_OleDbConnection.ConnectionString;
            }
        }

        /*Date Source : DB파일 경로*/
        public string DataSource
        {
            get
            {
                if (m_OleDbConnection == null)
                    return "";
                
                return m_OleDbConnection.DataSource;
            }
        }
        

        public RET_TYPE Open()
        {
            if (m_OleDbConnection == null)
                return RET_TYPE.TYPE_FAIL;

            // Returning early on an open connection lets Open be called again without error,
            // because OleDbConnection.Open throws on an already open connection.
            if (m_OleDbConnection.State == ConnectionState.Open) 
                return RET_TYPE.TYPE_OK;

            // Provider errors, such as a bad connection string or a missing file, come out as
            // exceptions rather than as TYPE_FAIL.
            m_OleDbConnection.Open();

            return RET_TYPE.TYPE_OK;
        }


        public RET_TYPE Close()
        {
            if (m_OleDbConnection == null)
                return RET_TYPE.TYPE_FAIL;

            // Closing an already closed connection does not throw, and Open can reconnect
            // afterwards.
            m_OleDbConnection.Close();

            return RET_TYPE.TYPE_OK;
        }

        public RET_TYPE Dispose()
        {
            if (m_OleDbConnection == null)
                return RET_TYPE.TYPE_FAIL;

            // The readonly field keeps the disposed connection, so connecting again needs a new
            // NIWOLEDBConnection.
            m_OleDbConnection.Dispose();

            return RET_TYPE.TYPE_OK;
        }
    }
} // end of namespace
