using System;
using System.IO;
using System.Xml.Serialization;
using System.Security.Cryptography;
using System.Data.Sql;
using System.Runtime.InteropServices;

namespace BlackBox4Library
{
    /// <summary>
    /// Red and Blue
    /// </summary>
    [ComVisible(true)]
    public enum MotorRail
    {
        /// <summary>
        /// In the Red when possible
        /// </summary>
        Auto,
        /// <summary>
        /// Blue by default
        /// </summary>
        SH,
        /// <summary>
        /// Red by default
        /// </summary>
        SY
    }

    /// <summary>
    /// Freefield or Outlet
    /// </summary>
    [ComVisible(true)]
    public enum OutletType
    {
        /// <summary>
        /// Sound power at the outlet
        /// </summary>
        Free,
        /// <summary>
        /// Sound power in the ductwork
        /// </summary>
        Ducted

    }

    /// <summary>
    /// Total or Static
    /// </summary>
    [ComVisible(true)]
    public enum PressureType
    {
        /// <summary>
        /// This enum has no explicit values, so Total is 0 and is the value of a default
        /// PressureType. COM callers pass the plain integer, so reordering or inserting members
        /// changes what existing clients mean.
        /// </summary>
        Total,
        /// <summary>
        /// Static is 1 and is matched by number, not by name, across the COM boundary.
        /// </summary>
        Static
    }

    /// <summary>
    /// Inlet or Outlet
    /// </summary>
    [ComVisible(true)]
    public enum SoundType
    {
        /// <summary>
        /// Sound power at the inlet
        /// </summary>
        Inlet,
        /// <summary>
        /// A-weight equivalent extrapolation for fan with LWA &lt;= 55 dB
        /// </summary>
        InletLw5,
        /// <summary>
        /// Sound power at the outlet
        /// </summary>
        Outlet

    }

    /// <summary>
    /// kW or BHP
    /// </summary>
    public enum MotorUnit
    {
        /// <summary>
        /// Kilowatts
        /// </summary>
        kW,
        /// <summary>
        /// Brake Hourse power
        /// </summary>
        BHP
    }

    /// <summary>
    /// It is not important. It is a phisical quantity.
    /// </summary>
    [ComVisible(true)]
    public struct Measure
    {
        /// <summary>
        /// The description
        /// </summary>
        [MarshalAs(UnmanagedType.BStr)]
        public string Tag;

        /// <summary>
        /// The quantity
        /// </summary>
        [MarshalAs(UnmanagedType.R8)]
        public double Value;
    }

    /// <summary>
    /// Output Dataset of the GetTransmissions method.
    /// </summary>
    [ComVisible(true)]
    public struct GetTransmissionsOutputData
    {
        /// <summary>
        /// Description of Pulley Type
        /// </summary>
        [MarshalAs(UnmanagedType.BStr)]
        public string PulleyType;

        /// <summary>
        /// Description of Motor Tapper
        /// </summary>
        [MarshalAs(UnmanagedType.BStr)]
        public string MotorTapper;

        /// <summary>
        /// Description of Fan Tapper
        /// </summary>
        [MarshalAs(UnmanagedType.BStr)]
        public string FanTapper;

        /// <summary>
        /// Number of belt grooves
        /// </summary>
        [MarshalAs(UnmanagedType.I4)]
        public int PulleyGroovesNumber;

        /// <summary>
        /// Mounted Motor Pulley Diameter
        /// </summary>
        [MarshalAs(UnmanagedType.R8)]
        public double MotorPulleyDiameter;

        /// <summary>
        /// Mounted Fan Pulley Diameter
        /// </summary>
        [MarshalAs(UnmanagedType.R8)]
        public double FanPulleyDiameter;

        /// <summary>
        /// Belts Length
        /// </summary>
        [MarshalAs(UnmanagedType.R8)]
        public double BeltLength;

        /// <summary>
        /// Fan-Motor Interax
        /// </summary>
        [MarshalAs(UnmanagedType.R8)]
        public double Interaxis;

        /// <summary>
        /// Is the best technical solution?
        /// </summary>
        [MarshalAs(UnmanagedType.Bool)]
        public bool BestTechnical;

        /// <summary>
        /// Is the best cost solution?
        /// </summary>
        [MarshalAs(UnmanagedType.Bool)]
        public bool BestCost;

        /// <summary>
        /// Fan RPMs
        /// </summary>
        [MarshalAs(UnmanagedType.I4)]
        public int FanRPM;

        /// <summary>
        /// Fan Shaft Diameter
        /// </summary>
        [MarshalAs(UnmanagedType.R8)]
        public double FanShaftDiameter;

        /// <summary>
        /// Motor RPMs
        /// </summary>
        [MarshalAs(UnmanagedType.I4)]
        public int MotorRPM;

        /// <summary>
        /// Motor Shaft Diameter
        /// </summary>
        [MarshalAs(UnmanagedType.R8)]
        public double MotorShaftDiameter;

        /// <summary>
        /// Motor Bearing Life Time
        /// </summary>
        [MarshalAs(UnmanagedType.R8)]
        public double BearingLife;

        /// <summary>
        /// Transmission Power
        /// </summary>
        [MarshalAs(UnmanagedType.R8)]
        public double TransmissionPower;

        /// <summary>
        /// Belt Velocity
        /// </summary>
        [MarshalAs(UnmanagedType.R8)]
        public double BeltVelocity;

        /// <summary>
        /// Belt load on shaft
        /// </summary>
        [MarshalAs(UnmanagedType.R8)]
        public double BeltLoad;

        /// <summary>
        /// Static Belt Tension - One Belt
        /// </summary>
        [MarshalAs(UnmanagedType.R8)]
        public double StaticTensionOneBelt;

        /// <summary>
        /// Static Belt Tension
        /// </summary>
        [MarshalAs(UnmanagedType.R8)]
        public double StaticTension;

        /// <summary>
        /// Belt Test Load
        /// </summary>
        [MarshalAs(UnmanagedType.R8)]
        public double TestLoad;

        /// <summary>
        /// Belt Deflection
        /// </summary>
        [MarshalAs(UnmanagedType.R8)]
        public double BeltDisplacement;

        /// <summary>
        /// Application Maximum Duration
        /// </summary>
        [MarshalAs(UnmanagedType.R8)]
        public double MotorDuration;
    }

    /// <summary>
    /// IBlackBox interface
    /// </summary>
    [ComVisible(true)]
    public interface IBlackBox:IDisposable
    {

        /// <summary>
        /// Init.
        /// </summary>
        /// <param name="dbSourcePath">Source SQL Path (Data Tables)</param>
        /// <param name="logDestinationPath">Target Path (Report Log)</param>
        /// <returns></returns>
        InitResponse Init(string dbSourcePath, string logDestinationPath);

        /// <summary>
        /// GetSeries.
        /// </summary>
        /// <returns></returns>
        GetSeriesResponse GetSeries();

        /// <summary>
        /// Gets the Motors matching a Construction and Explosion Proof for the default area (not explosive).
        /// </summary>
        /// <param name="args"></param>
        /// <returns></returns>
        GetMotorsResponse GetMotors(ref GetMotorsArgs args);

        /// <summary>
        /// Gets the Motors matching a Construction and Explosion Proof for the default area (not explosive).
        /// </summary>
        /// <returns></returns>
        GetMotorsResponse GetMotors();

        /// <summary>
        /// GetFans.
        /// </summary>
        /// <param name="args"></param>
        /// <returns></returns>
        GetFansResponse GetFans(ref GetFansArgs args);

        /// <summary>
        /// GetInverterData.
        /// </summary>
        /// <param name="args"></param>
        /// <returns></returns>
        GetInverterDataResponse GetInverterData(ref GetInverterDataArgs args);

        /// <summary>
        /// Gets the graph data area.
        /// </summary>
        /// <param name="args">The arguments.</param>
        /// <returns>GetGraphDataAreaResponse.</returns>
        GetGraphDataAreaResponse GetGraphDataArea(ref GetGraphDataAreaArgs args);

        /// <summary>
        /// Gets the graph data eta.
        /// </summary>
        /// <param name="args">The arguments.</param>
        /// <returns>GetGraphDataEtaResponse.</returns>
        GetGraphDataEtaResponse GetGraphDataEta(ref GetGraphDataEtaArgs args);

        /// <summary>
        /// Gets the graph data instab.
        /// </summary>
        /// <param name="args">The arguments.</param>
        /// <returns>GetGraphDataInstabResponse.</returns>
        GetGraphDataInstabResponse GetGraphDataInstab(ref GetGraphDataInstabArgs args);

        /// <summary>
        /// Gets the graph data power.
        /// </summary>
        /// <param name="args">The arguments.</param>
        /// <returns>GetGraphDataPowerResponse.</returns>
        GetGraphDataPowerResponse GetGraphDataPower(ref GetGraphDataPowerArgs args);

        /// <summary>
        /// Gets the graph data RPM.
        /// </summary>
        /// <param name="args">The arguments.</param>
        /// <returns>GetGraphDataRPMResponse.</returns>
        GetGraphDataRPMResponse GetGraphDataRPM(ref GetGraphDataRPMArgs args);

        /// <summary>
        /// Gets the graph data sound.
        /// </summary>
        /// <param name="args">The arguments.</param>
        /// <returns>GetGraphDataSoundResponse.</returns>
        GetGraphDataSoundResponse GetGraphDataSound(ref GetGraphDataSoundArgs args);

        /// <summary>
        /// Gets the graph data reduction.
        /// </summary>
        /// <param name="args">The arguments.</param>
        /// <returns>GetGraphDataReductionResponse.</returns>
        GetGraphDataReductionResponse GetGraphDataReduction(ref GetGraphDataReductionArgs args);

        /// <summary>
        /// GetProposedMotor.
        /// </summary>
        /// <param name="args">The arguments.</param>
        /// <returns>GetProposedMotorResponse.</returns>
        GetProposedMotorResponse GetProposedMotor(ref GetProposedMotorArgs args);

        /// <summary>
        /// GetMotorData.
        /// </summary>
        /// <param name="motorCode">The motor CODE.</param>
        /// <returns>GetProposedMotorResponse.</returns>
        GetProposedMotorResponse GetMotorData(string motorCode);

        /// <summary>
        /// Gets the available motors.
        /// </summary>
        /// <returns>GetAvailableMotorsResponse.</returns>
        GetAvailableMotorsResponse GetAvailableMotors();

        /// <summary>
        /// Gets the available motors.
        /// </summary>
        /// <param name="motorBrand">The motor BRAND</param>
        /// <returns>GetMotorsResponse.</returns>
        GetMotorsResponse GetMotorsData(string motorBrand);

        /// <summary>
        /// Gets the transmission data.
        /// </summary>
        /// <param name="args">The arguments.</param>
        /// <returns>GetTransmissionsResponse.</returns>
        GetTransmissionsResponse GetTransmissions(ref GetTransmissionsArgs args);

        /// <summary>
        /// Gets the transmission data.
        /// </summary>
        /// <param name="args">The arguments.</param>
        /// <returns>GetTransmissionsResponse.</returns>
        GetTransmissionsResponse GetTransmissions(ref GetTransmissionsCustomArgs args);

        /// <summary>
        /// Gets the effective performance.
        /// </summary>
        /// <param name="args">The arguments.</param>
        /// <returns>GetEffectivePerformanceResponse.</returns>
        GetEffectivePerformanceResponse GetEffectivePerformance(ref GetEffectivePerformanceArgs args);

        /// <summary>
        /// Gets the effective sounds.
        /// </summary>
        /// <param name="args">The arguments.</param>
        /// <returns>GetEffectiveSoundsResponse.</returns>
        GetEffectiveSoundsResponse GetEffectiveSounds(ref GetEffectiveSoundsArgs args);

        /// <summary>
        /// Gets the erp.
        /// </summary>
        /// <param name="args">The arguments.</param>
        /// <returns>GetERPResponse.</returns>
        GetERPResponse GetERP(ref GetERPArgs args);

        /// <summary>
        /// Gets the drawing.
        /// </summary>
        /// <param name="args">The arguments.</param>
        /// <returns>GetDrawingResponse.</returns>
        GetDrawingResponse GetDrawing(ref GetDrawingArgs args);

        /// <summary>
        /// Gets the drawing catalogue.
        /// </summary>
        /// <param name="args">The arguments.</param>
        /// <returns>GetDrawingCatalogueResponse.</returns>
        GetDrawingCatalogueResponse GetDrawingCatalogue(ref GetDrawingArgs args);

        /// <summary>
        /// Gets the fan cometer data.
        /// </summary>
        /// <param name="args">The arguments.</param>
        /// <returns>GetFanCometerDataResponse.</returns>
        GetFanCometerDataResponse GetFanCometerData(ref GetFanCometerDataArgs args);

        /// <summary>
        /// Gets the interax data.
        /// </summary>
        /// <param name="args">The arguments.</param>
        /// <returns>GetInteraxDataResponse.</returns>
        GetInteraxDataResponse GetInteraxData(ref GetInteraxDataArgs args);

        /// <summary>
        /// Gets the stackable data.
        /// </summary>
        /// <param name="args">The arguments.</param>
        /// <returns>GetStackableDataResponse.</returns>
        GetStackableDataResponse GetStackableData(ref GetStackableDataArgs args);

        /// <summary>
        /// Gets the catalogue fan list.
        /// </summary>
        /// <param name="serieCode">The serie code.</param>
        /// <returns>GetCatalogueFanListResponse.</returns>
        GetCatalogueFanListResponse GetCatalogueFanList(string serieCode);

        /// <summary>
        /// Gets the configuration data.
        /// </summary>
        /// <param name="fanCode">The fan code.</param>
        /// <returns>GetConfigurationDataResponse.</returns>
        GetConfigurationDataResponse GetConfigurationData(string fanCode);

        /// <summary>
        /// Gets the fei.
        /// </summary>
        /// <param name="args">The arguments.</param>
        /// <returns>GetFeiResponse.</returns>
        GetFeiResponse GetFei(ref GetFeiArgs args);

        /// <summary>
        /// Sets the motor USA.
        /// </summary>
        /// <param name="value">if set to <c>true</c> [value].</param>
        void SetMotorUSA(bool value);

        /// <summary>
        /// Gets the fan wall data.
        /// </summary>
        /// <param name="args">The arguments.</param>
        /// <returns>GetFanWallDataResponse.</returns>
        GetFanWallDataResponse GetFanWallData(ref GetFanWallDataArgs args);

        /// <summary>
        /// Gets the SFP data.
        /// </summary>
        /// <param name="args">The arguments.</param>
        /// <returns>GetSFPResponse.</returns>
        GetSFPResponse GetSFPData(ref GetSFPArgs args);

        /// <summary>
        /// Gets the density.
        /// </summary>
        /// <param name="args">The arguments.</param>
        /// <returns>GetDensityResponse.</returns>
        GetDensityResponse GetDensity(ref GetDensityArgs args);

        /// <summary>
        /// Gets the catalogue extension.
        /// </summary>
        /// <param name="FanCode">The fan code.</param>
        /// <param name="Password">The password.</param>
        /// <returns>GetCatalogueExtensionResponse.</returns>
        GetCatalogueExtensionResponse GetCatalogueExtension(string FanCode, string Password);

        /// <summary>
        /// Sets the motor bond.
        /// </summary>
        /// <param name="value">The value.</param>
        void SetMotorBond(string value);

    }

    /// <summary>
    /// Error identifier interface
    /// </summary>
    [ComVisible(true)]
    public interface IErrorCode
    {
        /// <summary>
        /// The error number
        /// </summary>
        int Code { get; }

        /// <summary>
        /// The error description
        /// </summary>
        string Description { get; }
    }

    /// <summary>
    /// Motor interface
    /// </summary>
    public interface IMotor
    {
        /// <summary>
        /// The motor code
        /// </summary>
        string Code { get; }

        /// <summary>
        /// The motor brand
        /// </summary>
        string Brand { get; }

        /// <summary>
        /// The motor type
        /// </summary>
        string MotorType { get; }

        /// <summary>
        /// The motor name
        /// </summary>
        string Name { get; }

        /// <summary>
        /// The motor size
        /// </summary>
        string Size { get; }

        /// <summary>
        /// The motor class
        /// </summary>
        string Class { get; }

        /// <summary>
        /// The isolation
        /// </summary>
        string Isolation { get; }

        /// <summary>
        /// The poles
        /// </summary>
        string Poles { get; }

        /// <summary>
        /// The bearing type
        /// </summary>
        string BearingType { get; }

        /// <summary>
        /// Motor RPMs
        /// </summary>
        int RPM { get; }

        /// <summary>
        /// Motor RPMs (B)
        /// </summary>
        int RPMB { get; }

        /// <summary>
        /// Motor Shaft Diameter
        /// </summary>
        double ShaftDiameter { get; }

        /// <summary>
        /// Minimum Pulley Diameter
        /// </summary>
        double MinPulleyDiameter { get; }

        /// <summary>
        /// The voltage
        /// </summary>
        int Voltage { get; }

        /// <summary>
        /// The frequency
        /// </summary>
        int Frequency { get; }

        /// <summary>
        /// The maximum life
        /// </summary>
        int MaxLife { get; }

        /// <summary>
        /// The power
        /// </summary>
        double Power { get; }

        /// <summary>
        /// The radial charge
        /// </summary>
        double RadialCharge { get; }

        /// <summary>
        /// The bearing factor
        /// </summary>
        double BearingFactor { get; }

        /// <summary>
        /// The power (B)
        /// </summary>
        double PowerB { get; }

        /// <summary>
        /// The power in BHP
        /// </summary>
        double PowerBHP { get; }

        /// <summary>
        /// The efficiency type
        /// </summary>
        string EfficiencyType { get; }

        /// <summary>
        /// The nominal ampere
        /// </summary>
        double NominalAmpere { get; }

        /// <summary>
        /// The nominal efficiency
        /// </summary>
        double NominalEfficiency { get; }

        /// <summary>
        /// The weight
        /// </summary>
        double Weight { get; }

        /// <summary>
        /// The catalog size
        /// </summary>
        string CatalogSize { get; }

        /// <summary>
        /// The shaft length
        /// </summary>
        double ShaftLength { get; }

        /// <summary>
        /// The shaft foot
        /// </summary>
        double ShaftFoot { get; }

        /// <summary>
        /// The foot interax
        /// </summary>
        double FootInterax { get; }

        /// <summary>
        /// The length
        /// </summary>
        double Length { get; }

        /// <summary>
        /// The inertia
        /// </summary>
        double Inertia { get; }

        /// <summary>
        /// The starting current
        /// </summary>
        double StartingCurrent { get; }

        /// <summary>
        /// The cos phi
        /// </summary>
        double CosPhi { get; }

        /// <summary>
        /// Maximum RPMs
        /// </summary>
        int RPMMax { get; }

        /// <summary>
        /// Minimum RPMs
        /// </summary>
        int RPMMin { get; }
    }

    /// <summary>
    /// Motor combination interface
    /// </summary>
    public interface IMotorCombination
    {
        /// <summary>
        /// The motor brand
        /// </summary>
        string Brand { get; }

        /// <summary>
        /// The description
        /// </summary>
        string Description { get; }

        /// <summary>
        /// The voltage
        /// </summary>
        int Voltage { get; }

        /// <summary>
        /// The frequency
        /// </summary>
        int Frequency { get; }
    }

    /// <summary>
    /// Serie interface
    /// </summary>
    public interface ISerie
    {
        /// <summary>
        /// The serie code
        /// </summary>
        string Code { get; }

        /// <summary>
        /// The description
        /// </summary>
        string Description { get; }

        /// <summary>
        /// The application
        /// </summary>
        int Application { get; }

        /// <summary>
        /// The inlet type
        /// </summary>
        int InletType { get; }

        /// <summary>
        /// The certificate
        /// </summary>
        int Certificate { get; }

        /// <summary>
        /// The instal lab
        /// </summary>
        string InstalLab { get; }

        /// <summary>
        /// The atex category
        /// </summary>
        int AtexCategory { get; }

        /// <summary>
        /// Flags if AISI is allowed
        /// </summary>
        bool AisiAllowed { get; }
    }

    /// <summary>
    /// Initialization Response Interface
    /// </summary>
    [ComVisible(true)]
    public interface IInitResponse
    {
        /// <summary>
        /// The Initialization Data
        /// </summary>
        string Data { get; }

        /// <summary>
        /// Flags if there were errors
        /// </summary>
        bool HasErrors { get; }

        /// <summary>
        /// The Exception in an anomaly
        /// </summary>
        Exception Exception { get; }

        /// <summary>
        /// The error identifier
        /// </summary>
        ErrorCode ErrorCode { get; }
    }

    /// <summary>
    /// Response of getting Series collection.
    /// </summary>
    [ComVisible(true)]
    public interface IGetSeriesResponse
    {
        /// <summary>
        /// The resulting Series
        /// </summary>
        ISerie[] Data { get; }

        /// <summary>
        /// Flags if there were errors
        /// </summary>
        bool HasErrors { get; }

        /// <summary>
        /// The Exception in an anomaly
        /// </summary>
        Exception Exception { get; }

        /// <summary>
        /// The error identifier
        /// </summary>
        ErrorCode ErrorCode { get; }
    }


    /// <summary>
    /// Response of getting Motors collection.
    /// </summary>
    [ComVisible(true)]
    public interface IGetMotorsResponse
    {
        /// <summary>
        /// The resulting set of Motors object
        /// </summary>
        IMotor[] Data { get; }

        /// <summary>
        /// Flags if there were errors
        /// </summary>
        bool HasErrors { get; }

        /// <summary>
        /// The Exception in an anomaly
        /// </summary>
        Exception Exception { get; }

        /// <summary>
        /// The error identifier
        /// </summary>
        ErrorCode ErrorCode { get; }
    }

    /// <summary>
    /// Response of getting Fans collection.
    /// </summary>
    [ComVisible(true)]
    public interface IGetFansResponse
    {
        /// <summary>
        /// The resulting set of Fan object
        /// </summary>
        GetFanOutputData[] Data { get; }

        /// <summary>
        /// Flags if there were errors
        /// </summary>
        bool HasErrors { get; }

        /// <summary>
        /// The Exception in an anomaly
        /// </summary>
        Exception Exception { get; }

        /// <summary>
        /// The error identifier
        /// </summary>
        ErrorCode ErrorCode { get; }
    }

    /// <summary>
    /// Response of getting the Fan inverter data.
    /// </summary>
    [ComVisible(true)]
    public interface IGetInverterDataResponse
    {
        /// <summary>
        /// The resulting set of Fan object
        /// </summary>
        GetInverterOutputData Data { get; }

        /// <summary>
        /// Flags if there were errors
        /// </summary>
        bool HasErrors { get; }

        /// <summary>
        /// The Exception in an anomaly
        /// </summary>
        Exception Exception { get; }

        /// <summary>
        /// The error identifier
        /// </summary>
        ErrorCode ErrorCode { get; }
    }

    /// <summary>
    /// Response of getting a Motor.
    /// </summary>
    [ComVisible(true)]
    public interface IGetProposedMotorResponse
    {
        /// <summary>
        /// The resulting Motor object.
        /// </summary>
        IMotor Data { get; }

        /// <summary>
        /// Flags if there were errors
        /// </summary>
        bool HasErrors { get; }

        /// <summary>
        /// The Exception in an anomaly
        /// </summary>
        Exception Exception { get; }

        /// <summary>
        /// The error identifier
        /// </summary>
        ErrorCode ErrorCode { get; }
    }

    /// <summary>
    /// Response of getting Motors Combination collection.
    /// </summary>
    [ComVisible(true)]
    public interface IGetAvailableMotorsResponse
    {
        /// <summary>
        /// The resulting set of MotorCombination object
        /// </summary>
        IMotorCombination[] Data { get; }

        /// <summary>
        /// Flags if there were errors
        /// </summary>
        bool HasErrors { get; }

        /// <summary>
        /// The Exception in an anomaly
        /// </summary>
        Exception Exception { get; }

        /// <summary>
        /// The error identifier
        /// </summary>
        ErrorCode ErrorCode { get; }
    }

    /// <summary>
    /// Response of getting transmissions collection.
    /// </summary>
    [ComVisible(true)]
    public interface IGetTransmissionsResponse
    {
        /// <summary>
        /// The resulting set of Transmission output data
        /// </summary>
        GetTransmissionsOutputData[] Data { get; }

        /// <summary>
        /// Flags if there were errors
        /// </summary>
        bool HasErrors { get; }

        /// <summary>
        /// The Exception in an anomaly
        /// </summary>
        Exception Exception { get; }

        /// <summary>
        /// The error identifier
        /// </summary>
        ErrorCode ErrorCode { get; }
    }

    /// <summary>
    /// Response of getting Effective Performance.
    /// </summary>
    [ComVisible(true)]
    public interface IGetEffectivePerformanceResponse
    {
        /// <summary>
        /// Data object
        /// </summary>
        GetEffectivePerformanceOutputData Data { get; }

        /// <summary>
        /// Flags if there were errors
        /// </summary>
        bool HasErrors { get; }

        /// <summary>
        /// The Exception in an anomaly
        /// </summary>
        Exception Exception { get; }

        /// <summary>
        /// The error identifier
        /// </summary>
        ErrorCode ErrorCode { get; }
    }

    /// <summary>
    /// Response of getting Effective Sounds.
    /// </summary>
    [ComVisible(true)]
    public interface IGetEffectiveSoundsResponse
    {
        /// <summary>
        /// Data object
        /// </summary>
        Sounds Data { get; }

        /// <summary>
        /// Flags if there were errors
        /// </summary>
        bool HasErrors { get; }

        /// <summary>
        /// The Exception in an anomaly
        /// </summary>
        Exception Exception { get; }

        /// <summary>
        /// The error identifier
        /// </summary>
        ErrorCode ErrorCode { get; }
    }

    /// <summary>
    /// Response of getting ERP.
    /// </summary>
    [ComVisible(true)]
    public interface IGetERPResponse
    {
        /// <summary>
        /// Data object
        /// </summary>
        GetERPOutputData Data { get; }

        /// <summary>
        /// Flags if there were errors
        /// </summary>
        bool HasErrors { get; }

        /// <summary>
        /// The Exception in an anomaly
        /// </summary>
        Exception Exception { get; }

        /// <summary>
        /// The error identifier
        /// </summary>
        ErrorCode ErrorCode { get; }
    }

    /// <summary>
    /// Response of getting drawing.
    /// </summary>
    [ComVisible(true)]
    public interface IGetDrawingResponse
    {
        /// <summary>
        /// Data object
        /// </summary>
        GetDrawingOutputData Data { get; }

        /// <summary>
        /// Flags if there were errors
        /// </summary>
        bool HasErrors { get; }

        /// <summary>
        /// The Exception in an anomaly
        /// </summary>
        Exception Exception { get; }

        /// <summary>
        /// The error identifier
        /// </summary>
        ErrorCode ErrorCode { get; }
    }

    /// <summary>
    /// Response of getting drawing catalog data.
    /// </summary>
    [ComVisible(true)]
    public interface IGetDrawingCatalogueResponse
    {
        /// <summary>
        /// Data object
        /// </summary>
        GetDrawingCatalogueData Data { get; }

        /// <summary>
        /// Flags if there were errors
        /// </summary>
        bool HasErrors { get; }

        /// <summary>
        /// The Exception in an anomaly
        /// </summary>
        Exception Exception { get; }

        /// <summary>
        /// The error identifier
        /// </summary>
        ErrorCode ErrorCode { get; }
    }

    /// <summary>
    /// Response of getting FanComer catalog data.
    /// </summary>
    [ComVisible(true)]
    public interface IGetFanCometerDataResponse
    {
        /// <summary>
        /// Data object
        /// </summary>
        GetFanCometerOutputData Data { get; }

        /// <summary>
        /// Flags if there were errors
        /// </summary>
        bool HasErrors { get; }

        /// <summary>
        /// The Exception in an anomaly
        /// </summary>
        Exception Exception { get; }

        /// <summary>
        /// The error identifier
        /// </summary>
        ErrorCode ErrorCode { get; }
    }

    /// <summary>
    /// Response of getting dimensions interax data.
    /// </summary>
    [ComVisible(true)]
    public interface IGetInteraxDataResponse
    {
        /// <summary>
        /// Data object
        /// </summary>
        GetInteraxOutputData Data { get; }

        /// <summary>
        /// Flags if there were errors
        /// </summary>
        bool HasErrors { get; }

        /// <summary>
        /// The Exception in an anomaly
        /// </summary>
        Exception Exception { get; }

        /// <summary>
        /// The error identifier
        /// </summary>
        ErrorCode ErrorCode { get; }
    }

    /// <summary>
    /// Response of stackable data.
    /// </summary>
    [ComVisible(true)]
    public interface IGetStackableDataResponse
    {
        /// <summary>
        /// Data object
        /// </summary>
        GetStackableOutputData Data { get; }

        /// <summary>
        /// Flags if there were errors
        /// </summary>
        bool HasErrors { get; }

        /// <summary>
        /// The Exception in an anomaly
        /// </summary>
        Exception Exception { get; }

        /// <summary>
        /// The error identifier
        /// </summary>
        ErrorCode ErrorCode { get; }
    }

    /// <summary>
    /// Response of Fei.
    /// </summary>
    [ComVisible(true)]
    public interface IGetFeiResponse
    {
        /// <summary>
        /// Data object
        /// </summary>
        double Data { get; }

        /// <summary>
        /// Flags if there were errors
        /// </summary>
        bool HasErrors { get; }

        /// <summary>
        /// The Exception in an anomaly
        /// </summary>
        Exception Exception { get; }

        /// <summary>
        /// The error identifier
        /// </summary>
        ErrorCode ErrorCode { get; }
    }

    /// <summary>
    /// Response of getting fan wall data.
    /// </summary>
    [ComVisible(true)]
    public interface IGetFanWallDataResponse
    {
        /// <summary>
        /// Data object
        /// </summary>
        GetFanWallOutputData[] Data { get; }

        /// <summary>
        /// Flags if there were errors
        /// </summary>
        bool HasErrors { get; }

        /// <summary>
        /// The Exception in an anomaly
        /// </summary>
        Exception Exception { get; }

        /// <summary>
        /// The error identifier
        /// </summary>
        ErrorCode ErrorCode { get; }
    }

    /// <summary>
    /// Response of SFP.
    /// </summary>
    [ComVisible(true)]
    public interface IGetSFPResponse
    {
        /// <summary>
        /// Data object
        /// </summary>
        GetSFPOutputData Data { get; }

        /// <summary>
        /// Flags if there were errors
        /// </summary>
        bool HasErrors { get; }

        /// <summary>
        /// The Exception in an anomaly
        /// </summary>
        Exception Exception { get; }

        /// <summary>
        /// The error identifier
        /// </summary>
        ErrorCode ErrorCode { get; }
    }

    /// <summary>
    /// Response of configuration data.
    /// </summary>
    public interface IGetConfigurationDataResponse
    {
        /// <summary>
        /// Data object
        /// </summary>
        GetConfigurationOutputData[] Data { get; }

        /// <summary>
        /// Flags if there were errors
        /// </summary>
        bool HasErrors { get; }

        /// <summary>
        /// The Exception in an anomaly
        /// </summary>
        Exception Exception { get; }

        /// <summary>
        /// The error identifier
        /// </summary>
        ErrorCode ErrorCode { get; }
    }

    /// <summary>
    /// Response of density.
    /// </summary>
    [ComVisible(true)]
    public interface IGetDensityResponse
    {
        /// <summary>
        /// Data object
        /// </summary>
        double Data { get; }

        /// <summary>
        /// Flags if there were errors
        /// </summary>
        bool HasErrors { get; }

        /// <summary>
        /// The Exception in an anomaly
        /// </summary>
        Exception Exception { get; }

        /// <summary>
        /// The error identifier
        /// </summary>
        ErrorCode ErrorCode { get; }
    }

    /// <summary>
    /// Response of Catalogue ERP data.
    /// </summary>
    [ComVisible(true)]
    public interface IGetCatalogueExtensionResponse
    {
        /// <summary>
        /// Data object
        /// </summary>
        double[] Data { get; }

        /// <summary>
        /// Flags if there were errors
        /// </summary>
        bool HasErrors { get; }

        /// <summary>
        /// The Exception in an anomaly
        /// </summary>
        Exception Exception { get; }

        /// <summary>
        /// The error identifier
        /// </summary>
        ErrorCode ErrorCode { get; }
    }

    /// <summary>
    /// Response of catalogue list data.
    /// </summary>
    public interface IGetCatalogueFanListResponse
    {
        /// <summary>
        /// Data object
        /// </summary>
        GetCatalogueFanOutputData[] Data { get; }

        /// <summary>
        /// Flags if there were errors
        /// </summary>
        bool HasErrors { get; }

        /// <summary>
        /// The Exception in an anomaly
        /// </summary>
        Exception Exception { get; }

        /// <summary>
        /// The error identifier
        /// </summary>
        ErrorCode ErrorCode { get; }
    }

    /// <summary>
    /// Response of getting graph data motor efficiency.
    /// </summary>
    [ComVisible(true)]
    public interface IGetGraphDataEtaResponse
    {
        /// <summary>
        /// Data object
        /// </summary>
        SafeArrayCollection Data { get; }

        /// <summary>
        /// Flags if there were errors
        /// </summary>
        bool HasErrors { get; }

        /// <summary>
        /// The Exception in an anomaly
        /// </summary>
        Exception Exception { get; }

        /// <summary>
        /// The error identifier
        /// </summary>
        ErrorCode ErrorCode { get; }
    }

    /// <summary>
    /// Response of getting graph data sound level.
    /// </summary>
    [ComVisible(true)]
    public interface IGetGraphDataSoundResponse
    {
        /// <summary>
        /// Data object
        /// </summary>
        GetGraphDataSoundOutput Data { get; }

        /// <summary>
        /// Flags if there were errors
        /// </summary>
        bool HasErrors { get; }

        /// <summary>
        /// The Exception in an anomaly
        /// </summary>
        Exception Exception { get; }

        /// <summary>
        /// The error identifier
        /// </summary>
        ErrorCode ErrorCode { get; }
    }

    /// <summary>
    /// Response of getting graph data instab.
    /// </summary>
    [ComVisible(true)]
    public interface IGetGraphDataInstabResponse
    {
        /// <summary>
        /// Data object
        /// </summary>
        SafeArrayCollection Data { get; }

        /// <summary>
        /// Flags if there were errors
        /// </summary>
        bool HasErrors { get; }

        /// <summary>
        /// The Exception in an anomaly
        /// </summary>
        Exception Exception { get; }

        /// <summary>
        /// The error identifier
        /// </summary>
        ErrorCode ErrorCode { get; }
    }

    /// <summary>
    /// Response of getting graph data power.
    /// </summary>
    [ComVisible(true)]
    public interface IGetGraphDataPowerResponse
    {
        /// <summary>
        /// Data object
        /// </summary>
        SafeArrayCollection Data { get; }

        /// <summary>
        /// Flags if there were errors
        /// </summary>
        bool HasErrors { get; }

        /// <summary>
        /// The Exception in an anomaly
        /// </summary>
        Exception Exception { get; }

        /// <summary>
        /// The error identifier
        /// </summary>
        ErrorCode ErrorCode { get; }
    }

    /// <summary>
    /// Response of getting graph data area.
    /// </summary>
    [ComVisible(true)]
    public interface IGetGraphDataAreaResponse
    {
        /// <summary>
        /// Data object
        /// </summary>
        SafeArrayCollection Data { get; }

        /// <summary>
        /// Flags if there were errors
        /// </summary>
        bool HasErrors { get; }

        /// <summary>
        /// The Exception in an anomaly
        /// </summary>
        Exception Exception { get; }

        /// <summary>
        /// The error identifier
        /// </summary>
        ErrorCode ErrorCode { get; }
    }

    /// <summary>
    /// Response of getting graph data RPM.
    /// </summary>
    [ComVisible(true)]
    public interface IGetGraphDataRPMResponse
    {
        /// <summary>
        /// Data object
        /// </summary>
        SafeArrayCollection Data { get; }

        /// <summary>
        /// Flags if there were errors
        /// </summary>
        bool HasErrors { get; }

        /// <summary>
        /// The Exception in an anomaly
        /// </summary>
        Exception Exception { get; }

        /// <summary>
        /// The error identifier
        /// </summary>
        ErrorCode ErrorCode { get; }
    }

    /// <summary>
    /// Response of getting graph data reduction.
    /// </summary>
    [ComVisible(true)]
    public interface IGetGraphDataReductionResponse
    {
        /// <summary>
        /// Data object
        /// </summary>
        SafeArrayCollection Data { get; }

        /// <summary>
        /// Flags if there were errors
        /// </summary>
        bool HasErrors { get; }

        /// <summary>
        /// The Exception in an anomaly
        /// </summary>
        Exception Exception { get; }

        /// <summary>
        /// The error identifier
        /// </summary>
        ErrorCode ErrorCode { get; }
    }
}
