/*
 * COM-visible struct of result doubles: TotalPower, then a WorkingLw/WorkingLwA pair for each of
 * six groups named 3, 4, 6, 6d, 7 and 5, then the L-prefixed fields. The L fields come in two
 * families, lowercase w and uppercase A. Each family runs the same six groups in the same 3, 4, 6,
 * 6d, 7, 5 order, with eight fields per group. Every field is marshalled as an 8-byte double, so
 * the unmanaged layout is a flat run of 109 doubles.
 */
using System.Runtime.InteropServices;

namespace BlackBox4Library
{
    [ComVisible(true)]
    public struct GetStackableOutputData
    {
        /// <summary>
        /// Default sequential layout applies, so declaration order is the marshalled order. With
        /// 109 doubles and no padding the unmanaged struct is 872 bytes, and moving, adding or
        /// removing a field shifts every later offset.
        /// </summary>
        [MarshalAs(UnmanagedType.R8)]
        public double TotalPower;
        /// <summary>
        /// Working values go in pairs per group, the plain field followed by its A field, with
        /// group 5 placed after group 7 rather than between groups 4 and 6.
        /// </summary>
        [MarshalAs(UnmanagedType.R8)]
        public double WorkingLw3;
        [MarshalAs(UnmanagedType.R8)]
        public double WorkingLwA3;
        [MarshalAs(UnmanagedType.R8)]
        public double WorkingLw4;
        [MarshalAs(UnmanagedType.R8)]
        public double WorkingLwA4;
        [MarshalAs(UnmanagedType.R8)]
        public double WorkingLw6;
        [MarshalAs(UnmanagedType.R8)]
        public double WorkingLwA6;
        [MarshalAs(UnmanagedType.R8)]
        public double WorkingLw6d;
        [MarshalAs(UnmanagedType.R8)]
        public double WorkingLwA6d;
        [MarshalAs(UnmanagedType.R8)]
        public double WorkingLw7;
        [MarshalAs(UnmanagedType.R8)]
        public double WorkingLwA7;
        /// <summary>
        /// WorkingLw5 and WorkingLwA5 sit at byte offsets 88 and 96 and form the last Working pair
        /// before the L fields begin.
        /// </summary>
        [MarshalAs(UnmanagedType.R8)]
        public double WorkingLw5;
        [MarshalAs(UnmanagedType.R8)]
        public double WorkingLwA5;
        /// <summary>
        /// Each group has eight fields with suffixes 006, 012, 025, 050, 100, 200, 400 and 800, in
        /// that order. L3w006 is the fourteenth double, at byte offset 104 (13 × 8).
        /// </summary>
        [MarshalAs(UnmanagedType.R8)]
        public double L3w006;
        [MarshalAs(UnmanagedType.R8)]
        public double L3w012;
        [MarshalAs(UnmanagedType.R8)]
        public double L3w025;
        [MarshalAs(UnmanagedType.R8)]
        public double L3w050;
        [MarshalAs(UnmanagedType.R8)]
        public double L3w100;
        [MarshalAs(UnmanagedType.R8)]
        public double L3w200;
        [MarshalAs(UnmanagedType.R8)]
        public double L3w400;
        [MarshalAs(UnmanagedType.R8)]
        public double L3w800;
        [MarshalAs(UnmanagedType.R8)]
        public double L4w006;
        [MarshalAs(UnmanagedType.R8)]
        public double L4w012;
        [MarshalAs(UnmanagedType.R8)]
        public double L4w025;
        [MarshalAs(UnmanagedType.R8)]
        public double L4w050;
        [MarshalAs(UnmanagedType.R8)]
        public double L4w100;
        [MarshalAs(UnmanagedType.R8)]
        public double L4w200;
        [MarshalAs(UnmanagedType.R8)]
        public double L4w400;
        [MarshalAs(UnmanagedType.R8)]
        public double L4w800;
        [MarshalAs(UnmanagedType.R8)]
        public double L6w006;
        [MarshalAs(UnmanagedType.R8)]
        public double L6w012;
        [MarshalAs(UnmanagedType.R8)]
        public double L6w025;
        [MarshalAs(UnmanagedType.R8)]
        public double L6w050;
        [MarshalAs(UnmanagedType.R8)]
        public double L6w100;
        [MarshalAs(UnmanagedType.R8)]
        public double L6w200;
        [MarshalAs(UnmanagedType.R8)]
        public double L6w400;
        [MarshalAs(UnmanagedType.R8)]
        public double L6w800;
        /// <summary>
        /// The 6d group shortens its suffixes to two digits (06, 12, 25, 50, 10, 20, 40, 80), so
        /// L6dw10 sits where the other groups have a 100 suffix.
        /// </summary>
        [MarshalAs(UnmanagedType.R8)]
        public double L6dw06;
        [MarshalAs(UnmanagedType.R8)]
        public double L6dw12;
        [MarshalAs(UnmanagedType.R8)]
        public double L6dw25;
        [MarshalAs(UnmanagedType.R8)]
        public double L6dw50;
        /// <summary>
        /// The blank line between an attribute and its field does not matter; the R8 attribute
        /// still applies to the next declared field, here and at every similar gap below.
        /// </summary>
        [MarshalAs(UnmanagedType.R8)]

        public double L6dw10;
        [MarshalAs(UnmanagedType.R8)]
        public double L6dw20;
        [MarshalAs(UnmanagedType.R8)]
        public double L6dw40;
        [MarshalAs(UnmanagedType.R8)]
        public double L6dw80;
        [MarshalAs(UnmanagedType.R8)]
        public double L7w006;
        [MarshalAs(UnmanagedType.R8)]
        public double L7w012;
        [MarshalAs(UnmanagedType.R8)]
        public double L7w025;
        [MarshalAs(UnmanagedType.R8)]
        public double L7w050;
        [MarshalAs(UnmanagedType.R8)]

        public double L7w100;
        [MarshalAs(UnmanagedType.R8)]
        public double L7w200;
        [MarshalAs(UnmanagedType.R8)]
        public double L7w400;
        [MarshalAs(UnmanagedType.R8)]
        public double L7w800;
        /// <summary>
        /// Group 5 comes last in this family, after group 7, matching the order of the Working
        /// fields.
        /// </summary>
        [MarshalAs(UnmanagedType.R8)]
        public double L5w006;
        [MarshalAs(UnmanagedType.R8)]
        public double L5w012;
        [MarshalAs(UnmanagedType.R8)]
        public double L5w025;
        [MarshalAs(UnmanagedType.R8)]
        public double L5w050;
        [MarshalAs(UnmanagedType.R8)]

        public double L5w100;
        [MarshalAs(UnmanagedType.R8)]
        public double L5w200;
        [MarshalAs(UnmanagedType.R8)]
        public double L5w400;
        [MarshalAs(UnmanagedType.R8)]
        public double L5w800;
        /// <summary>
        /// The A family starts here and repeats the w family's six groups and suffixes in the same
        /// order, so each A field sits exactly 48 doubles (384 bytes) after its w counterpart.
        /// </summary>
        [MarshalAs(UnmanagedType.R8)]
        public double L3A006;
        [MarshalAs(UnmanagedType.R8)]
        public double L3A012;
        [MarshalAs(UnmanagedType.R8)]
        public double L3A025;
        [MarshalAs(UnmanagedType.R8)]
        public double L3A050;
        [MarshalAs(UnmanagedType.R8)]

        public double L3A100;
        [MarshalAs(UnmanagedType.R8)]
        public double L3A200;
        [MarshalAs(UnmanagedType.R8)]
        public double L3A400;
        [MarshalAs(UnmanagedType.R8)]
        public double L3A800;
        [MarshalAs(UnmanagedType.R8)]
        public double L4A006;
        [MarshalAs(UnmanagedType.R8)]
        public double L4A012;
        [MarshalAs(UnmanagedType.R8)]
        public double L4A025;
        [MarshalAs(UnmanagedType.R8)]
        public double L4A050;
        [MarshalAs(UnmanagedType.R8)]

        public double L4A100;
        [MarshalAs(UnmanagedType.R8)]
        public double L4A200;
        [MarshalAs(UnmanagedType.R8)]
        public double L4A400;
        [MarshalAs(UnmanagedType.R8)]
        public double L4A800;
        [MarshalAs(UnmanagedType.R8)]
        public double L6A006;
        [MarshalAs(UnmanagedType.R8)]
        public double L6A012;
        [MarshalAs(UnmanagedType.R8)]
        public double L6A025;
        [MarshalAs(UnmanagedType.R8)]
        public double L6A050;
        [MarshalAs(UnmanagedType.R8)]

        public double L6A100;
        [MarshalAs(UnmanagedType.R8)]
        public double L6A200;
        [MarshalAs(UnmanagedType.R8)]
        public double L6A400;
        [MarshalAs(UnmanagedType.R8)]
        public double L6A800;
        /// <summary>
        /// The 6d A fields use the same two-digit suffixes as L6dw06 through L6dw80.
        /// </summary>
        [MarshalAs(UnmanagedType.R8)]
        public double L6dA06;
        [MarshalAs(UnmanagedType.R8)]
        public double L6dA12;
        [MarshalAs(UnmanagedType.R8)]
        public double L6dA25;
        [MarshalAs(UnmanagedType.R8)]
        public double L6dA50;
        [MarshalAs(UnmanagedType.R8)]

        public double L6dA10;
        [MarshalAs(UnmanagedType.R8)]
        public double L6dA20;
        [MarshalAs(UnmanagedType.R8)]
        public double L6dA40;
        [MarshalAs(UnmanagedType.R8)]
        public double L6dA80;
        [MarshalAs(UnmanagedType.R8)]
        public double L7A006;
        [MarshalAs(UnmanagedType.R8)]
        public double L7A012;
        [MarshalAs(UnmanagedType.R8)]
        public double L7A025;
        [MarshalAs(UnmanagedType.R8)]
        public double L7A050;
        [MarshalAs(UnmanagedType.R8)]

        public double L7A100;
        [MarshalAs(UnmanagedType.R8)]
        public double L7A200;
        [MarshalAs(UnmanagedType.R8)]
        public double L7A400;
        [MarshalAs(UnmanagedType.R8)]
        public double L7A800;
        /// <summary>
        /// Group 5 closes the struct; L5A800 is the last double, at byte offset 864.
        /// </summary>
        [MarshalAs(UnmanagedType.R8)]
        public double L5A006;
        [MarshalAs(UnmanagedType.R8)]
        public double L5A012;
        [MarshalAs(UnmanagedType.R8)]
        public double L5A025;
        [MarshalAs(UnmanagedType.R8)]
        public double L5A050;

        [MarshalAs(UnmanagedType.R8)]
        public double L5A100;
        [MarshalAs(UnmanagedType.R8)]
        public double L5A200;
        [MarshalAs(UnmanagedType.R8)]
        public double L5A400;
        [MarshalAs(UnmanagedType.R8)]
        public double L5A800;
    }
}
