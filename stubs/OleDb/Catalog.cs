// Stand-in for ADOX.Catalog (Microsoft ADO Ext. for DDL, Windows only), which creates a new, empty
// Jet database file; here an empty SQLite database file at the connection string's data source.
using System;
using System.Data.OleDb;
using System.IO;
using Microsoft.Data.Sqlite;

namespace ADOX
{
    public class Catalog
    {
        public void Create(string ConnectString)
        {
            OleDbConnection conn = new OleDbConnection();
            conn.ConnectionString = ConnectString;
            string strFile = conn.DataSource;
            if (File.Exists(strFile))
                throw new InvalidOperationException("Database already exists.");

            SqliteConnectionStringBuilder builder = new SqliteConnectionStringBuilder();
            builder.DataSource = strFile;
            builder.Mode = SqliteOpenMode.ReadWriteCreate;
            builder.Pooling = false;
            using (SqliteConnection sqlite = new SqliteConnection(builder.ToString()))
            {
                sqlite.Open();
                using (SqliteCommand cmd = sqlite.CreateCommand())
                {
                    // Writes the file header, so the new file is a database and not an empty file.
                    cmd.CommandText = "PRAGMA user_version = 1";
                    cmd.ExecuteNonQuery();
                }
            }
        }
    }
}
