// Stand-in for System.Data.OleDb.OleDbConnection with the Jet provider (Windows only): the
// "data source" of the Jet connection string names an SQLite file, opened read-write. As with Jet,
// a missing file or one that is not a database fails to open. The stand-in database has no
// password, so "Jet OLEDB:Database Password" is not used.
using System.IO;
using Microsoft.Data.Sqlite;

namespace System.Data.OleDb
{
    public sealed class OleDbConnection : IDisposable
    {
        private string m_strConnectionString = "";
        private SqliteConnection m_SqliteConnection;

        public string ConnectionString
        {
            get { return m_strConnectionString; }
            set
            {
                if (State == ConnectionState.Open)
                    throw new InvalidOperationException("The ConnectionString property cannot be changed while the connection is open.");
                m_strConnectionString = value ?? "";
            }
        }

        /// <summary>The database file named by "data source=" in the connection string.</summary>
        public string DataSource
        {
            get
            {
                foreach (string strPart in m_strConnectionString.Split(';'))
                {
                    int nIdx = strPart.IndexOf('=');
                    if (nIdx > 0 && strPart.Substring(0, nIdx).Trim().Equals("data source", StringComparison.OrdinalIgnoreCase))
                        return strPart.Substring(nIdx + 1).Trim();
                }
                return "";
            }
        }

        public ConnectionState State
        {
            get { return m_SqliteConnection == null ? ConnectionState.Closed : ConnectionState.Open; }
        }

        internal SqliteConnection SqliteConnection
        {
            get
            {
                if (m_SqliteConnection == null)
                    throw new InvalidOperationException("The connection is not open.");
                return m_SqliteConnection;
            }
        }

        public void Open()
        {
            if (State == ConnectionState.Open)
                throw new InvalidOperationException("The connection is already open.");

            string strFile = DataSource;
            if (!File.Exists(strFile))
                throw new FileNotFoundException("Could not find file '" + strFile + "'.", strFile);

            SqliteConnectionStringBuilder builder = new SqliteConnectionStringBuilder();
            builder.DataSource = strFile;
            builder.Mode = SqliteOpenMode.ReadWrite;
            builder.Pooling = false;
            SqliteConnection conn = new SqliteConnection(builder.ToString());
            try
            {
                conn.Open();
                // SQLite reads the file header on first use: a file that is not a database fails
                // here, as Jet fails on open.
                using (SqliteCommand cmd = conn.CreateCommand())
                {
                    cmd.CommandText = "SELECT COUNT(*) FROM sqlite_master";
                    cmd.ExecuteScalar();
                }
            }
            catch
            {
                conn.Dispose();
                throw;
            }
            m_SqliteConnection = conn;
        }

        public void Close()
        {
            if (m_SqliteConnection != null)
            {
                m_SqliteConnection.Dispose();
                m_SqliteConnection = null;
            }
        }

        public void Dispose()
        {
            Close();
        }
    }
}
