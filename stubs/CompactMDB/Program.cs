// Stand-in for CompactMDB.exe, the external program that compacts the Jet database files
// (OLEDBAdapter.CompactDB starts it in the DLL's folder with the database password as its only
// argument). Here a database file is an SQLite file and compacting it is VACUUM. It compacts every
// database file (*.mdb) in each folder named "system" at or below the folder it is started in,
// leaving the backups in system/Backup as they are; the stand-in databases have no password.
using System;
using System.IO;
using Microsoft.Data.Sqlite;

namespace CompactMDB
{
    public static class Program
    {
        public static int Main(string[] args)
        {
            string strStart = Directory.GetCurrentDirectory();
            string[] lstSystem = Directory.GetDirectories(strStart, "system", SearchOption.AllDirectories);

            int nFailed = 0;
            foreach (string strSystem in lstSystem)
            {
                foreach (string strFile in Directory.GetFiles(strSystem, "*.mdb"))
                {
                    try
                    {
                        long nBefore = new FileInfo(strFile).Length;
                        SqliteConnectionStringBuilder builder = new SqliteConnectionStringBuilder();
                        builder.DataSource = strFile;
                        builder.Mode = SqliteOpenMode.ReadWrite;
                        builder.Pooling = false;
                        using (SqliteConnection conn = new SqliteConnection(builder.ToString()))
                        {
                            conn.Open();
                            using (SqliteCommand cmd = conn.CreateCommand())
                            {
                                cmd.CommandText = "VACUUM";
                                cmd.ExecuteNonQuery();
                            }
                        }
                        Console.WriteLine("{0}: {1} -> {2} bytes", strFile, nBefore, new FileInfo(strFile).Length);
                    }
                    catch (Exception e)
                    {
                        Console.Error.WriteLine("{0}: {1}", strFile, e.Message);
                        nFailed++;
                    }
                }
            }
            return nFailed == 0 ? 0 : 1;
        }
    }
}
