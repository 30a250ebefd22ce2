/*
 * Holds one reference value and two 100-element double arrays, all marshalled to COM. The
 * constructor allocates X and Y; their elements stay writable even though the array fields are
 * readonly.
 */
using System;
using System.Runtime.InteropServices;

namespace BlackBox4Library
{
    [ComVisible(true)]
    [Serializable]
    public struct SafeArray
    {
        [MarshalAs(UnmanagedType.R8)] public double ReferenceData;
        [MarshalAs(UnmanagedType.SafeArray)]readonly public double[] X;
        [MarshalAs(UnmanagedType.SafeArray)]readonly public double[] Y;
        public SafeArray(double referenceData)
        {
            this.ReferenceData = referenceData;
            this.X = new double[100];
            this.Y = new double[100];
        }
    }
}
