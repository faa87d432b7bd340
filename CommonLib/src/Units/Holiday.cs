using System;

namespace CommonLib.Units
{
    /// <summary>A holiday: its date, how it repeats and over which range.</summary>
    [Serializable]
    public class Holiday : Unit
    {
        public DateTime m_tDate;
        public HOLIDAY_CYCLE_TYPE m_nCycleType;
        public int m_nCycleCount;
        public DateTime m_tRangeStart;
        public HOLIDAY_RANGE_TYPE m_nRangeType;
        public int m_nRangeCount;
        public DateTime m_tRangeEnd;
        public string m_strRule;

        public Holiday()
        {
            m_strRule = "";
        }
    }
}
