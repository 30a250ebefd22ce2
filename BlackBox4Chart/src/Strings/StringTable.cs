/*
 * Holds 26 short strings as one byte array that is unscrambled once, then hands each out on demand
 * by slicing it at a fixed offset and length and caching the result. The static constructor fills
 * the array and reverses the scrambling before any getter can run, so every Read works on plain
 * UTF-8 bytes. GetChartArgs uses GetString0 as the suffix it appends to the temp path for its
 * default FileName.
 */
using System.Text;
using System.Runtime.InteropServices;

namespace Strings
{
    [StructLayout(LayoutKind.Auto, CharSet = CharSet.Auto)]
    class StringTable
    {
        /// <summary>
        /// Unscrambled in place by the static constructor. Each getter's slice starts where the
        /// previous one ends, and the last slice (0x72 + 5 = 0x77 = 119) ends exactly at the
        /// array's length.
        /// </summary>
        internal static byte[] EncodedBytes;
        /// <summary>
        /// One entry per getter, indexed by the getter's number. A null entry means that slice has
        /// not been read yet.
        /// </summary>
        internal static string[] Cache;

        /// <summary>
        /// Converts count bytes starting at offset into a string and stores it at Cache[index].
        /// Later calls to the same getter then skip the conversion. An offset or count past the
        /// array's end would throw.
        /// </summary>
        static string Read(int index, int offset, int count)
        {
            string value = Encoding.UTF8.GetString(EncodedBytes, offset, count);
            Cache[index] = value;
            return value;
        }

        public static string GetString0()
        {
            // The first slice covers bytes 0 to 16 (0x11 = 17 bytes). Its result is the file-name
            // suffix used by GetChartArgs.
            return Cache[0] ?? Read(0, 0x0, 0x11);
        }

        public static string GetString1()
        {
            // Starts at 0x11, right after GetString0's 17 bytes, and takes 3 bytes, so the next
            // slice begins at 0x14.
            return Cache[1] ?? Read(1, 0x11, 0x3);
        }

        public static string GetString2()
        {
            return Cache[2] ?? Read(2, 0x14, 0x7);
        }

        public static string GetString3()
        {
            return Cache[3] ?? Read(3, 0x1B, 0x5);
        }

        public static string GetString4()
        {
            return Cache[4] ?? Read(4, 0x20, 0x5);
        }

        public static string GetString5()
        {
            return Cache[5] ?? Read(5, 0x25, 0x3);
        }

        public static string GetString6()
        {
            return Cache[6] ?? Read(6, 0x28, 0x1);
        }

        public static string GetString7()
        {
            return Cache[7] ?? Read(7, 0x29, 0x4);
        }

        public static string GetString8()
        {
            return Cache[8] ?? Read(8, 0x2D, 0x4);
        }

        public static string GetString9()
        {
            return Cache[9] ?? Read(9, 0x31, 0x5);
        }

        public static string GetString10()
        {
            return Cache[10] ?? Read(10, 0x36, 0x2);
        }

        public static string GetString11()
        {
            return Cache[11] ?? Read(11, 0x38, 0x6);
        }

        public static string GetString12()
        {
            return Cache[12] ?? Read(12, 0x3E, 0x6);
        }

        public static string GetString13()
        {
            return Cache[13] ?? Read(13, 0x44, 0x4);
        }

        public static string GetString14()
        {
            return Cache[14] ?? Read(14, 0x48, 0x9);
        }

        public static string GetString15()
        {
            return Cache[15] ?? Read(15, 0x51, 0x1);
        }

        public static string GetString16()
        {
            return Cache[16] ?? Read(16, 0x52, 0x5);
        }

        public static string GetString17()
        {
            return Cache[17] ?? Read(17, 0x57, 0x5);
        }

        public static string GetString18()
        {
            return Cache[18] ?? Read(18, 0x5C, 0x3);
        }

        public static string GetString19()
        {
            return Cache[19] ?? Read(19, 0x5f, 0x3);
        }

        public static string GetString20()
        {
            return Cache[20] ?? Read(20, 0x62, 0x6);
        }

        public static string GetString21()
        {
            return Cache[21] ?? Read(21, 0x68, 0x4);
        }

        public static string GetString22()
        {
            return Cache[22] ?? Read(22, 0x6C, 0x1);
        }

        public static string GetString23()
        {
            return Cache[23] ?? Read(23, 0x6D, 0x4);
        }

        public static string GetString24()
        {
            return Cache[24] ?? Read(24, 0x71, 0x1);
        }

        public static string GetString25()
        {
            return Cache[25] ?? Read(25, 0x72, 0x5);
        }

        static StringTable()
        {
            // The length matches the 26 getters, GetString0 through GetString25.
            Cache = new string[26];
            EncodedBytes = new byte[]
            {
                0xF6, 0xE8, 0xC7, 0xC4, 0xCB, 0xC9, 0xDE, 0xC4, 0xE1, 0xCB, 0xC1, 0xD3, 0xD2, 0x89, 0xD3, 0xC8,
                0xDC, 0xF8, 0xFE, 0xF4, 0xD3, 0x7D, 0x0F, 0x92, 0xDF, 0xDA, 0xDE, 0xDC, 0x74, 0x04, 0x9B, 0xC6,
                0xE7, 0x49, 0x3B, 0xA6, 0xE6, 0xD9, 0xAC, 0xD6, 0xDF, 0xEA, 0xEE, 0xD6, 0xC1, 0xEA, 0xC6, 0xE4,
                0xE8, 0xF6, 0xF5, 0xD1, 0xAC, 0xD0, 0xCC, 0xFC, 0xC2, 0xB3, 0xE3, 0xE5, 0xF7, 0xCC, 0xC4, 0xB5,
                0x9E, 0x84, 0x9C, 0xB2, 0xBC, 0xBF, 0xA1, 0xCD, 0xB0, 0x86, 0x84, 0x94, 0x85, 0x93, 0x8D, 0x8A,
                0x94, 0xDE, 0xB9, 0x8B, 0x9B, 0x9E, 0xDC, 0xBC, 0x80, 0x96, 0x91, 0xC0, 0xA5, 0xB9, 0xB0, 0xD5,
                0xAE, 0x89, 0xE8, 0xAD, 0x8C, 0xE7, 0x8D, 0xE4, 0x96, 0x86, 0x8D, 0x91, 0x9A, 0xE9, 0xBE, 0xBF,
                0xA0, 0xEA, 0x9B, 0xB1, 0xBF, 0xAD, 0xA8
            };

            // This runs once per process, before any getter reads the array. Running the loop a
            // second time would re-scramble the bytes.
            for (int i = 0; i < EncodedBytes.Length; i++)
            {
                // Each byte is XORed with both its own index and 0xAA. The index fits in a byte
                // because the array has only 119 entries.
                EncodedBytes[i] = (byte)(EncodedBytes[i] ^ i ^ 0xAA);
            }
        }
    }
}
