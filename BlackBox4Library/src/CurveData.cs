/*
 * Holds one curve as a fixed-size point array tagged with a parameter value.
 */
using System;

internal struct CurveData
{
    public readonly Point2D[] Punto;
    public readonly Double Param;

    public CurveData(double param)
    {
        // Sized MAXPUNTI + 2, which gives 102 slots with the current constant. The array reference
        // is readonly but its elements can still be written, and a default CurveData made without
        // this constructor has a null Punto.
        Punto = new Point2D[Constants.MAXPUNTI + 2];
        Param = param;
    }
}
