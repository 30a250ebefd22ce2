/*
 * COM-visible struct pairing a stackable count with one GetFanOutputData item.
 */
using System.Runtime.InteropServices;

namespace BlackBox4Library
{
    [ComVisible(true)]
    public struct GetStackableDataArgs
    {
        [MarshalAs(UnmanagedType.I4)]
        public int StackableNumber;
        public GetFanOutputData Item;
    }
}
