using System;

namespace CommonLib.Units
{
    /// <summary>
    /// One node of the unit tree: its type, its place under a physical and a logical parent, its
    /// name and status. m_nUID and m_nParentLID come from BaseObj.
    /// </summary>
    [Serializable]
    public class Unit : BaseObj
    {
        public UNIT_TYPE m_nType;
        public int m_nDepthP;
        public int m_nDepthL;
        public uint m_nParentPID;
        public string m_strName;
        public int m_nStatus;
        public string m_strDescription;

        public Unit()
        {
            m_strName = "";
            m_strDescription = "";
        }
    }
}
