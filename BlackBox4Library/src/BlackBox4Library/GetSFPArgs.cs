/*
 * COM-visible struct holding a volume, a working power and a nominal efficiency as doubles, and
 * DRFCoefficient as a 4-byte integer.
 */
using System.Runtime.InteropServices;

namespace BlackBox4Library
{
    [ComVisible(true)]
    public struct GetSFPArgs
    {
        [MarshalAs(UnmanagedType.R8)]
        public double Volume;
        [MarshalAs(UnmanagedType.R8)]
        public double WorkingPower;
        [MarshalAs(UnmanagedType.I4)]
        public int DRFCoefficient;
        [MarshalAs(UnmanagedType.R8)]
        public double NominalEfficiency;
    }
}
