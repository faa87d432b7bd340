using System;
using System.Collections.Generic;

namespace CommonLib.Units
{
    /// <summary>
    /// A recording schedule. m_aScheduleLineList has eight slots, one per m_nDayOfWeek value from
    /// 0 to 7, each holding that day's lines.
    /// </summary>
    [Serializable]
    public class ScheduleRecord : Unit
    {
        public string m_strGUID;
        public int m_nRevisionNumber;
        public List<ScheduleLine>[] m_aScheduleLineList;

        public ScheduleRecord()
        {
            m_strGUID = "";
            m_aScheduleLineList = new List<ScheduleLine>[8];
            for (int i = 0; i < 8; i++)
            {
                m_aScheduleLineList[i] = new List<ScheduleLine>();
            }
        }
    }

    /// <summary>One time span of a schedule; m_nParentLID is the schedule's UID.</summary>
    [Serializable]
    public class ScheduleLine : Unit
    {
        public int m_nDayOfWeek;
        public int m_nStartHour;
        public int m_nStartMin;
        public int m_nEndHour;
        public int m_nEndMin;
        public SCHEDULE_TYPE m_ScheduleType;
        public int m_bUseHoliday;
    }
}
