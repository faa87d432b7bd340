using System;

namespace CommonLib.Units
{
    public static class UnitUtil
    {
        /// <summary>True for a device that is itself an IP camera (type IPCAM).</summary>
        public static bool IsIPCam(Device device)
        {
            return device.m_nType == UNIT_TYPE.IPCAM;
        }
    }
}
