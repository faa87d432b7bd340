// Stand-in for Jet's compaction engine JRO.JetEngine (COM, Windows only), of which
// OLEDBAdapter.CompactDB(string) calls CompactDatabase: it writes a compacted copy of the SQLite
// file that the source connection string names to the file that the target names (VACUUM INTO).
// As with Jet, a source that cannot be opened or a target that exists fails.
using System.Data.OleDb;
using System.IO;
using Microsoft.Data.Sqlite;

namespace JRO
{
    public class JetEngine
    {
        public void CompactDatabase(string SourceConnection, string DestConnection)
        {
            OleDbConnection target = new OleDbConnection();
            target.ConnectionString = DestConnection;
            if (File.Exists(target.DataSource))
                throw new IOException("Database already exists.");

            using (OleDbConnection source = new OleDbConnection())
            {
                source.ConnectionString = SourceConnection;
                source.Open();
                using (SqliteCommand cmd = source.SqliteConnection.CreateCommand())
                {
                    cmd.CommandText = "VACUUM INTO @Target";
                    cmd.Parameters.AddWithValue("@Target", target.DataSource);
                    cmd.ExecuteNonQuery();
                }
            }
        }
    }
}
