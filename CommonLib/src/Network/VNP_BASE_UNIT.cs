using System.Runtime.InteropServices;

namespace CommonLib.Network
{
    /// <summary>
    /// Base of the packed VNP records. It has no fields, so a record's layout is its own fields only.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Pack = 1)]
    public class VNP_BASE_UNIT
    {
    }
}
