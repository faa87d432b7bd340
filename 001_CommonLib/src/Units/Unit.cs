using System;

namespace CommonLib.Units
{
    /// <summary>
    /// One node of the unit tree: its type, its place under a physical and a logical parent, its
    /// name and status. m_nUID, m_nParentLID and m_nType come from BaseObj.
    /// </summary>
    [Serializable]
    public class Unit : BaseObj
    {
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

        /// <summary>Sets the status as stored in the database.</summary>
        public void SetUnitStatus(int nStatus)
        {
            m_nStatus = nStatus;
        }
    }
}
