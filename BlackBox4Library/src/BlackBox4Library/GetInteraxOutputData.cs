/*
 * COM-visible struct returning an Interax double together with a MotorRail enum and its RailName
 * string.
 */
using System.Runtime.InteropServices;

namespace BlackBox4Library
{
    [ComVisible(true)]
    public struct GetInteraxOutputData
    {
        [MarshalAs(UnmanagedType.R8)]
        public double Interax;
        public MotorRail MotorRail;
        [MarshalAs(UnmanagedType.BStr)]
        public string RailName;
    }
}
