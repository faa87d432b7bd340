// Stand-in for System.Data.OleDb.OleDbDataReader (the OLE DB provider is Windows only): reads the
// rows of an SQLite query. Dates are read from the text SQLite stores them as.
using Microsoft.Data.Sqlite;

namespace System.Data.OleDb
{
    public sealed class OleDbDataReader : IDisposable
    {
        private readonly SqliteCommand m_Command;
        private readonly SqliteDataReader m_Reader;

        internal OleDbDataReader(SqliteCommand command, SqliteDataReader reader)
        {
            m_Command = command;
            m_Reader = reader;
        }

        public bool Read()
        {
            return m_Reader.Read();
        }

        public int GetInt32(int ordinal)
        {
            return m_Reader.GetInt32(ordinal);
        }

        public string GetString(int ordinal)
        {
            return m_Reader.GetString(ordinal);
        }

        public DateTime GetDateTime(int ordinal)
        {
            return m_Reader.GetDateTime(ordinal);
        }

        public void Close()
        {
            m_Reader.Dispose();
            m_Command.Dispose();
        }

        public void Dispose()
        {
            Close();
        }
    }
}
