/*
 * COM-visible struct grouping a fan code, a motor passed as a COM interface, pulley and support
 * choices, groove limits, interaxis, the working point, bearing and service limits, densities and
 * temperature.
 */
using System.Runtime.InteropServices;

namespace BlackBox4Library
{
    [ComVisible(true)]
    public struct GetTransmissionsArgs
    {
        [MarshalAs(UnmanagedType.BStr)]
        public string FanCode;
        /// <summary>
        /// Marshalled as a COM interface pointer, so the caller passes an object implementing
        /// IMotor rather than copied motor values.
        /// </summary>
        [MarshalAs(UnmanagedType.Interface)]
        public IMotor Motor;
        [MarshalAs(UnmanagedType.BStr)]
        public string Brand;
        [MarshalAs(UnmanagedType.BStr)]
        public string PulleyType;
        [MarshalAs(UnmanagedType.BStr)]
        public string SupportType;
        [MarshalAs(UnmanagedType.I4)]
        public int MinGroovesNumber;
        [MarshalAs(UnmanagedType.I4)]
        public int MaxGroovesNumber;
        [MarshalAs(UnmanagedType.R8)]
        public double Interaxis;
        [MarshalAs(UnmanagedType.I4)]
        public int WorkingRPM;
        [MarshalAs(UnmanagedType.R8)]
        public double WorkingPower;
        [MarshalAs(UnmanagedType.R8)]
        public double MinBearingLife;
        [MarshalAs(UnmanagedType.R8)]
        public double ServiceFactor;
        [MarshalAs(UnmanagedType.R8)]
        public double RPMTolerance;
        [MarshalAs(UnmanagedType.R8)]
        public double PowerCoefficient;
        [MarshalAs(UnmanagedType.R8)]
        public double Density;
        [MarshalAs(UnmanagedType.R8)]
        public double DensityStart;
        [MarshalAs(UnmanagedType.R8)]
        public double Temperature;
        /// <summary>
        /// Crosses COM as a 4-byte BOOL, not as a 1-byte bool.
        /// </summary>
        [MarshalAs(UnmanagedType.Bool)]
        public bool AISIDowngrade;
    }
}
