/*
 * COM-visible struct of two BSTR strings and two enums.
 */
using System.Runtime.InteropServices;

namespace BlackBox4Library
{
    [ComVisible(true)]
    public struct GetInteraxDataArgs
    {
        [MarshalAs(UnmanagedType.BStr)]
        public string FanCode;
        [MarshalAs(UnmanagedType.BStr)]
        public string MotorSize;
        /// <summary>
        /// Enums without MarshalAs use the default marshalling of their underlying type.
        /// </summary>
        public MotorRail MotorRail;
        public Discharge Discharge;
    }
}
