/*
 * Defines the plain data shapes the library exposes through COM: a struct of 108 double
 * sound-power values, a struct pairing two text strings, and two transmission enums. None of these
 * types holds logic, and callers read and write them field by field. Both structs are C# structs
 * with default sequential layout, so the declared field order is the layout that native or COM
 * callers see. Inserting, removing or reordering a field changes that layout for every consumer.
 * The enums have no explicit values, so their integers come from declaration order.
 */
namespace BlackBox4Library
{
    using System;
    using System.Runtime.InteropServices;

    /// <summary>
    /// Represents sound power levels at various frequencies.
    /// </summary>
    [Serializable]
    [ComVisible(true)]
    public struct Sounds
    {
        /// <summary>
        /// The struct holds 108 doubles, each marshalled as an 8-byte R8, so its unmanaged size is
        /// 108 × 8 = 864 bytes with no padding. The first 12 fields are Working pairs, each an Lw
        /// value followed by its LwA partner, in the group order 3, 4, 6, 6d, 7, 5. Every later
        /// block repeats that group order. Because the type is Serializable, binary-serialized
        /// copies record fields by name, so renaming a field breaks reading data saved earlier.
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
        /// The group 5 pair comes after group 7 rather than in numeric order. Its position is part
        /// of the layout, so it must stay here.
        /// </summary>
        [MarshalAs(UnmanagedType.R8)]
        public double WorkingLw5;

        [MarshalAs(UnmanagedType.R8)]
        public double WorkingLwA5;

        /// <summary>
        /// From here come 48 unweighted values in six blocks of eight, one block per group in the
        /// order 3, 4, 6, 6d, 7, 5, each running through suffixes 006 to 800. A value for a group
        /// and suffix sits at field index 12 + 8 × (group position) + (suffix position). For
        /// example, Level4Unweighted025 is 12 + 8 × 1 + 2 = 22, at byte offset 176.
        /// </summary>
        [MarshalAs(UnmanagedType.R8)]
        public double Level3Unweighted006;

        [MarshalAs(UnmanagedType.R8)]
        public double Level3Unweighted012;

        [MarshalAs(UnmanagedType.R8)]
        public double Level3Unweighted025;

        [MarshalAs(UnmanagedType.R8)]
        public double Level3Unweighted050;

        [MarshalAs(UnmanagedType.R8)]
        public double Level3Unweighted100;

        [MarshalAs(UnmanagedType.R8)]
        public double Level3Unweighted200;

        [MarshalAs(UnmanagedType.R8)]
        public double Level3Unweighted400;

        [MarshalAs(UnmanagedType.R8)]
        public double Level3Unweighted800;

        [MarshalAs(UnmanagedType.R8)]
        public double Level4Unweighted006;

        [MarshalAs(UnmanagedType.R8)]
        public double Level4Unweighted012;

        [MarshalAs(UnmanagedType.R8)]
        public double Level4Unweighted025;

        [MarshalAs(UnmanagedType.R8)]
        public double Level4Unweighted050;

        [MarshalAs(UnmanagedType.R8)]
        public double Level4Unweighted100;

        [MarshalAs(UnmanagedType.R8)]
        public double Level4Unweighted200;

        [MarshalAs(UnmanagedType.R8)]
        public double Level4Unweighted400;

        [MarshalAs(UnmanagedType.R8)]
        public double Level4Unweighted800;

        [MarshalAs(UnmanagedType.R8)]
        public double Level6Unweighted006;

        [MarshalAs(UnmanagedType.R8)]
        public double Level6Unweighted012;

        [MarshalAs(UnmanagedType.R8)]
        public double Level6Unweighted025;

        [MarshalAs(UnmanagedType.R8)]
        public double Level6Unweighted050;

        [MarshalAs(UnmanagedType.R8)]
        public double Level6Unweighted100;

        [MarshalAs(UnmanagedType.R8)]
        public double Level6Unweighted200;

        [MarshalAs(UnmanagedType.R8)]
        public double Level6Unweighted400;

        [MarshalAs(UnmanagedType.R8)]
        public double Level6Unweighted800;

        /// <summary>
        /// The 6d block writes its suffixes with two digits (06, 12, 25, 50, 10, 20, 40, 80) while
        /// the other blocks use three. Each field still sits in the same slot as its counterpart,
        /// so Level6dUnweighted10 lines up with Level6Unweighted100 exactly eight fields earlier.
        /// </summary>
        [MarshalAs(UnmanagedType.R8)]
        public double Level6dUnweighted06;

        [MarshalAs(UnmanagedType.R8)]
        public double Level6dUnweighted12;

        [MarshalAs(UnmanagedType.R8)]
        public double Level6dUnweighted25;

        [MarshalAs(UnmanagedType.R8)]
        public double Level6dUnweighted50;

        [MarshalAs(UnmanagedType.R8)]
        public double Level6dUnweighted10;

        [MarshalAs(UnmanagedType.R8)]
        public double Level6dUnweighted20;

        [MarshalAs(UnmanagedType.R8)]
        public double Level6dUnweighted40;

        [MarshalAs(UnmanagedType.R8)]
        public double Level6dUnweighted80;

        [MarshalAs(UnmanagedType.R8)]
        public double Level7Unweighted006;

        [MarshalAs(UnmanagedType.R8)]
        public double Level7Unweighted012;

        [MarshalAs(UnmanagedType.R8)]
        public double Level7Unweighted025;

        [MarshalAs(UnmanagedType.R8)]
        public double Level7Unweighted050;

        [MarshalAs(UnmanagedType.R8)]
        public double Level7Unweighted100;

        [MarshalAs(UnmanagedType.R8)]
        public double Level7Unweighted200;

        [MarshalAs(UnmanagedType.R8)]
        public double Level7Unweighted400;

        [MarshalAs(UnmanagedType.R8)]
        public double Level7Unweighted800;

        [MarshalAs(UnmanagedType.R8)]
        public double Level5Unweighted006;

        [MarshalAs(UnmanagedType.R8)]
        public double Level5Unweighted012;

        [MarshalAs(UnmanagedType.R8)]
        public double Level5Unweighted025;

        [MarshalAs(UnmanagedType.R8)]
        public double Level5Unweighted050;

        [MarshalAs(UnmanagedType.R8)]
        public double Level5Unweighted100;

        [MarshalAs(UnmanagedType.R8)]
        public double Level5Unweighted200;

        [MarshalAs(UnmanagedType.R8)]
        public double Level5Unweighted400;

        [MarshalAs(UnmanagedType.R8)]
        public double Level5Unweighted800;

        /// <summary>
        /// The A-weighted half mirrors the unweighted half block for block and slot for slot,
        /// starting 48 fields later. For example, Level3AWeighted006 is field 60, which is 48 after
        /// Level3Unweighted006 at field 12.
        /// </summary>
        [MarshalAs(UnmanagedType.R8)]
        public double Level3AWeighted006;

        [MarshalAs(UnmanagedType.R8)]
        public double Level3AWeighted012;

        [MarshalAs(UnmanagedType.R8)]
        public double Level3AWeighted025;

        [MarshalAs(UnmanagedType.R8)]
        public double Level3AWeighted050;

        [MarshalAs(UnmanagedType.R8)]
        public double Level3AWeighted100;

        [MarshalAs(UnmanagedType.R8)]
        public double Level3AWeighted200;

        [MarshalAs(UnmanagedType.R8)]
        public double Level3AWeighted400;

        [MarshalAs(UnmanagedType.R8)]
        public double Level3AWeighted800;

        [MarshalAs(UnmanagedType.R8)]
        public double Level4AWeighted006;

        [MarshalAs(UnmanagedType.R8)]
        public double Level4AWeighted012;

        [MarshalAs(UnmanagedType.R8)]
        public double Level4AWeighted025;

        [MarshalAs(UnmanagedType.R8)]
        public double Level4AWeighted050;

        [MarshalAs(UnmanagedType.R8)]
        public double Level4AWeighted100;

        [MarshalAs(UnmanagedType.R8)]
        public double Level4AWeighted200;

        [MarshalAs(UnmanagedType.R8)]
        public double Level4AWeighted400;

        [MarshalAs(UnmanagedType.R8)]
        public double Level4AWeighted800;

        [MarshalAs(UnmanagedType.R8)]
        public double Level6AWeighted006;

        [MarshalAs(UnmanagedType.R8)]
        public double Level6AWeighted012;

        [MarshalAs(UnmanagedType.R8)]
        public double Level6AWeighted025;

        [MarshalAs(UnmanagedType.R8)]
        public double Level6AWeighted050;

        [MarshalAs(UnmanagedType.R8)]
        public double Level6AWeighted100;

        [MarshalAs(UnmanagedType.R8)]
        public double Level6AWeighted200;

        [MarshalAs(UnmanagedType.R8)]
        public double Level6AWeighted400;

        [MarshalAs(UnmanagedType.R8)]
        public double Level6AWeighted800;

        /// <summary>
        /// As in the unweighted half, the 6d block keeps two-digit suffixes. Level6dAWeighted10 is
        /// field 88, exactly 48 after Level6dUnweighted10 at field 40.
        /// </summary>
        [MarshalAs(UnmanagedType.R8)]
        public double Level6dAWeighted06;

        [MarshalAs(UnmanagedType.R8)]
        public double Level6dAWeighted12;

        [MarshalAs(UnmanagedType.R8)]
        public double Level6dAWeighted25;

        [MarshalAs(UnmanagedType.R8)]
        public double Level6dAWeighted50;

        [MarshalAs(UnmanagedType.R8)]
        public double Level6dAWeighted10;

        [MarshalAs(UnmanagedType.R8)]
        public double Level6dAWeighted20;

        [MarshalAs(UnmanagedType.R8)]
        public double Level6dAWeighted40;

        [MarshalAs(UnmanagedType.R8)]
        public double Level6dAWeighted80;

        [MarshalAs(UnmanagedType.R8)]
        public double Level7AWeighted006;

        [MarshalAs(UnmanagedType.R8)]
        public double Level7AWeighted012;

        [MarshalAs(UnmanagedType.R8)]
        public double Level7AWeighted025;

        [MarshalAs(UnmanagedType.R8)]
        public double Level7AWeighted050;

        [MarshalAs(UnmanagedType.R8)]
        public double Level7AWeighted100;

        [MarshalAs(UnmanagedType.R8)]
        public double Level7AWeighted200;

        [MarshalAs(UnmanagedType.R8)]
        public double Level7AWeighted400;

        [MarshalAs(UnmanagedType.R8)]
        public double Level7AWeighted800;

        /// <summary>
        /// Group 5 closes the struct, so Level5AWeighted800 is the last field, index 107, occupying
        /// bytes 856 to 863 and ending the 864-byte layout.
        /// </summary>
        [MarshalAs(UnmanagedType.R8)]
        public double Level5AWeighted006;

        [MarshalAs(UnmanagedType.R8)]
        public double Level5AWeighted012;

        [MarshalAs(UnmanagedType.R8)]
        public double Level5AWeighted025;

        [MarshalAs(UnmanagedType.R8)]
        public double Level5AWeighted050;

        [MarshalAs(UnmanagedType.R8)]
        public double Level5AWeighted100;

        [MarshalAs(UnmanagedType.R8)]
        public double Level5AWeighted200;

        [MarshalAs(UnmanagedType.R8)]
        public double Level5AWeighted400;

        [MarshalAs(UnmanagedType.R8)]
        public double Level5AWeighted800;
    }

    /// <summary>
    /// Represents a tag and value pair of text.
    /// </summary>
    [ComVisible(true)]
    public struct TextMeasure
    {
        /// <summary>
        /// Represents a string value marked for marshalling with the MarshalAs attribute.
        /// </summary>
        [MarshalAs(UnmanagedType.BStr)]
        public string Tag;

        /// <summary>
        /// Represents a string value marked with a MarshalAs attribute.
        /// </summary>
        [MarshalAs(UnmanagedType.BStr)]
        public string Value;
    }

    /// <summary>
    /// Represents the types of transmission available.
    /// </summary>
    [ComVisible(true)]
    public enum TransmissionType
    {
        /// <summary>
        /// With no explicit values, Direct is 0, Belt 1 and Inverter 2, so a default-initialised
        /// field of this type reads as Direct. COM clients pass these integers, so adding a member
        /// anywhere but the end shifts the meaning of numbers already stored or passed.
        /// </summary>
        Direct,
        Belt,
        Inverter
    }

    /// <summary>
    /// Represents the transmission type with options for low, high, and direct transmission.
    /// </summary>
    [ComVisible(true)]
    public enum TransmissionType2
    {
        /// <summary>
        /// Here Low is 0, High 1 and Direct 2, so TransmissionType2.Direct and
        /// TransmissionType.Direct carry different integers (2 versus 0). Casting
        /// TransmissionType.Direct to this enum by value yields Low, so converting between the two
        /// enums has to go by member name rather than by cast.
        /// </summary>
        Low,
        High,
        Direct
    }
}
