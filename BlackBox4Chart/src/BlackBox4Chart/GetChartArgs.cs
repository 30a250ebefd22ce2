namespace BlackBox4Chart
{
    using System;
    using System.IO;
    using System.Runtime.InteropServices;
    using BlackBox4Library;
    using Strings;

    /// <summary>
    /// GetChartArgs
    /// </summary>
    [ComVisible(true)]
    public struct GetChartArgs
    {
        #region Constructors

        /// <summary>
        /// Initializes a new instance of the <see cref="GetChartArgs"/> struct.
        /// </summary>
        /// <param name="fanCode">The fan code.</param>
		public GetChartArgs(string fanCode)
        {
            // A struct's parameterless default leaves every field zero, false or null, so these
            // defaults apply only when a caller uses this constructor. The fan code is stored as
            // given and may be null.
            FanCode = fanCode;

            PressureType = PressureType.Total;

            OutletType = OutletType.Free;

            PressureUnit = ChartPressureUnit.Pa;

            VolumeUnit = ChartVolumeUnit.m3h;

            PowerUnit = MotorUnit.kW;

            TemperatureUnit = ChartTemperatureUnit.C;

            DensityUnit = ChartDensityUnit.kgm3;

            // The default canvas is 1024 x 768 pixels, which is a 4:3 landscape shape.
            Height = 768;

            Width = 1024;

            // Density 1.2 kg/m3 together with 20 °C describes standard air, matching the kgm3 and
            // C units set above.
            Density = 1.2;

            Temperature = 20;

            // Umidity is an integer, so the default of 50 cannot carry fractional values.
            Umidity = 50;

			AISIDowngrade = false;

            ShowRPMCurves = true;

            ShowPowerCurves = true;

            ShowEtaCurves = true;

            ShowAreaCurves = true;

            ShowInstabilityZone = true;

            ShowSoundCurves = false;

            SoundType = SoundType.Inlet;

            ImageQuality = ImageQuality.Normal;

            // GetTempPath returns a path ending in a directory separator, so plain concatenation
            // with the table entry gives a file directly inside the temp folder. Every instance
            // built here gets the same default path.
            FileName = Path.GetTempPath() + StringTable.GetString0();

            ImageFormat = ImageFormat.Wmf;

            // The working RPM and the working and effective points all default to zero.
            WorkingRPM = 0;

            WorkingPointPressure = 0;

            WorkingPointVolume = 0;
			
			EffectivePressure = 0;

            EffectiveVolume = 0;

            // AtexType is marshalled as a 4-byte integer, so its numeric values must stay within
            // int range on the COM side.
            AtexType = AtexType.No;
        }
        #endregion

        /// <summary>
        /// Optional. The fan code.
        /// </summary>
        [MarshalAs(UnmanagedType.BStr)]
        public string FanCode;

		/// <summary>
		/// Obbligatorio. Il percorso in cui salvare il grafico. Di solito si istanzia in una cartella di sistema:
		/// Es: string fileName = System.IO.Path.GetTempPath() + ".png";
		/// </summary>
		[MarshalAs(UnmanagedType.BStr)]
        public string FileName;

        /// <summary>
        /// Obbligatorio. Default wmf. Specifica il tipo dell'immagine che si vuole ottenere. (Library.ImageFormat)
        /// </summary>
		public ImageFormat ImageFormat;

        /// <summary>
        /// Obbligatorio. Default normal. Specifica la qualità della renderizzazione/antialias dell'immagine. (Library.ImageQuality)
        /// </summary>
		public ImageQuality ImageQuality;

        /// <summary>
        /// Obbligatorio. Il tipo di pressioni visualizzata. (Library.*)
        /// </summary>
        public PressureType PressureType;


        /// <summary>
        /// Obbligatorio. Il tipo di uscita. (Library.*)
        /// </summary>
        public OutletType OutletType;

        /// <summary>
        /// Optional. The pressure unit.
        /// </summary>
        public ChartPressureUnit PressureUnit;

        /// <summary>
        /// Optional. The volume unit.
        /// </summary>
        public ChartVolumeUnit VolumeUnit;

        /// <summary>
        /// Optional. The temperature unit.
        /// </summary>
        public ChartTemperatureUnit TemperatureUnit;

        /// <summary>
        /// Optional. The density unit.
        /// </summary>
        public ChartDensityUnit DensityUnit;

        /// <summary>
        /// Optional. The power unit.
        /// </summary>
        public MotorUnit PowerUnit;

        /// <summary>
        /// Optional. The working RPM.
        /// </summary>
        [MarshalAs(UnmanagedType.I4)]
        public int WorkingRPM;

        /// <summary>
        /// Optional. The height.
        /// </summary>
        [MarshalAs(UnmanagedType.I4)]
        public int Height;

        /// <summary>
        /// Optional. The width.
        /// </summary>
        [MarshalAs(UnmanagedType.I4)]
		public int Width;

        /// <summary>
        /// Optional. The density.
        /// </summary>
        [MarshalAs(UnmanagedType.R8)]
        public double Density;

        /// <summary>
        /// Optional. The temperature.
        /// </summary>
        [MarshalAs(UnmanagedType.R8)]
        public double Temperature;

        /// <summary>
        /// Optional. The umidity.
        /// </summary>
        [MarshalAs(UnmanagedType.I4)]
        public int Umidity;
		
		/// <summary>
        /// The AISI downgrade.
        /// </summary>
        [MarshalAs(UnmanagedType.Bool)]
		public bool AISIDowngrade;

        /// <summary>
        /// Optional. To Show the RPM curves
        /// </summary>
        [MarshalAs(UnmanagedType.Bool)]
        public bool ShowRPMCurves;

        /// <summary>
        /// Optional. To Show the Power curves
        /// </summary>
        [MarshalAs(UnmanagedType.Bool)]
        public bool ShowPowerCurves;

        /// <summary>
        /// Optional. To Show the eta curves
        /// </summary>
        [MarshalAs(UnmanagedType.Bool)]
        public bool ShowEtaCurves;

        /// <summary>
        /// Optional. To Show the Area curves
        /// </summary>
        [MarshalAs(UnmanagedType.Bool)]
        public bool ShowAreaCurves;

        /// <summary>
        /// Optional. To Show the Instability Zone
        /// </summary>
        [MarshalAs(UnmanagedType.Bool)]
        public bool ShowInstabilityZone;

        /// <summary>
        /// Optional. To Show the Sound curves
        /// </summary>
        [MarshalAs(UnmanagedType.Bool)]
        public bool ShowSoundCurves;

        /// <summary>
        /// The Sound Type
        /// </summary>
        public SoundType SoundType;

        /// <summary>
        /// Optional. The working point pressure.
        /// </summary>
        [MarshalAs(UnmanagedType.R8)]
        public double WorkingPointPressure;

        /// <summary>
        /// Optional. The working point volume.
        /// </summary>
        [MarshalAs(UnmanagedType.R8)]
        public double WorkingPointVolume;

        /// <summary>
        /// Optional. The effective pressure.
        /// </summary>
        [MarshalAs(UnmanagedType.R8)]
        public double EffectivePressure;

        /// <summary>
        /// Optional. The effective volume.
        /// </summary>
        [MarshalAs(UnmanagedType.R8)]
        public double EffectiveVolume;

        /// <summary>
        /// Gets or sets the type of the ATEX.
        /// </summary>
        /// <value>The type of the ATEX.</value>
        [MarshalAs(UnmanagedType.I4)]
        public AtexType AtexType;
    }

}
