/*
 * COM-visible struct returning ElectricalPower and SFPPower, both marshalled as 8-byte doubles.
 */
using System.Runtime.InteropServices;

namespace BlackBox4Library
{
    [ComVisible(true)]
    public struct GetSFPOutputData
    {
        [MarshalAs(UnmanagedType.R8)]
        public double ElectricalPower;
        [MarshalAs(UnmanagedType.R8)]
        public double SFPPower;
    }
}
