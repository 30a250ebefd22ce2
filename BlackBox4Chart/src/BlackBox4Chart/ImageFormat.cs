namespace BlackBox4Chart
{
    using System.Runtime.InteropServices;

    /// <summary>
    /// ImageFormat
    /// </summary>
    [ComVisible(true)]
    public enum ImageFormat
    {
	/// <summary>
	/// Bmp
	/// </summary>
        Bmp,

        /// <summary>
        /// Emf
        /// </summary>
        Emf,

        /// <summary>
        /// Exif
        /// </summary>
        Exif,

        /// <summary>
        /// Gif
        /// </summary>
        Gif,

        /// <summary>
        /// Jpeg
        /// </summary>
        Jpeg,

        /// <summary>
        /// Png
        /// </summary>
        Png,

        /// <summary>
        /// Tiff
        /// </summary>
        Tiff,

        /// <summary>
        /// Wmf
        /// </summary>
        Wmf
    }

    /// <summary>
    /// ImageQuality
    /// </summary>
    [ComVisible(true)]
    public enum ImageQuality
    {
	/// <summary>
	/// The normal
	/// </summary>
        Normal,

        /// <summary>
        /// The high
        /// </summary>
        High
    }

    /// <summary>
    /// ChartPressureUnit
    /// </summary>
    [ComVisible(true)]
    public enum ChartPressureUnit
    {
	/// <summary>
	/// The in wg
	/// </summary>
        InWG,

        /// <summary>
        /// The m bar
        /// </summary>
        mBar,

        /// <summary>
        /// The mm h2 o
        /// </summary>
        mmH2O,

        /// <summary>
        /// The pa
        /// </summary>
        Pa
    }

    /// <summary>
    /// ChartVolumeUnit
    /// </summary>
    [ComVisible(true)]
    public enum ChartVolumeUnit
    {
	/// <summary>
	/// The cfm
	/// </summary>
        CFM,

        /// <summary>
        /// The m3h
        /// </summary>
        m3h,

        /// <summary>
        /// The m3min
        /// </summary>
        m3min,

        /// <summary>
        /// The m3s
        /// </summary>
        m3s
    }

    /// <summary>
    /// ChartTemperatureUnit
    /// </summary>
    [ComVisible(true)]
    public enum ChartTemperatureUnit
    {
	/// <summary>
	/// The c
	/// </summary>
        C,

        /// <summary>
        /// The f
        /// </summary>
        F
    }

    /// <summary>
    /// ChartDensityUnit
    /// </summary>
    [ComVisible(true)]
    public enum ChartDensityUnit
    {
	/// <summary>
	/// The kgm3
	/// </summary>
        kgm3,

        /// <summary>
        /// The lbcuft
        /// </summary>
        lbcuft
    }
}
