// Stand-in for System.Data.OleDb.OleDbParameter, OleDbParameterCollection and OleDbType (the OLE DB
// provider is Windows only). Parameters are bound by position, as OLE DB binds them.
using System.Collections.Generic;

namespace System.Data.OleDb
{
    public enum OleDbType
    {
        Integer = 3,
        Date = 7,
        BigInt = 20,
        Char = 129,
        VarChar = 200,
        VarWChar = 202,
    }

    public sealed class OleDbParameter
    {
        public OleDbParameter()
        {
            ParameterName = "";
            SourceColumn = "";
            Direction = ParameterDirection.Input;
        }

        public OleDbParameter(string name, OleDbType dataType) : this()
        {
            ParameterName = name;
            OleDbType = dataType;
        }

        public OleDbParameter(string name, OleDbType dataType, int size) : this(name, dataType)
        {
            Size = size;
        }

        public string ParameterName { get; set; }
        public OleDbType OleDbType { get; set; }
        public int Size { get; set; }
        public ParameterDirection Direction { get; set; }
        public string SourceColumn { get; set; }
        public object Value { get; set; }
    }

    public sealed class OleDbParameterCollection
    {
        private readonly List<OleDbParameter> m_lstParam = new List<OleDbParameter>();

        public int Count
        {
            get { return m_lstParam.Count; }
        }

        public OleDbParameter this[int index]
        {
            get { return m_lstParam[index]; }
        }

        public OleDbParameter Add(OleDbParameter value)
        {
            // A null parameter, or one already held by another collection, is simply added here,
            // where the real OleDbParameterCollection throws.
            m_lstParam.Add(value);
            return value;
        }

        public void Clear()
        {
            m_lstParam.Clear();
        }
    }
}
