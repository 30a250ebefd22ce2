using System.Runtime.InteropServices;


namespace BlackBox4Library
{
    /// <summary>
    /// Contains results of a ERP evaluation test.
    /// </summary>
    [ComVisible(true)]
    public struct OutERP
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="OutERP"/> struct.
        /// </summary>
        /// <param name="i">Just for create a constructor with at least one parameter</param>
        public OutERP(int i)
        {
            // Every field is set because a struct constructor must assign all fields before it
            // returns. The parameter only exists because a struct could not declare a
            // parameterless constructor.
            RPM = 0;
            EtaE = 0d;
            EtaEInverter = 0d;
            PEPower = 0d;
            PEDPower = 0d;
            EtaRFan = 0d;
            EtaMMotor = 0d;
            EtaTTransmission = 0d;
            CompensationFactor = 0d;
            CategoryMeasure = string.Empty;
            SpecificRatio = 0d;
            EtaTarget = 0d;
            EtaTargetWithInverter = 0d;
            VolumeOEE = 0d;
            PressureOEE = 0d;
            // Compliance flags start as NotApplicable, not as a yes or no, so a result that is
            // never evaluated still reads as not applicable.
            Compliant = ERPCompliant.NotApplicable;
            CompliantInverter = ERPCompliant.NotApplicable;
            DirectDriveWithVSD = ERPCompliant.NotApplicable;
            HighEfficencyDriveWithoutVSD = ERPCompliant.NotApplicable;
            HighEfficencyDriveWithVSD = ERPCompliant.NotApplicable;
            LowEfficencyDriveWithoutVSD = ERPCompliant.NotApplicable;
            LowEfficencyDriveWithVSD = ERPCompliant.NotApplicable;
        }
        /// <summary>
        /// Calculated RPM, if not available this value is 0
        /// </summary>
        [MarshalAs(UnmanagedType.I4)]
        public int RPM;
        /// <summary>
        /// Motor efficiency expressed in percentage.
        /// </summary>
        [MarshalAs(UnmanagedType.R8)]
        public double EtaE;
        /// <summary>
        /// Inverter efficiency expressed in percentage.
        /// </summary>
        [MarshalAs(UnmanagedType.R8)]
        public double EtaEInverter;

        /// <summary>
        /// Total electrical power absorbed by electrical asset expressed in Watt.
        /// </summary>
        [MarshalAs(UnmanagedType.R8)]
        public double PEPower;

        /// <summary>
        /// Total electrical power absorbed by electrical asset expressed in Watt.
        /// </summary>
        [MarshalAs(UnmanagedType.R8)]
        public double PEDPower;

        /// <summary>
        /// Fan efficiency expressed in percentage.
        /// </summary>
        [MarshalAs(UnmanagedType.R8)]
        public double EtaRFan;

        /// <summary>
        /// Motor efficiency expressed in percentage.
        /// </summary>
        [MarshalAs(UnmanagedType.R8)]
        public double EtaMMotor;

        /// <summary>
        /// Transmission efficiency expressed in percentage.
        /// </summary>
        [MarshalAs(UnmanagedType.R8)]
        public double EtaTTransmission;

        /// <summary>
        /// Compensation factor.
        /// </summary>
        [MarshalAs(UnmanagedType.R8)]
        public double CompensationFactor;

        /// <summary>
        /// Contains the information of compliant of motor, from 2015 ERP testing
        /// Y if motor is compliant
        /// (MEI &gt;= 80% and IEC60034-30 Class IE3) or
        /// (55% &lt; MEI &lt; 80% and IPF &lt; 4kW and IEC60034-30 Class IE3) or
        /// (IEC60034-30 Class IE4) or N if motor is not compliant or NA if motor is not applicable.
        /// </summary>
        [MarshalAs(UnmanagedType.I4)]
        public ERPCompliant Compliant;

        /// <summary>
        /// Contains the information of compliant of inverter, from 2009 ERP testing
        /// Y if inverter is compliant
        /// N if inverter is not compliant or NA if inverter is not applicable.
        /// </summary>
        [MarshalAs(UnmanagedType.I4)]
        public ERPCompliant CompliantInverter;

        /// <summary>
        /// Category of measuring, for tech sales use only.
        /// </summary>
        [MarshalAs(UnmanagedType.BStr)]
        public string CategoryMeasure;

        /// <summary>
        /// Specific ratio, for tech sales use only.
        /// </summary>
        [MarshalAs(UnmanagedType.R8)]
        public double SpecificRatio;
        /// <summary>
        /// Target of Efficency, for tech sales use only
        /// </summary>
        [MarshalAs(UnmanagedType.R8)]
        public double EtaTarget;
        /// <summary>
        /// Efficiency target for the configuration that includes an inverter.
        /// </summary>
        [MarshalAs(UnmanagedType.R8)]
        public double EtaTargetWithInverter;
        /// <summary>
        /// Volume at the optimum energy efficiency point.
        /// </summary>
        [MarshalAs(UnmanagedType.R8)]
        public double VolumeOEE;
        /// <summary>
        /// Pressure at the optimum energy efficiency point.
        /// </summary>
        [MarshalAs(UnmanagedType.R8)]
        public double PressureOEE;

        /// <summary>
        /// These five flags give one compliance result per drive configuration. They are marshalled
        /// as I4, so COM clients see the enum's integer value.
        /// </summary>
        [MarshalAs(UnmanagedType.I4)]
        public ERPCompliant DirectDriveWithVSD;
        [MarshalAs(UnmanagedType.I4)]
        public ERPCompliant HighEfficencyDriveWithVSD;
        [MarshalAs(UnmanagedType.I4)]
        public ERPCompliant HighEfficencyDriveWithoutVSD;
        [MarshalAs(UnmanagedType.I4)]
        public ERPCompliant LowEfficencyDriveWithVSD;
        [MarshalAs(UnmanagedType.I4)]
        public ERPCompliant LowEfficencyDriveWithoutVSD;
    }
}
