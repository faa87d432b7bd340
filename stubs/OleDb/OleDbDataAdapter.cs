// Stand-in for System.Data.OleDb.OleDbDataAdapter (the OLE DB provider is Windows only): fills a
// DataSet table from the command's rows. Column types follow the declared SQLite column types the
// way Jet types map to .NET: INT/INTEGER (Jet Long) to Int32, BIGINT to Int64, text to String,
// BLOB (Jet LongBinary) to Byte[], DATETIME to DateTime.
using Microsoft.Data.Sqlite;

namespace System.Data.OleDb
{
    public sealed class OleDbDataAdapter
    {
        private readonly OleDbCommand m_SelectCommand;

        public OleDbDataAdapter(OleDbCommand selectCommand)
        {
            m_SelectCommand = selectCommand;
        }

        public int Fill(DataSet dataSet, string srcTable)
        {
            DataTable table = dataSet.Tables.Contains(srcTable) ? dataSet.Tables[srcTable] : dataSet.Tables.Add(srcTable);
            int nRows = 0;
            using (SqliteCommand cmd = m_SelectCommand.CreateSqliteCommand())
            using (SqliteDataReader reader = cmd.ExecuteReader())
            {
                Type[] aType = new Type[reader.FieldCount];
                for (int i = 0; i < reader.FieldCount; i++)
                {
                    aType[i] = ColumnType(reader.GetDataTypeName(i), reader.GetFieldType(i));
                    if (!table.Columns.Contains(reader.GetName(i)))
                        table.Columns.Add(reader.GetName(i), aType[i]);
                }
                while (reader.Read())
                {
                    DataRow row = table.NewRow();
                    for (int i = 0; i < reader.FieldCount; i++)
                    {
                        if (reader.IsDBNull(i))
                            row[reader.GetName(i)] = DBNull.Value;
                        else if (aType[i] == typeof(int))
                            row[reader.GetName(i)] = reader.GetInt32(i);
                        else if (aType[i] == typeof(byte[]))
                            row[reader.GetName(i)] = reader.GetFieldValue<byte[]>(i);
                        else if (aType[i] == typeof(DateTime))
                            row[reader.GetName(i)] = reader.GetDateTime(i);
                        else
                            row[reader.GetName(i)] = reader.GetValue(i);
                    }
                    // Rows stay in the Added state here, because nothing calls AcceptChanges. The
                    // real adapter has AcceptChangesDuringFill true by default and leaves filled
                    // rows Unchanged, so HasChanges and GetChanges see them differently.
                    table.Rows.Add(row);
                    nRows++;
                }
            }
            return nRows;
        }

        private static Type ColumnType(string strDeclared, Type typeStored)
        {
            string strType = (strDeclared ?? "").ToUpperInvariant();
            if (strType.Contains("BIGINT"))
                return typeof(long);
            if (strType.Contains("INT"))
                return typeof(int);
            if (strType.Contains("CHAR") || strType.Contains("TEXT"))
                return typeof(string);
            if (strType.Contains("BLOB") || strType.Contains("BINARY"))
                return typeof(byte[]);
            if (strType.Contains("DATE") || strType.Contains("TIME"))
                return typeof(DateTime);
            return typeStored;
        }
    }
}
