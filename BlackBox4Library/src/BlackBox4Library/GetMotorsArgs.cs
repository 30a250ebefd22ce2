/*
 * COM-visible struct grouping brand, voltage and frequency with a fan working point, a
 * transmission type and two densities. Its fields match GetProposedMotorArgs in name, type and
 * order.
 */
using System.Runtime.InteropServices;

namespace BlackBox4Library
{
    [ComVisible(true)]
    public struct GetMotorsArgs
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
        /// No MarshalAs, so it uses the default marshalling of the enum's underlying type.
        /// </summary>
        public TransmissionType TransmissionType;

        [MarshalAs(UnmanagedType.R8)]
        public double Density;
        [MarshalAs(UnmanagedType.R8)]
        public double DensityStart;
    }
}
