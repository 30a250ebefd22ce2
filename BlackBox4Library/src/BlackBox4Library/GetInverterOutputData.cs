/*
 * COM-visible struct carrying frequency, RPM and power results as doubles, plus two flags,
 * PowerIsSufficient and InverterAvailable, each marshalled as a 4-byte BOOL.
 */
using System.Runtime.InteropServices;

namespace BlackBox4Library
{
    [ComVisible(true)]
    public struct GetInverterOutputData
    {
        [MarshalAs(UnmanagedType.R8)]
        public double InverterFrequency;
        /// <summary>
        /// A double here, unlike the integer WorkingRPM in GetInverterDataArgs.
        /// </summary>
        [MarshalAs(UnmanagedType.R8)]
        public double WorkingRPM;
        [MarshalAs(UnmanagedType.R8)]
        public double DeclassedPower;
        [MarshalAs(UnmanagedType.R8)]
        public double MaxFrequency;
        [MarshalAs(UnmanagedType.R8)]
        public double RPMMaxFrequency;
        [MarshalAs(UnmanagedType.R8)]
        public double PowerMaxFrequency;
        [MarshalAs(UnmanagedType.Bool)]
        public bool PowerIsSufficient;
        [MarshalAs(UnmanagedType.Bool)]
        public bool InverterAvailable;
    }
}
