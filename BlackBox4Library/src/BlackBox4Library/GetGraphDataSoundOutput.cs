/*
 * COM-visible struct pairing an isDB flag with Data.
 */
using System.Runtime.InteropServices;

namespace BlackBox4Library
{
    [ComVisible(true)]
    public struct GetGraphDataSoundOutput
    {
        /// <summary>
        /// Crosses COM as a 4-byte BOOL.
        /// </summary>
        [MarshalAs(UnmanagedType.Bool)]
        public bool isDB;
        public SafeArrayCollection Data;
    }
}
