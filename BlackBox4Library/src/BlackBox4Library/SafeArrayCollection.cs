/*
 * Wraps an array of SafeArray values for COM. The constructor allocates size default entries, and
 * the X and Y arrays of those entries stay null.
 */
using System;
using System.Runtime.InteropServices;

namespace BlackBox4Library
{
    [ComVisible(true)]
    [Serializable]
    public struct SafeArrayCollection
    {
        [MarshalAs(UnmanagedType.SafeArray)]readonly public SafeArray[] Collection;
        public SafeArrayCollection(int size)
        {
            this.Collection = new SafeArray[size];
        }
    }
}
