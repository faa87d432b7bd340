// Stand-in for System.Data.OleDb.OleDbCommand on the Jet provider (Windows only), running on
// SQLite. Jet's stored queries are kept in the table MSysQueries of the database file:
// "CREATE PROCEDURE name (@A, @B, ...) AS statement" stores one, CommandType.StoredProcedure runs
// it by name. Placeholders bind by position as OLE DB binds them: each "?" takes the next
// parameter; an "@Name" takes the parameter at its place in the procedure's declared list, or,
// without a list, at the place of its first appearance. Jet's "@@Identity" and #date# literals are
// translated.
using System.Collections.Generic;
using System.Globalization;
using System.Text;
using System.Text.RegularExpressions;
using Microsoft.Data.Sqlite;

namespace System.Data.OleDb
{
    /// <summary>
    /// Unlike System.Data.OleDb.OleDbCommand, which derives from DbCommand and implements
    /// IDbCommand, this stub implements only IDisposable, so it cannot be passed where those types
    /// are expected.
    /// </summary>
    public sealed class OleDbCommand : IDisposable
    {
        /// <summary>The text form of a date, as Microsoft.Data.Sqlite writes a DateTime.</summary>
        internal const string DATE_FORMAT = "yyyy-MM-dd HH:mm:ss.FFFFFFF";

        private static readonly Regex s_regexCreateProc = new Regex(
            @"^\s*CREATE\s+PROC(?:EDURE)?\s+\[?(\w+)\]?\s*(?:\(([^)]*)\))?\s*AS\s+(.*?)\s*;?\s*$",
            RegexOptions.IgnoreCase | RegexOptions.Singleline);

        private readonly OleDbParameterCollection m_Parameters = new OleDbParameterCollection();

        public OleDbCommand()
        {
            CommandText = "";
            CommandType = CommandType.Text;
        }

        public OleDbConnection Connection { get; set; }
        public string CommandText { get; set; }
        public CommandType CommandType { get; set; }

        public OleDbParameterCollection Parameters
        {
            get { return m_Parameters; }
        }

        public OleDbDataReader ExecuteReader()
        {
            SqliteCommand cmd = CreateSqliteCommand();
            return new OleDbDataReader(cmd, cmd.ExecuteReader());
        }

        public int ExecuteNonQuery()
        {
            Match match = s_regexCreateProc.Match(CommandText);
            if (CommandType == CommandType.Text && match.Success)
            {
                return CreateProcedure(match.Groups[1].Value, match.Groups[2].Value, match.Groups[3].Value);
            }
            using (SqliteCommand cmd = CreateSqliteCommand())
            {
                return cmd.ExecuteNonQuery();
            }
        }

        public object ExecuteScalar()
        {
            using (SqliteCommand cmd = CreateSqliteCommand())
            {
                return cmd.ExecuteScalar();
            }
        }

        /// <summary>
        /// Does nothing in this stub, whereas the real OleDbCommand releases its provider resources
        /// when disposed.
        /// </summary>
        public void Dispose()
        {
        }

        internal SqliteCommand CreateSqliteCommand()
        {
            if (Connection == null)
                throw new InvalidOperationException("ExecuteReader: Connection property has not been initialized.");
            SqliteConnection conn = Connection.SqliteConnection;

            string strSQL = CommandText;
            List<string> lstDeclared = null;
            if (CommandType == CommandType.StoredProcedure)
            {
                using (SqliteCommand cmdProc = conn.CreateCommand())
                {
                    cmdProc.CommandText = "SELECT Params, Body FROM MSysQueries WHERE Name = $name";
                    cmdProc.Parameters.AddWithValue("$name", CommandText);
                    try
                    {
                        using (SqliteDataReader reader = cmdProc.ExecuteReader())
                        {
                            // A missing stored query raises InvalidOperationException here,
                            // whereas the Jet provider raises OleDbException.
                            if (!reader.Read())
                                throw new InvalidOperationException("The database engine cannot find the input table or query '" + CommandText + "'.");
                            lstDeclared = SplitParams(reader.GetString(0));
                            strSQL = reader.GetString(1);
                        }
                    }
                    catch (SqliteException e)
                    {
                        throw new InvalidOperationException("The database engine cannot find the input table or query '" + CommandText + "'.", e);
                    }
                }
            }

            SqliteCommand cmd = conn.CreateCommand();
            cmd.CommandText = Translate(strSQL, lstDeclared, cmd);
            return cmd;
        }

        /// <summary>
        /// Rewrites Jet SQL for SQLite and binds the parameters: placeholders become $p0, $p1, ...
        /// by position, "@@Identity" the last inserted row id, #date# the stored text of that
        /// date. String literals and [names] are copied as they are.
        /// </summary>
        private string Translate(string strSQL, List<string> lstDeclared, SqliteCommand cmd)
        {
            StringBuilder sb = new StringBuilder();
            List<string> lstSeen = new List<string>();
            int nNext = 0;
            int i = 0;
            while (i < strSQL.Length)
            {
                char c = strSQL[i];
                if (c == '\'' || c == '[')
                {
                    char cEnd = c == '[' ? ']' : '\'';
                    int nEnd = strSQL.IndexOf(cEnd, i + 1);
                    if (nEnd < 0) nEnd = strSQL.Length - 1;
                    sb.Append(strSQL, i, nEnd - i + 1);
                    i = nEnd + 1;
                }
                else if (c == '#')
                {
                    int nEnd = strSQL.IndexOf('#', i + 1);
                    DateTime dt;
                    if (nEnd > i && DateTime.TryParse(strSQL.Substring(i + 1, nEnd - i - 1), CultureInfo.InvariantCulture, DateTimeStyles.None, out dt))
                    {
                        sb.Append('\'').Append(dt.ToString(DATE_FORMAT, CultureInfo.InvariantCulture)).Append('\'');
                        i = nEnd + 1;
                    }
                    else
                    {
                        sb.Append(c);
                        i++;
                    }
                }
                else if (c == '@' && i + 1 < strSQL.Length && strSQL[i + 1] == '@')
                {
                    int nEnd = i + 2;
                    while (nEnd < strSQL.Length && (char.IsLetterOrDigit(strSQL[nEnd]) || strSQL[nEnd] == '_')) nEnd++;
                    string strName = strSQL.Substring(i + 2, nEnd - i - 2);
                    if (!strName.Equals("Identity", StringComparison.OrdinalIgnoreCase))
                        throw new InvalidOperationException("Unknown system variable @@" + strName);
                    sb.Append("last_insert_rowid()");
                    i = nEnd;
                }
                else if (c == '?' || c == '@')
                {
                    int nIndex;
                    int nEnd = i + 1;
                    if (c == '?')
                    {
                        nIndex = nNext++;
                    }
                    else
                    {
                        while (nEnd < strSQL.Length && (char.IsLetterOrDigit(strSQL[nEnd]) || strSQL[nEnd] == '_')) nEnd++;
                        string strName = strSQL.Substring(i, nEnd - i);
                        if (lstDeclared != null)
                        {
                            nIndex = lstDeclared.FindIndex(s => s.Equals(strName, StringComparison.OrdinalIgnoreCase));
                            if (nIndex < 0)
                                throw new InvalidOperationException("Parameter " + strName + " is not declared by the procedure.");
                        }
                        else
                        {
                            nIndex = lstSeen.FindIndex(s => s.Equals(strName, StringComparison.OrdinalIgnoreCase));
                            if (nIndex < 0)
                            {
                                lstSeen.Add(strName);
                                nIndex = nNext++;
                            }
                        }
                    }
                    // Too few parameter values raise InvalidOperationException here, whereas the
                    // Jet provider reports this message as an OleDbException.
                    if (nIndex >= m_Parameters.Count)
                        throw new InvalidOperationException("No value given for one or more required parameters.");
                    string strParam = "$p" + nIndex;
                    if (!cmd.Parameters.Contains(strParam))
                        cmd.Parameters.AddWithValue(strParam, ToSqliteValue(m_Parameters[nIndex].Value));
                    sb.Append(strParam);
                    i = nEnd;
                }
                else
                {
                    sb.Append(c);
                    i++;
                }
            }
            return sb.ToString();
        }

        private static object ToSqliteValue(object value)
        {
            if (value == null || value == DBNull.Value)
                return DBNull.Value;
            if (value is Enum)
                return Convert.ToInt64(value, CultureInfo.InvariantCulture);
            if (value is uint || value is ulong || value is ushort)
                return Convert.ToInt64(value, CultureInfo.InvariantCulture);
            if (value is bool)
                return (bool)value ? 1 : 0;
            if (value is DateTime)
                return ((DateTime)value).ToString(DATE_FORMAT, CultureInfo.InvariantCulture);
            return value;
        }

        private static List<string> SplitParams(string strParams)
        {
            List<string> lstParam = new List<string>();
            foreach (string strPart in strParams.Split(new char[] { ',' }, StringSplitOptions.RemoveEmptyEntries))
            {
                string strName = strPart.Trim().Split(' ')[0];
                if (strName.Length > 0)
                    lstParam.Add(strName);
            }
            return lstParam;
        }

        private int CreateProcedure(string strName, string strParams, string strBody)
        {
            SqliteConnection conn = Connection.SqliteConnection;
            using (SqliteCommand cmd = conn.CreateCommand())
            {
                cmd.CommandText = "CREATE TABLE IF NOT EXISTS MSysQueries (Name TEXT PRIMARY KEY, Params TEXT NOT NULL, Body TEXT NOT NULL)";
                cmd.ExecuteNonQuery();
                cmd.CommandText = "INSERT INTO MSysQueries (Name, Params, Body) VALUES ($name, $params, $body)";
                cmd.Parameters.AddWithValue("$name", strName);
                cmd.Parameters.AddWithValue("$params", string.Join(",", SplitParams(strParams)));
                cmd.Parameters.AddWithValue("$body", strBody);
                cmd.ExecuteNonQuery();
            }
            return 0;
        }
    }
}
