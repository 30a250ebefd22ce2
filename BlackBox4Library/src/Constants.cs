/*
 * Holds process-wide numeric limits and tolerances plus three mutable static settings. BlackBox's
 * setters write two of those settings, and because they are static every caller and instance
 * shares the same values.
 */
using System;

internal static class Constants
{
	public const Int32 OK = 0;

	public const Double Tolerance = 0.0000001;
	public const Double ZERO = 0.00000000001;

	public const Int32 MAXPUNTI = 100;           //Massimo numero di punti della curva spettro EN261
	public const Int32 PUNTI = 100;              //Numero di punti della curva spettro EN261
	public const Int32 MAXCURVE = 15;            //Numero delle curve EN

	public const Double MAXPREZZO = 9999999999f;   //Massimo prezzo prodotto

	public static double Altitude = 0;
    /// <summary>
    /// Static and not readonly: set through BlackBox.SetMotorUSA and shared by all instances.
    /// </summary>
    public static bool MotorUSA = false;
    /// <summary>
    /// Starts true, which matches the fallback SetMotorBond uses for unrecognised input.
    /// </summary>
    public static bool MotorBond = true;
}
