/*
 * COM-visible struct grouping a fan code with RPM, frequency, power and temperature values. RPMs,
 * frequency and DRFCoefficient are 4-byte integers, while powers and temperature are doubles.
 */
using System.Runtime.InteropServices;

namespace BlackBox4Library
{
    [ComVisible(true)]
    public struct GetInverterDataArgs
    {
        [MarshalAs(UnmanagedType.BStr)]
        public string FanCode;
        [MarshalAs(UnmanagedType.I4)]
        public int WorkingRPM;
        [MarshalAs(UnmanagedType.I4)]
        public int MotorRPM;
        [MarshalAs(UnmanagedType.I4)]
        public int Frequency;
        [MarshalAs(UnmanagedType.R8)]
        public double WorkingPower;
        [MarshalAs(UnmanagedType.R8)]
        public double MotorPower;
        [MarshalAs(UnmanagedType.I4)]
        public int DRFCoefficient;
        [MarshalAs(UnmanagedType.I4)]
        public int MotorRPMMin;
        [MarshalAs(UnmanagedType.I4)]
        public int MotorRPMMax;
        /// <summary>
        /// Marshalled as a 4-byte BOOL, where any nonzero value reads as true.
        /// </summary>
        [MarshalAs(UnmanagedType.Bool)]
        public bool AISIDowngrade;
        [MarshalAs(UnmanagedType.R8)]
        public double Temperature;
    }
}
