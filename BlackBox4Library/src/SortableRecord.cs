/*
 * Holds one record of numeric and text fields that can be copied field by field. Records are
 * ordered first by Pultip, then by Pulngo, then by SortField.
 */
using System;

internal struct SortableRecord
{
    public double Puldi1;
	public double Puldi2;
	public double Pulngo;
	public string Tabus1;
	public string Tabus2;
	public string Pultip;
	public double PulminV;
	public double PulmaxV;
	public double PulminM;
	public double PulmaxM;
	public double Pulk00V;
	public double Pulk01V;
	public double Pulk02V;
	public double Pulk03V;
	public double Pulk00M;
	public double Pulk01M;
	public double Pulk02M;
	public double Pulk03M;
	public double PulpesV;
	public string Marcaa;
	public double PulpreV;
	public double PulpreM;
	public double SortField;
	public double PuldmiV;
	public double PuldmaV;
	public double PuldmiM;
	public double PuldmaM;

    /// <summary>
    /// Copies every field; the string fields share the same string instances as the source.
    /// </summary>
    public SortableRecord(SortableRecord a) 
    {
        Puldi1 = a.Puldi1;
        Puldi2 = a.Puldi2;
        Pulngo = a.Pulngo;
        Tabus1 = a.Tabus1;
        Tabus2 = a.Tabus2;
        Pultip = a.Pultip;
        PulminV = a.PulminV;
        PulmaxV = a.PulmaxV;
        PulminM = a.PulminM;
        PulmaxM = a.PulmaxM;
        Pulk00V = a.Pulk00V;
        Pulk01V = a.Pulk01V;
        Pulk02V = a.Pulk02V;
        Pulk03V = a.Pulk03V;
        Pulk00M = a.Pulk00M;
        Pulk01M = a.Pulk01M;
        Pulk02M = a.Pulk02M;
        Pulk03M = a.Pulk03M;
        PulpesV = a.PulpesV;
        Marcaa = a.Marcaa;
        PulpreV = a.PulpreV;
        PulpreM = a.PulpreM;
        SortField = a.SortField;
        PuldmiV = a.PuldmiV;
        PuldmaV = a.PuldmaV;
        PuldmiM = a.PuldmiM;
        PuldmaM = a.PuldmaM;
    }

    /// <summary>
    /// Pultip is compared with the culture-sensitive String.Compare, and a null Pultip sorts first.
    /// Pulngo is compared as a double, and SortField decides only between equal Pulngo values.
    /// </summary>
    public static bool operator < (SortableRecord a, SortableRecord b)
    {
        // For example, with equal Pultip values, a Pulngo of 2 sorts before 3, and if Pulngo is 2
        // in both, a SortField of 1 sorts before 5.
        if (String.Compare(a.Pultip, b.Pultip) < 0)
            return true;
        else if (String.Compare(a.Pultip, b.Pultip) == 0){
            if (a.Pulngo < b.Pulngo)
                return true;
            else if (a.Pulngo == b.Pulngo && a.SortField < b.SortField)
                return true;
        }
        // When all three keys are equal, or a NaN is involved, both < and > return false.
        return false;
    }

    /// <summary>
    /// Mirrors &lt; with each comparison reversed, so a &gt; b gives the same result as b &lt; a.
    /// </summary>
    public static bool operator > (SortableRecord a, SortableRecord b)
    {
        if (String.Compare(a.Pultip, b.Pultip) > 0)
            return true;
        else if (String.Compare(a.Pultip, b.Pultip) == 0)
        {
            if (a.Pulngo > b.Pulngo)
                return true;
            else if (a.Pulngo == b.Pulngo && a.SortField > b.SortField)
                return true;
        }
        return false;
    }
}
