/*
 * Turns comma decimal separators into points by plain text replacement.
 */
using System;

internal static class DecimalFormatter
{
    public static string FormatDecimals(string text)
    {
        // Every comma is replaced, including any used as a thousands separator: 3,5 becomes 3.5,
        // and 1,234,5 becomes 1.234.5. A null text throws.
        return text.Replace(",", ".");
    }
}
