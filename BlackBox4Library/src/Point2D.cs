/// <summary>
/// Holds one point as two double coordinates, X and Y.
/// </summary>
internal struct Point2D
{
    public double X;
    public double Y;
}
