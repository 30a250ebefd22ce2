/*
 * Six curve kinds as an internal enum, valued 0 through 5 in declaration order.
 */
namespace BlackBox4Chart
{
    internal enum CurveType { RPM, ETA, POWER, SOUND, WP, AREA };
}
