/*
 * Defines a device's alarm output as a Unit; the constructor allocates a ten-byte OID, and Copy's
 * MemberwiseClone leaves that array shared with the original.
 */
using System;

namespace CommonLib.Units
{
    /// <summary>An alarm output of a device.</summary>
    [Serializable]
    public class AlarmOut : Unit
    {
        public byte[] m_byteOID;
        public UNIT_CAP m_nUnitCap;
        public int m_nEventStatus;
        public int m_bActivated;
        public int m_nActivationIndex;

        public AlarmOut()
        {
            m_byteOID = new byte[10];
        }

        public AlarmOut Copy()
        {
            return (AlarmOut)this.MemberwiseClone();
        }
    }
}
