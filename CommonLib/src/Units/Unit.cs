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
        /// <summary>The event a unit is sent with (STORAGE_CONNECTED when a storage is told it is connected).</summary>
        public EVENT_TYPE m_nEventType;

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

        /// <summary>Sets one UNIT_STATUS flag, keeping the others.</summary>
        public void AddUnitStatus(UNIT_STATUS nStatus)
        {
            m_nStatus |= (int)nStatus;
        }
    }
}
