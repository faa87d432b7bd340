/*
 * Defines a device's alarm input as a Unit with a ten-byte OID buffer; Copy returns a shallow
 * clone that shares that buffer.
 */
using System;

namespace CommonLib.Units
{
    /// <summary>An alarm input of a device.</summary>
    [Serializable]
    public class AlarmIn : Unit
    {
        public byte[] m_byteOID;
        public UNIT_CAP m_nUnitCap;
        public int m_nPreset;

        public AlarmIn()
        {
            m_byteOID = new byte[10];
        }

        public AlarmIn Copy()
        {
            return (AlarmIn)this.MemberwiseClone();
        }
    }
}
