/*
 * COM-visible struct grouping a fan code, a density and four enum selectors. The enums cross the
 * COM boundary as 4-byte integers and the string as a BSTR.
 */
using System.Runtime.InteropServices;

namespace BlackBox4Library
{
    [ComVisible(true)]
    public struct GetGraphDataSoundArgs
    {
        [MarshalAs(UnmanagedType.BStr)]
        public string FanCode;
        [MarshalAs(UnmanagedType.I4)]
        public OutletType OutletType;
        [MarshalAs(UnmanagedType.I4)]
        public PressureType PressureType;
        [MarshalAs(UnmanagedType.R8)]
        public double Density;
        [MarshalAs(UnmanagedType.I4)]
        public SoundType SoundType;
        [MarshalAs(UnmanagedType.I4)]
        public AtexType AtexType;

    }
}
