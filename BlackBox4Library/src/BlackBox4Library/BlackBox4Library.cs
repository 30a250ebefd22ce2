using System;
using System.Runtime.InteropServices;
namespace BlackBox4Library
{
    /// <summary>
    /// The numeric order of these members is part of the COM contract, because the enum marshals as
    /// a 32-bit integer. Clients that store or send the raw value break if a member is inserted or
    /// reordered. Each name combines a discharge kind (LG or RD) with a wheel rotation of 0, 90,
    /// 180 or 270 degrees, giving values 0 to 7.
    /// </summary>
    [ComVisible(true)]
    public enum Discharge : int
    {
        /// <summary>Mandata Laterale - Girante 0°</summary>
        LG00,
        /// <summary>Mandata Laterale - Girante 90°</summary>
        LG90,
        /// <summary>Mandata Laterale - Girante 180°</summary>
        LG180,
        /// <summary>Mandata Laterale - Girante 270°</summary>
        LG270,
        /// <summary>Mandata Diretta - Girante 0°</summary>
        RD00,
        /// <summary>Mandata Diretta - Girante 90°</summary>
        RD90,
        /// <summary>Mandata Diretta - Girante 180°</summary>
        RD180,
        /// <summary>Mandata Diretta - Girante 270°</summary>
        RD270
    }
    /// <summary>
    /// Values run implicitly from 0 (No) to 3 (Type3), and COM callers see them as those integers.
    /// Any new member should go at the end so existing values keep their meaning. The argument
    /// structs below call this the new Atex ID, so it is kept separate from AtexCategory.
    /// </summary>
    [ComVisible(true)]
    public enum AtexType
    {
        /// <summary>
        /// No
        /// </summary>
        No,
        /// <summary>
        /// Type 1
        /// </summary>
        Type1,
        /// <summary>
        /// Type 2
        /// </summary>
        Type2,
        /// <summary>
        /// Type 3
        /// </summary>
        Type3
    }
    /// <summary>
    /// The values are explicit and leave a gap at 1, so Atex2G is 2 and Atex3G is 3 rather than 1
    /// and 2. Code that treats the value as an index or loops from 0 to a count will meet the
    /// missing 1. No stays 0, which is the value a default-initialised GetFansArgs carries.
    /// </summary>
    [ComVisible(true)]
    public enum AtexCategory
    {
        /// <summary>
        /// No
        /// </summary>
        No = 0,
        /// <summary>
        /// Atex Group 2
        /// </summary>
        Atex2G = 2,
        /// <summary>
        /// Atex Group 3
        /// </summary>
        Atex3G = 3
    }
    /// <summary>
    /// These implicit values are 0, 1 and 2, so a default-initialised field reads as IsCompliant
    /// rather than NotApplicable. Reordering the members changes what existing COM callers receive.
    /// </summary>
    [ComVisible(true)]
    public enum ERPCompliant
    {
        /// <summary>
        /// IsCompliant
        /// </summary>
        IsCompliant,
        /// <summary>
        /// NotCompliant
        /// </summary>
        NotCompliant,
        /// <summary>
        /// NotApplicable
        /// </summary>
        NotApplicable
    }
    /// <summary>
    /// These are the numbers of curves each graph builder allocates: 1 instability outline, 2 area
    /// limit lines, 27 power curves (one per standard motor size), 15 RPM curves, 10 lines of equal
    /// efficiency and 32 sound curves (levels 60 to 122). The class is not marked ComVisible, so COM
    /// clients must hard-code the same numbers.
    /// </summary>
    public static class CurveNum
    {
        public const int Instab = 1;
        public const int Area = 2;
        public const int Power = 27;
        public const int RPM = 15;
        public const int Eta = 10;
        public const int Sound = 32;
    }
    /// <summary>
    /// Struttura con le informazioni geometriche della ventola
    /// </summary>
    [ComVisible(true)]
    public struct GetGraphDataAreaArgs
    {
        /// <summary>
        /// Codice della ventola
        /// </summary>
        [MarshalAs(UnmanagedType.BStr)]
        public string FanCode;

        /// <summary>
        /// Tipo di scarico (LG 0=V, RD 1=O, LTG 2=T, RTG 3=G)
        /// </summary>
        [MarshalAs(UnmanagedType.I4)]
        public OutletType OutletType;

        /// <summary>
        /// Tipo di pressione (TP 0, SP 1)
        /// </summary>
        [MarshalAs(UnmanagedType.I4)]
        public PressureType PressureType;

        /// <summary>
        /// Densità dell'aria
        /// </summary>
        [MarshalAs(UnmanagedType.R8)]
        public double Density;

        /// <summary>
        /// New ID Atex
        /// </summary>
        [MarshalAs(UnmanagedType.I4)]
        public AtexType AtexType;
    }
    /// <summary>
    /// Struttura con le informazioni geometriche della ventola
    /// </summary>
    [ComVisible(true)]
    public struct GetGraphDataEtaArgs
    {
        /// <summary>
        /// Codice della ventola
        /// </summary>
        [MarshalAs(UnmanagedType.BStr)]
        public string FanCode;

        /// <summary>
        /// Tipo di scarico (LG 0=V, RD 1=O, LTG 2=T, RTG 3=G)
        /// </summary>
        [MarshalAs(UnmanagedType.I4)]
        public OutletType OutletType;

        /// <summary>
        /// Tipo di pressione (TP 0, SP 1)
        /// </summary>
        [MarshalAs(UnmanagedType.I4)]
        public PressureType PressureType;

        /// <summary>
        /// Densità dell'aria
        /// </summary>
        [MarshalAs(UnmanagedType.R8)]
        public double Density;

        /// <summary>
        /// New ID Atex
        /// </summary>
        [MarshalAs(UnmanagedType.I4)]
        public AtexType AtexType;
    }
    /// <summary>
    /// Struttura con le informazioni geometriche della ventola
    /// </summary>
    [ComVisible(true)]
    public struct GetGraphDataInstabArgs
    {
        /// <summary>
        /// Codice della ventola
        /// </summary>
        [MarshalAs(UnmanagedType.BStr)]
        public string FanCode;

        /// <summary>
        /// Tipo di scarico (LG 0=V, RD 1=O, LTG 2=T, RTG 3=G)
        /// </summary>
        [MarshalAs(UnmanagedType.I4)]
        public OutletType OutletType;

        /// <summary>
        /// Tipo di pressione (TP 0, SP 1)
        /// </summary>
        [MarshalAs(UnmanagedType.I4)]
        public PressureType PressureType;

        /// <summary>
        /// Densità dell'aria
        /// </summary>
        [MarshalAs(UnmanagedType.R8)]
        public double Density;

        /// <summary>
        /// New ID Atex
        /// </summary>
        [MarshalAs(UnmanagedType.I4)]
        public AtexType AtexType;
    }
    /// <summary>
    /// Struttura con le informazioni geometriche della ventola
    /// </summary>
    [ComVisible(true)]
    public struct GetGraphDataPowerArgs
    {
        /// <summary>
        /// Codice della ventola
        /// </summary>
        [MarshalAs(UnmanagedType.BStr)]
        public string FanCode;

        /// <summary>
        /// Tipo di scarico (LG 0=V, RD 1=O, LTG 2=T, RTG 3=G)
        /// </summary>
        [MarshalAs(UnmanagedType.I4)]
        public OutletType OutletType;

        /// <summary>
        /// Tipo di pressione (TP 0, SP 1)
        /// </summary>
        [MarshalAs(UnmanagedType.I4)]
        public PressureType PressureType;

        /// <summary>
        /// Densità dell'aria
        /// </summary>
        [MarshalAs(UnmanagedType.R8)]
        public double Density;

        /// <summary>
        /// Type of motor (Type2D = 0, Type220 = 1, Type480 = 2, Type575 = 3)
        /// </summary>
        [MarshalAs(UnmanagedType.I4)]
        public MotorUnit MotorUnit;

        /// <summary>
        /// New ID Atex
        /// </summary>
        [MarshalAs(UnmanagedType.I4)]
        public AtexType AtexType;
    }
    /// <summary>
    /// Struttura con le informazioni geometriche della ventola
    /// </summary>
    [Serializable, ComVisible(true)]
    public struct GetGraphDataRPMArgs
    {
        /// <summary>
        /// Codice della ventola
        /// </summary>
        [MarshalAs(UnmanagedType.BStr)]
        public string FanCode;

        /// <summary>
        /// Tipo di scarico (LG 0=V, RD 1=O, LTG 2=T, RTG 3=G)
        /// </summary>
        [MarshalAs(UnmanagedType.I4)]
        public OutletType OutletType;

        /// <summary>
        /// Tipo di pressione (TP 0, SP 1)
        /// </summary>
        [MarshalAs(UnmanagedType.I4)]
        public PressureType PressureType;

        /// <summary>
        /// RPM di lavoro
        /// </summary>
        [MarshalAs(UnmanagedType.I4)]
        public int WorkingRPM;

        /// <summary>
        /// Densità dell'aria
        /// </summary>
        [MarshalAs(UnmanagedType.R8)]
        public double Density;

        /// <summary>
        /// New ID Atex
        /// </summary>
        [MarshalAs(UnmanagedType.I4)]
        public AtexType AtexType;
    }
    /// <summary>
    /// Struttura con le informazioni geometriche della ventola
    /// </summary>
    [ComVisible(true)]
    public struct GetGraphDataReductionArgs
    {
        /// <summary>
        /// Codice della ventola
        /// </summary>
        [MarshalAs(UnmanagedType.BStr)]
        public string FanCode;

        /// <summary>
        /// Tipo di scarico (LG 0=V, RD 1=O, LTG 2=T, RTG 3=G)
        /// </summary>
        [MarshalAs(UnmanagedType.I4)]
        public OutletType OutletType;

        /// <summary>
        /// Tipo di pressione (TP 0, SP 1)
        /// </summary>
        [MarshalAs(UnmanagedType.I4)]
        public PressureType PressureType;

        /// <summary>
        /// Densità dell'aria
        /// </summary>
        [MarshalAs(UnmanagedType.R8)]
        public double Density;

        /// <summary>
        /// Temperatura dell'aria
        /// </summary>
        [MarshalAs(UnmanagedType.R8)]
        public double Temperature;

        /// <summary>
        /// Flag AISI306 downgrade
        /// </summary>
        [MarshalAs(UnmanagedType.Bool)]
        public bool AISIDowngrade;

        /// <summary>
        /// New ID Atex
        /// </summary>
        [MarshalAs(UnmanagedType.I4)]
        public AtexType AtexType;
    }
    /// <summary>
    /// Struttura con le informazioni geometriche della ventola
    /// </summary>
    [ComVisible(true)]
    public struct GetDrawingArgs
    {
        /// <summary>
        /// Codice della ventola
        /// </summary>
        [MarshalAs(UnmanagedType.BStr)]
        public string FanCode;

        /// <summary>
        /// Unità di Misura del Disegno (Metri/Pollici)
        /// </summary>
        [MarshalAs(UnmanagedType.BStr)]
        public string Unit;

        /// <summary>
        /// Descrizione della Misura della Ventola
        /// </summary>
        [MarshalAs(UnmanagedType.BStr)]
        public string CatalogSize;
    }
    /// <summary>
    /// Struttura con le informazioni geometriche della ventola
    /// </summary>
    [ComVisible(true)]
    public struct GetDrawingOutputData
    {
        /// <summary>
        /// Codice del Disegno
        /// </summary>
        [MarshalAs(UnmanagedType.BStr)]
        public string DrawingCode;
        /// <summary>
        /// Misure del Disegno
        /// </summary>
        [MarshalAs(UnmanagedType.SafeArray)]
        public Measure[] Measures;
        /// <summary>
        /// Etichette del Disegno
        /// </summary>
        [MarshalAs(UnmanagedType.SafeArray)]
        public TextMeasure[] TextMeasures;
    }
    /// <summary>
    /// Struttura con le informazioni geometriche della ventola
    /// </summary>
    [ComVisible(true)]
    public struct GetDrawingCatalogueData
    {
        /// <summary>
        /// Dati comuni del Disegno
        /// </summary>
        public GetDrawingOutputData CommonDrawingData;
        /// <summary>
        /// Dati del Disegno per motore
        /// </summary>
        [MarshalAs(UnmanagedType.SafeArray)]
        public GetDrawingMotorData[] MotorDrawingData;
    }
    /// <summary>
    /// This pairs a motor catalog size with its own drawing, giving one element of
    /// GetDrawingCatalogueData.MotorDrawingData.
    /// </summary>
    [ComVisible(true)]
    public struct GetDrawingMotorData
    {
        /// <summary>
        /// This is marshalled as a BSTR, matching the CatalogSize string passed in GetDrawingArgs.
        /// </summary>
        [MarshalAs(UnmanagedType.BStr)]
        public string CatalogSize;
        /// <summary>
        /// This is a nested struct, so it carries its own SafeArrays of Measure and TextMeasure. A
        /// null array stays null across the boundary rather than becoming empty.
        /// </summary>
        public GetDrawingOutputData DrawingData;
    }
    /// <summary>
    /// Struttura con le informazioni fisiche dell'aria
    /// </summary>
    [ComVisible(true)]
    public struct GetDensityArgs
    {
        /// <summary>Temperatura dell'aria</summary>
        [MarshalAs(UnmanagedType.R8)]
        public double Temperature;
        /// <summary>Altitudine</summary>
        [MarshalAs(UnmanagedType.R8)]
        public double Altitude;
        /// <summary>Umidità dell'aria</summary>
        [MarshalAs(UnmanagedType.R8)]
        public double Umidity;
    }
    /// <summary>
    /// Struttura con le informazioni fisiche della girante
    /// </summary>
    [Serializable, ComVisible(true)]
    public struct GetFanWallDataArgs
    {
        /// <summary>
        /// Altezza voltata
        /// </summary>
        [MarshalAs(UnmanagedType.I4)]
        public int Height;
        /// <summary>
        /// Larghezza voltata
        /// </summary>
        [MarshalAs(UnmanagedType.I4)]
        public int Width;
        /// <summary>
        /// Parametri di input della ventola
        /// </summary>
        public GetFansArgs Args;
    }
    /// <summary>
    /// Struttura con il risultato di getFanWall
    /// </summary>
    [Serializable, ComVisible(true)]
    public struct GetFanWallOutputData
    {
        /// <summary>
        /// Numero di unità di ventola ottimali
        /// </summary>
        [MarshalAs(UnmanagedType.I4)]
        public int Units;
        /// <summary>
        /// Portata di ogni singola unità
        /// </summary>
        [MarshalAs(UnmanagedType.R8)]
        public double UnitVolume;
        /// <summary>
        /// Ventola
        /// </summary>
        public GetFanOutputData Item;
    }
    /// <summary>
    /// Struttura con le informazioni fisiche della girante
    /// </summary>
    [ComVisible(true)]
    public struct GetERPArgs
    {
        /// <summary>
        /// FanData Data Input
        /// </summary>
        [MarshalAs(UnmanagedType.Struct)]
        public GetFanOutputData FanData;
        /// <summary>
        /// EtaMotorNotFinal Data Input
        /// </summary>
        [MarshalAs(UnmanagedType.R8)]
        public double EtaMotorNotFinal;
        /// <summary>
        /// CompensationFactorMatching Data Input
        /// </summary>
        [MarshalAs(UnmanagedType.R8)]
        public double CompensationFactorMatching;
        /// <summary>
        /// EtaInverter Data Input
        /// </summary>
        [MarshalAs(UnmanagedType.R8)]
        public double EtaInverter;
        /// <summary>
        /// EtaMotorFinal Data Input
        /// </summary>
        [MarshalAs(UnmanagedType.R8)]
        public double EtaMotorFinal;
        /// <summary>
        /// TransmissionType Data Input
        /// </summary>
        [MarshalAs(UnmanagedType.I4)]
        public TransmissionType2 TransmissionType;
        /// <summary>
        /// Workin RPM Data Input
        /// </summary>
        [MarshalAs(UnmanagedType.R8)]
        public double WorkingRPM;
        /// <summary>
        /// IE2ForNotFinal Data Input
        /// </summary>
        [MarshalAs(UnmanagedType.Bool)]
        public bool IE2ForNotFinal;
        /// <summary>
        /// IE2ForFinal Data Input
        /// </summary>
        [MarshalAs(UnmanagedType.Bool)]
        public bool IE2ForFinal;
        /// <summary>
        /// MotorPower Data Input
        /// </summary>
        [MarshalAs(UnmanagedType.R8)]
        public double MotorPower;
    }
    /// <summary>
    /// Struttura con il risultato di calcoli ERP
    /// </summary>
    [ComVisible(true)]
    public struct GetERPOutputData
    {
        /// <summary>
        /// NewMotorPower
        /// </summary>
        [MarshalAs(UnmanagedType.R8)]
        public double NewMotorPower;
        /// <summary>
        /// ERPNotFinal
        /// </summary>
        [MarshalAs(UnmanagedType.Struct)]
        public OutERP ERPNotFinal;
        /// <summary>
        /// ERPFinal
        /// </summary>
        [MarshalAs(UnmanagedType.Struct)]
        public OutERP ERPFinal;
        /// <summary>
        /// ERPFinalNewMotor
        /// </summary>
        [MarshalAs(UnmanagedType.Struct)]
        public OutERP ERPFinalNewMotor;
    }
    /// <summary>
    /// Struttura con il risultato di ricerca catalogo art.5
    /// </summary>
    [Serializable, ComVisible(true)]
    public struct GetConfigurationOutputData
    {
        /// <summary>
        /// Tipo di parte: Ventola, Motore, VFD, VariatoreMeccanico, PLC, etc.
        /// </summary>
        [MarshalAs(UnmanagedType.BStr)]
        public string PartType; //Ventola, Motore, VFD
        /// <summary>
        /// Descrizione della parte: Codice ventola, codice motore, potenza, etc.
        /// </summary>
        [MarshalAs(UnmanagedType.BStr)]
        public string Description; //Codice ventola, codice motore, potenza
    }
    /// <summary>
    /// Struttura con i dati di catalogo della ventola
    /// </summary>
    [Serializable, ComVisible(true)]
    public struct GetCatalogueFanOutputData
    {
        /// <summary>
        /// Serie Code
        /// </summary>
        [MarshalAs(UnmanagedType.BStr)]
        public string SerieCode;
        /// <summary>
        /// Laboratory Installation
        /// </summary>
        [MarshalAs(UnmanagedType.BStr)]
        public string LaboratoryInstallation;
        /// <summary>
        /// Fan Code
        /// </summary>
        [MarshalAs(UnmanagedType.BStr)]
        public string FanCode;
        /// <summary>
        /// Frame
        /// </summary>
        [MarshalAs(UnmanagedType.BStr)]
        public string Frame;
        /// <summary>
        /// Description
        /// </summary>
        [MarshalAs(UnmanagedType.BStr)]
        public string Description;
        /// <summary>
        /// BaseName
        /// </summary>
        [MarshalAs(UnmanagedType.BStr)]
        public string BaseName;
        /// <summary>
        /// Outlet Height
        /// </summary>
        [MarshalAs(UnmanagedType.I4)]
        public int OutletHeight;
        /// <summary>
        /// Outlet Width
        /// </summary>
        [MarshalAs(UnmanagedType.I4)]
        public int OutletWidth;
        /// <summary>
        /// Min. Temperature
        /// </summary>
        [MarshalAs(UnmanagedType.I4)]
        public int MinTemperature;
        /// <summary>
        /// Max. Temperature
        /// </summary>
        [MarshalAs(UnmanagedType.I4)]
        public int MaxTemperature;
        /// <summary>
        /// Min. Temperature SP
        /// </summary>
        [MarshalAs(UnmanagedType.I4)]
        public int MinTemperatureSP;
        /// <summary>
        /// Max. Temperature SP
        /// </summary>
        [MarshalAs(UnmanagedType.I4)]
        public int MaxTemperatureSP;
        /// <summary>
        /// OtherOutletCalculation
        /// </summary>
        [MarshalAs(UnmanagedType.Bool)]
        public bool OtherOutletCalculation;
        /// <summary>
        /// BladesType
        /// </summary>
        [MarshalAs(UnmanagedType.Bool)]
        public bool BladesType;
        /// <summary>
        /// AspirationType
        /// </summary>
        [MarshalAs(UnmanagedType.Bool)]
        public bool AspirationType;
        /// <summary>
        /// Diameter
        /// </summary>
        [MarshalAs(UnmanagedType.R8)]
        public double Diameter;
        /// <summary>
        /// BladesNumber
        /// </summary>
        [MarshalAs(UnmanagedType.I4)]
        public int BladesNumber;
        /// <summary>
        /// MinRPM
        /// </summary>
        [MarshalAs(UnmanagedType.I4)]
        public int MinRPM;
        /// <summary>
        /// CriticalRPM
        /// </summary>
        [MarshalAs(UnmanagedType.I4)]
        public int CriticalRPM;
        /// <summary>
        /// MaxRPM
        /// </summary>
        [MarshalAs(UnmanagedType.I4)]
        public int MaxRPM;
        /// <summary>
        /// MomentOfInertia
        /// </summary>
        [MarshalAs(UnmanagedType.R8)]
        public double MomentOfInertia;
        /// <summary>
        /// MaxPower
        /// </summary>
        [MarshalAs(UnmanagedType.R8)]
        public double MaxPower;
        /// <summary>
        /// WarningFlag
        /// </summary>
        [MarshalAs(UnmanagedType.I4)]
        public int WarningFlag;
        /// <summary>
        /// EtaMax
        /// </summary>
        [MarshalAs(UnmanagedType.R8)]
        public double EtaMax;
        /// <summary>
        /// TypeOfFan
        /// </summary>
        [MarshalAs(UnmanagedType.BStr)]
        public string TypeOfFan;
        /// <summary>
        /// MotorSizes
        /// </summary>
        [MarshalAs(UnmanagedType.SafeArray)]
        public string[] MotorSizes;
    }
    /// <summary>
    /// Struttura con le informazioni fisiche dell'impianto
    /// </summary>
    [Serializable, ComVisible(true)]
    public struct GetFansArgs
    {
        /// <summary>Portata</summary>
        [MarshalAs(UnmanagedType.R8)]
        public double Volume;
        /// <summary>Pressione</summary>
        [MarshalAs(UnmanagedType.R8)]
        public double Pressure;
        /// <summary>densità</summary>
        [MarshalAs(UnmanagedType.R8)]
        public double Density;
        /// <summary>
        /// densità Start
        /// </summary>
        [MarshalAs(UnmanagedType.R8)]
        public double DensityStart;
        /// <summary>Tipo di pressione</summary>
        [MarshalAs(UnmanagedType.I4)]
        public PressureType PressureType;
        /// <summary>Tipo di mandata</summary>
        [MarshalAs(UnmanagedType.I4)]
        public OutletType OutletType;
        /// <summary>Diametro</summary>
        [MarshalAs(UnmanagedType.I4)]
        public int Diameter;
        /// <summary>Codice della ventola</summary>
        [MarshalAs(UnmanagedType.BStr)]
        public string FanCode;
        /// <summary>Serie della ventola</summary>
        [MarshalAs(UnmanagedType.BStr)]
        public string Serie;
        /// <summary>Sistema Modificatore Carico</summary>
        [MarshalAs(UnmanagedType.R8)]
        public double SystemEffect;
        /// <summary>
        /// Flag accessori acustici
        /// </summary>
        [MarshalAs(UnmanagedType.Bool)]
        public bool AcousticData;
        /// <summary>Temperatura dell'aria</summary>
        [MarshalAs(UnmanagedType.R8)]
        public double Temperature;
        /// <summary>
        /// Flag AISI306 downgrade
        /// </summary>
        [MarshalAs(UnmanagedType.Bool)]
        public bool AISIDowngrade;
        /// <summary>
        /// Atex Category
        /// </summary>
        [MarshalAs(UnmanagedType.I4)]
        public AtexCategory AtexCategory;
    }
    /// <summary>
    /// Struttura con il risultato di getFan
    /// </summary>
    [Serializable, ComVisible(true)]
    public struct GetFanOutputData
    {
        /// <summary>
        /// Codice della ventola
        /// </summary>
        [MarshalAs(UnmanagedType.BStr)]
        public string FanCode;
        /// <summary>
        /// BaseName
        /// </summary>
        [MarshalAs(UnmanagedType.BStr)]
        public string BaseName;
        /// <summary>
        /// Taglia TAV
        /// </summary>
        [MarshalAs(UnmanagedType.BStr)]
        public string Frame;
        /// <summary>
        /// Descrizione
        /// </summary>
        [MarshalAs(UnmanagedType.BStr)]
        public string Description;
        /// <summary>
        /// Serie della ventola
        /// </summary>
        [MarshalAs(UnmanagedType.BStr)]
        public string SerieCode;
        /// <summary>
        /// Tipo di pale
        /// </summary>
        [MarshalAs(UnmanagedType.Bool)]
        public bool BladesType;
        /// <summary>
        /// Tipo di aspirazione
        /// </summary>
        [MarshalAs(UnmanagedType.Bool)]
        public bool AspirationType;
        /// <summary>
        /// RPM massimi ventola (RPM_Critici_Ammessi)
        /// </summary>
        [MarshalAs(UnmanagedType.I4)]
        public int MaxRPM;
        /// <summary>
        /// RPM di lavoro
        /// </summary>
        [MarshalAs(UnmanagedType.I4)]
        public int WorkingRPM;
        /// <summary>
        /// Flag Massima Efficienza
        /// </summary>
        [MarshalAs(UnmanagedType.I4)]
        public int MaxEfficiencyFlag;
        /// <summary>
        /// Numero di pale
        /// </summary>
        [MarshalAs(UnmanagedType.I4)]
        public int BladesNumber;
        /// <summary>
        /// Diametro
        /// </summary>
        [MarshalAs(UnmanagedType.R8)]
        public double Diameter;
        /// <summary>
        /// Momento d'inerzia
        /// </summary>
        [MarshalAs(UnmanagedType.R8)]
        public double MomentOfIntertia;
        /// <summary>
        /// Fi di lavoro
        /// </summary>
        [MarshalAs(UnmanagedType.R8)]
        public double WorkingPhi;
        /// <summary>
        /// Psi di lavoro
        /// </summary>
        [MarshalAs(UnmanagedType.R8)]
        public double WorkingPsi;
        /// <summary>
        /// Rendimento totale
        /// </summary>
        [MarshalAs(UnmanagedType.R8)]
        public double TotalEfficiency;
        /// <summary>
        /// Rendimento statico
        /// </summary>
        [MarshalAs(UnmanagedType.R8)]
        public double StaticEfficiency;
        /// <summary>
        /// Rendimento totale con CSE
        /// </summary>
        [MarshalAs(UnmanagedType.R8)]
        public double TotalEfficiencyWithSE;
        /// <summary>
        /// Rendimento statico con CSE
        /// </summary>
        [MarshalAs(UnmanagedType.R8)]
        public double StaticEfficiencyWithSE;
        /// <summary>
        /// Pressione dinamica con CSE
        /// </summary>
        [MarshalAs(UnmanagedType.R8)]
        public double DynamicPressureWithSE;
        /// <summary>
        /// Rendimento totale fittizio
        /// </summary>
        [MarshalAs(UnmanagedType.R8)]
        public double TotalFictitiousEfficiency;
        /// <summary>
        /// Velocità giro della girante
        /// </summary>
        [MarshalAs(UnmanagedType.R8)]
        public double BladeTipSpeed;
        /// <summary>
        /// Potenza max
        /// </summary>
        [MarshalAs(UnmanagedType.R8)]
        public double MaxPower;
        /// <summary>
        /// Potenza di lavoro
        /// </summary>
        [MarshalAs(UnmanagedType.R8)]
        public double WorkingPower;
        /// <summary>
        /// Potenza di lavoro a partenza
        /// </summary>
        [MarshalAs(UnmanagedType.R8)]
        public double WorkingPowerStart;
        /// <summary>
        /// Potenza minima motore
        /// </summary>
        [MarshalAs(UnmanagedType.R8)]
        public double MinimumMotorPower;
        /// <summary>
        /// Potenza minima teorica motore
        /// </summary>
        [MarshalAs(UnmanagedType.R8)]
        public double MinimumTheoreticalMotorPower;
        /// <summary>
        /// Pressione totale di lavoro
        /// </summary>
        [MarshalAs(UnmanagedType.R8)]
        public double WorkingTotalPressure;
        /// <summary>
        /// Pressione statica di lavoro
        /// </summary>
        [MarshalAs(UnmanagedType.R8)]
        public double WorkingStaticPressure;
        /// <summary>
        /// Pressione dinamica di lavoro
        /// </summary>
        [MarshalAs(UnmanagedType.R8)]
        public double WorkingDynamicPressure;
        /// <summary>
        /// Portata di lavoro
        /// </summary>
        [MarshalAs(UnmanagedType.R8)]
        public double WorkingFlow;
        /// <summary>
        /// Pressione totale di partenza
        /// </summary>
        [MarshalAs(UnmanagedType.R8)]
        public double TotalPressureStart;
        /// <summary>
        /// Pressione statica di partenza
        /// </summary>
        [MarshalAs(UnmanagedType.R8)]
        public double StaticPressureStart;
        /// <summary>
        /// Velocità di uscita
        /// </summary>
        [MarshalAs(UnmanagedType.R8)]
        public double OutletSpeed;
        /// <summary>
        /// Struttura con le informazioni sinterizzate delle ventole
        /// </summary>
        public Sounds Sounds;
        /// <summary>
        /// Flag di instabilità duale
        /// </summary>
        [MarshalAs(UnmanagedType.Bool)]
        public bool InstabilityA1;
        /// <summary>
        /// Flag di instabilità intermittente
        /// </summary>
        [MarshalAs(UnmanagedType.Bool)]
        public bool InstabilityA2;
        /// <summary>
        /// Flag di instabilità di settore
        /// </summary>
        [MarshalAs(UnmanagedType.Bool)]
        public bool InstabilityA3;
        /// <summary>
        /// Flag di confronto a sinistra del massimo rendimento
        /// </summary>
        [MarshalAs(UnmanagedType.Bool)]
        public bool EtaMaxLeftSide;
        /// <summary>
        /// Flag Esecuzione Speciale (per motori autofreno)
        /// </summary>
        [MarshalAs(UnmanagedType.Bool)]
        public bool SpecialExecution;
        /// <summary>
        /// Buckling Pressure
        /// </summary>
        [MarshalAs(UnmanagedType.R8)]
        public double MinStaticPressure;
        /// <summary>
        /// Tipo di ventola
        /// </summary>
        [MarshalAs(UnmanagedType.BStr)]
        public string FanType;
        /// <summary>
        /// Diametro dell'albero
        /// </summary>
        [MarshalAs(UnmanagedType.I4)]
        public int ShaftDiameter;
        /// <summary>
        /// ATEX Type
        /// </summary>
        [MarshalAs(UnmanagedType.I4)]
        public AtexType AtexType;
    }
    /// <summary>
    /// Struttura con le informazioni fisiche del FEI
    /// </summary>
    [ComVisible(true)]
    public struct GetFeiArgs
    {
        /// <summary>Portata</summary>
        [MarshalAs(UnmanagedType.R8)]
        public double Volume;
        /// <summary>Pressione statica</summary>
        [MarshalAs(UnmanagedType.R8)]
        public double StaticPressure;
        /// <summary>densità</summary>
        [MarshalAs(UnmanagedType.R8)]
        public double Density;
        /// <summary>Potenza assorbita</summary>
        [MarshalAs(UnmanagedType.R8)]
        public double Power;
    }
    /// <summary>
    /// Struttura con le informazioni dei COMETER
    /// </summary>
    [ComVisible(true)]
    public struct GetFanCometerDataArgs
    {
        /// <summary>Codice della ventola</summary>
        [MarshalAs(UnmanagedType.BStr)]
        public string FanCode;

        /// <summary>Portata</summary>
        [MarshalAs(UnmanagedType.R8)]
        public double Volume;
    }
    /// <summary>
    /// Struttura con le informazioni dei COMETER
    /// </summary>
    [ComVisible(true)]
    public struct GetFanCometerOutputData
    {
        /// <summary>Coefficient</summary>
        [MarshalAs(UnmanagedType.R8)]
        public double Coefficient;

        /// <summary>ParamK</summary>
        [MarshalAs(UnmanagedType.R8)]
        public double ParamK;

        /// <summary>ParamN</summary>
        [MarshalAs(UnmanagedType.R8)]
        public double ParamN;

        /// <summary>DimensionX</summary>
        [MarshalAs(UnmanagedType.R8)]
        public double DimensionX;

        /// <summary>DimensionL</summary>
        [MarshalAs(UnmanagedType.R8)]
        public double DimensionL;

        /// <summary>Portata</summary>
        [MarshalAs(UnmanagedType.R8)]
        public double Volume;
        /// <summary>Pressione statica</summary>
        [MarshalAs(UnmanagedType.R8)]
        public double DeltaPressure;
        /// <summary>Pressione statica</summary>
        [MarshalAs(UnmanagedType.R8)]
        public double DeltaPressure2;
    }
    /// <summary>
    /// Struttura con le informazioni sinterizzate delle ventole
    /// </summary>
    [ComVisible(true)]
    public struct GetEffectivePerformanceArgs
    {
        /// <summary>
        /// Codice della ventola
        /// </summary>
        [MarshalAs(UnmanagedType.BStr)]
        public string FanCode;
        /// <summary>
        /// RPM di lavoro
        /// </summary>
        [MarshalAs(UnmanagedType.I4)]
        public int WorkingRPM;
        /// <summary>
        /// Potenza della ventola
        /// </summary>
        [MarshalAs(UnmanagedType.R8)]
        public double WorkingPower;
        /// <summary>
        /// Portata di lavoro
        /// </summary>
        [MarshalAs(UnmanagedType.R8)]
        public double Volume;
        /// <summary>
        /// Pressione totale
        /// </summary>
        [MarshalAs(UnmanagedType.R8)]
        public double TotalPressure;
        /// <summary>
        /// Pressione statica
        /// </summary>
        [MarshalAs(UnmanagedType.R8)]
        public double StaticPressure;
        /// <summary>
        /// Velocità di rotazione del motore
        /// </summary>
        [MarshalAs(UnmanagedType.R8)]
        public double MotorRPM;
        /// <summary>
        /// Diametro puleggia motore
        /// </summary>
        [MarshalAs(UnmanagedType.R8)]
        public double MotorPulleyDiameter;
        /// <summary>
        /// Diameter del pulley della ventola
        /// </summary>
        [MarshalAs(UnmanagedType.R8)]
        public double FanPulleyDiameter;
        /// <summary>
        /// Frequenza dell'impianto
        /// </summary>
        [MarshalAs(UnmanagedType.I4)]
        public int Frequency;
        /// <summary>
        /// Potenza Motore
        /// </summary>
        [MarshalAs(UnmanagedType.R8)]
        public double MotorPower;
        /// <summary>
        /// DRF Coefficient
        /// </summary>
        [MarshalAs(UnmanagedType.I4)]
        public int DRFCoefficient;
        /// <summary>
        /// Transmission Type
        /// </summary>
        [MarshalAs(UnmanagedType.I4)]
        public TransmissionType TransmissionType;
        /// <summary>
        /// Densità aria
        /// </summary>
        [MarshalAs(UnmanagedType.R8)]
        public double Density;
        /// <summary>
        /// Densità Aria di start
        /// </summary>
        [MarshalAs(UnmanagedType.R8)]
        public double DensityStart;

        /// <summary>
        /// Temperatura dell'aria
        /// </summary>
        [MarshalAs(UnmanagedType.R8)]
        public double Temperature;
        /// <summary>
        /// Flag AISI306 downgrade
        /// </summary>
        [MarshalAs(UnmanagedType.Bool)]
        public bool AISIDowngrade;
    }
    /// <summary>
    /// Struttura con le informazioni sinterizzate delle ventole
    /// </summary>
    [ComVisible(true)]
    public struct GetEffectivePerformanceOutputData
    {
        /// <summary>
        /// Velocità effettiva di rotazione
        /// </summary>
        [MarshalAs(UnmanagedType.R8)]
        public double EffectiveRPM;
        /// <summary>
        /// Potenza della ventola
        /// </summary>
        [MarshalAs(UnmanagedType.R8)]
        public double EffectivePower;
        /// <summary>
        /// Portata di lavoro
        /// </summary>
        [MarshalAs(UnmanagedType.R8)]
        public double EffectiveVolume;
        /// <summary>
        /// Pressione totale
        /// </summary>
        [MarshalAs(UnmanagedType.R8)]
        public double EffectiveTotalPressure;
        /// <summary>
        /// Pressione statica
        /// </summary>
        [MarshalAs(UnmanagedType.R8)]
        public double EffectiveStaticPressure;
    }
    /// <summary>
    /// Struttura with informazioni x acuostica effettiva
    /// </summary>
    [ComVisible(true)]
    public struct GetEffectiveSoundsArgs
    {
        /// <summary>
        /// RPM di lavoro
        /// </summary>
        [MarshalAs(UnmanagedType.I4)]
        public int WorkingRPM;
        /// <summary>
        /// Velocità effettiva di rotazione
        /// </summary>
        [MarshalAs(UnmanagedType.R8)]
        public double EffectiveRPM;       
        /// <summary>
        /// Struttura con le informazioni sinterizzate delle ventole
        /// </summary>
        public Sounds Sounds;
    }    
}
