/*
 * COM-visible struct whose fields match GetMotorsArgs in name, type and order: brand, voltage and
 * frequency, then fan working point and transmission type, then two densities.
 */
using System.Runtime.InteropServices;

namespace BlackBox4Library
{
    [ComVisible(true)]
    public struct GetProposedMotorArgs
    {
        [MarshalAs(UnmanagedType.BStr)]
        public string BrandCode;
        [MarshalAs(UnmanagedType.I4)]
        public int Voltage;
        [MarshalAs(UnmanagedType.I4)]
        public int Frequency;

        [MarshalAs(UnmanagedType.BStr)]
        public string FanCode;
        [MarshalAs(UnmanagedType.I4)]
        public int WorkingRPM;
        [MarshalAs(UnmanagedType.R8)]
        public double WorkingPower;
        [MarshalAs(UnmanagedType.I4)]
        public int DRFCoefficient;
        /// <summary>
        /// TransmissionType has no MarshalAs and keeps the default marshalling of its enum's
        /// underlying type.
        /// </summary>
        public TransmissionType TransmissionType;

        [MarshalAs(UnmanagedType.R8)]
        public double Density;
        [MarshalAs(UnmanagedType.R8)]
        public double DensityStart;
    }
}
