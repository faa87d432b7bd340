/*
 * Wraps one OleDbCommand bound to the OleDbConnection held by an NIWOLEDBConnection. Callers set
 * CommandText and CommandType, fill Parameters, run one of the Execute methods, and then call
 * Dispose. The wrapper never opens the connection, so it must already be open before any Execute
 * call.
 */
using System.Data.OleDb;
using System.Data;
using CommonLib;

namespace DllDBMan
{
    /******************************************************************************
    Class name     :   NIWOLEDBCommand
    Description    :   OLE DB 명령에 대한 Wrapper Class
    * *****************************************************************************/
    class NIWOLEDBCommand
    {
        private readonly OleDbCommand m_OleDbCommand;

        /// <summary>
        /// The default is Text, so CommandText is run as an SQL statement unless StoredProcedure or
        /// TableDirect is passed in.
        /// </summary>
        public NIWOLEDBCommand(NIWOLEDBConnection oleDbConnection, CommandType cmdType = CommandType.Text)
        {
            m_OleDbCommand = new OleDbCommand();
            m_OleDbCommand.Connection = oleDbConnection.Connection;
            m_OleDbCommand.CommandType = cmdType;
        }

         public string CommandText
        {
            set
            {
                m_OleDbCommand.CommandText = value;
            }
        }
        
        public System.Data.CommandType CommandType
        {
            set
            {
                m_OleDbCommand.CommandType = value;
            }
        }

        public OleDbParameterCollection Parameters
        {
            get
            {
                return m_OleDbCommand.Parameters;
            }
        }


        public OleDbDataReader ExecuteReader()
        {
            if (m_OleDbCommand == null)
                return null;

            // The reader is returned to the caller, who must close it when done with it.
            return m_OleDbCommand.ExecuteReader();
        }

        public int ExecuteNonQuery()
        {
            if (m_OleDbCommand == null)
                return -1;

            return m_OleDbCommand.ExecuteNonQuery();
        }

        public object ExecuteScalar()
        {
            if (m_OleDbCommand == null)
                return -1;

            return m_OleDbCommand.ExecuteScalar();
        }

        /// <summary>
        /// Replaces the command text and runs it at once. Parameters added earlier stay on the
        /// command and are bound to this new text as well.
        /// </summary>
        public int CommandTextExecuteNonQuery(string cmdText)
        {
            if (m_OleDbCommand == null)
                return -1;
            m_OleDbCommand.CommandText = cmdText;

            return m_OleDbCommand.ExecuteNonQuery();
        }

        /// <summary>
        /// Disposes only the command. The connection still belongs to NIWOLEDBConnection and is
        /// left in whatever state it was in.
        /// </summary>
        public RET_TYPE Dispose()
        {
            if (m_OleDbCommand == null)
                return RET_TYPE.TYPE_FAIL;

            m_OleDbCommand.Dispose();

            return RET_TYPE.TYPE_OK;
        }
    }
} // end of namespace
