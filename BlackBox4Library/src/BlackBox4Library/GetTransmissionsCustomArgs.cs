/*
 * COM-visible struct with the same transmission search fields as GetTransmissionsArgs, except that
 * the IMotor reference is replaced by plain values from Poles through PowerBHP. As a result, no
 * COM object has to be passed.
 */
using System.Runtime.InteropServices;

namespace BlackBox4Library
{
    [ComVisible(true)]
    public struct GetTransmissionsCustomArgs
    {
        /// <summary>
        /// Because Motor is absent, the field order differs from GetTransmissionsArgs. The two
        /// structs therefore have different layouts and are not interchangeable in memory.
        /// </summary>
        [MarshalAs(UnmanagedType.BStr)]
        public string FanCode;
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

        /// <summary>
        /// Poles is a BSTR string; RPM, Voltage, Frequency and MaxLife are 4-byte integers, and the
        /// rest of this block are doubles.
        /// </summary>
        [MarshalAs(UnmanagedType.BStr)]
        public string Poles;
        [MarshalAs(UnmanagedType.I4)]
        public int RPM;
        [MarshalAs(UnmanagedType.R8)]
        public double ShaftDiameter;
        [MarshalAs(UnmanagedType.R8)]
        public double MinPulleyDiameter;
        [MarshalAs(UnmanagedType.I4)]
        public int Voltage;
        [MarshalAs(UnmanagedType.I4)]
        public int Frequency;
        [MarshalAs(UnmanagedType.I4)]
        public int MaxLife;
        [MarshalAs(UnmanagedType.R8)]
        public double Power;
        [MarshalAs(UnmanagedType.R8)]
        public double RadialCharge;
        /// <summary>
        /// The blank line does not detach the attribute; R8 still applies to BearingFactor.
        /// </summary>
        [MarshalAs(UnmanagedType.R8)]

        public double BearingFactor;
        [MarshalAs(UnmanagedType.R8)]
        public double PowerBHP;
        [MarshalAs(UnmanagedType.R8)]
        public double Density;
        [MarshalAs(UnmanagedType.R8)]
        public double DensityStart;
        [MarshalAs(UnmanagedType.R8)]
        public double Temperature;
        [MarshalAs(UnmanagedType.Bool)]
        public bool AISIDowngrade;
    }
}
