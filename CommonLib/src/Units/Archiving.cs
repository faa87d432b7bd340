using System;
using System.Collections.Generic;
using CommonLib.Control;

namespace CommonLib.Units
{
    /// <summary>An archiving schedule: the cameras it archives and its tasks.</summary>
    [Serializable]
    public class ArchivingSchedule : Unit
    {
        public bool m_ArchivingOverWriteFlag;
        public List<uint> m_ArchivingCameraUIDList;
        public List<ArchivingTask> m_ArchivingTaskList;

        public ArchivingSchedule()
        {
            m_ArchivingCameraUIDList = new List<uint>();
            m_ArchivingTaskList = new List<ArchivingTask>();
        }
    }

    /// <summary>One archiving task: target disk, kind, encryption, period and priority.</summary>
    [Serializable]
    public class ArchivingTask : Unit
    {
        public DRIVE_INDEX m_ArchivingTargetDisk;
        public ARCHIVING_TASK_TYPE m_ArchivingType;
        public bool m_EncryptEnable;
        public int m_ArchivingPeriod;
        public uint m_Priority;
    }
}
