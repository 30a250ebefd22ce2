/*
 * Exposes a COM class with a dual interface whose one method returns the sum of two doubles.
 */
using System.Runtime.InteropServices;

namespace BlackBox4Library
{
    [ClassInterface(ClassInterfaceType.AutoDual)]
    [ComVisible(true)]
    public class TestCompatibility
    {
        [ComVisible(true)]
        public double Sum(double a, double b)
        {
            return a + b;
        }
    }
}
