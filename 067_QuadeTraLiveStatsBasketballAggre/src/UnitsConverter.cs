/*
 * Turns a free-text height into centimetres and returns null when the text cannot be read. A bare
 * number is returned unchanged. Otherwise the text is split at its first unit character, and the
 * leading number is scaled by GetUnitsConversionFactor. A feet-and-inches form such as 6'11 is
 * tried last.
 */
using System;
using System.Globalization;

namespace QuadeTra.LiveStats.Basketball.Aggregators.Common;

public static class UnitsConverter
{
    private const double InchInCentimeters = 2.54;

    public static double? GetHeightInCentimeters(string rawHeight)
    {
        if (string.IsNullOrEmpty(rawHeight))
        {
            return null;
        }

        // Commas become dots, so "1,98" parses under the invariant culture.
        rawHeight = rawHeight.Trim().Replace(',', '.');

        if (double.TryParse(rawHeight, NumberStyles.AllowDecimalPoint, NumberFormatInfo.InvariantInfo, out double result))
        {
            return result;
        }

        rawHeight = rawHeight.ToLowerInvariant();
        char[] units = { 'm', 'c', 'd', 'f', '\'', 'i', '"', 'y' };
        // Everything from the first unit character onward must form one whole unit token. For
        // example, "198 cm" splits into "198 " and "cm", and the parse below allows that trailing
        // space.
        int unitsPos = rawHeight.IndexOfAny(units);

        if (unitsPos == -1 || !double.TryParse(rawHeight.Substring(0, unitsPos), NumberStyles.AllowTrailingWhite | NumberStyles.AllowDecimalPoint, NumberFormatInfo.InvariantInfo, out result))
        {
            return null;
        }

        // Example: "2.03m" gives 2.03 with a factor of 100, which is 203.
        if (GetUnitsConversionFactor(rawHeight.Substring(unitsPos), out double factor))
        {
            return result * factor;
        }

        // Special case for: 6'11
        if (rawHeight[unitsPos] == '\'' && int.TryParse(rawHeight.Substring(0, unitsPos), NumberStyles.AllowTrailingWhite, NumberFormatInfo.InvariantInfo, out int feets))
        {
            // Example: for "6'11" the feet are 6 and the remainder is "11", giving (6*12+11)*2.54
            // = 210.82; a trailing inch mark is dropped first.
            rawHeight = rawHeight.Substring(unitsPos + 1);

            if (rawHeight.EndsWith("\""))
            {
                rawHeight = rawHeight.Substring(0, rawHeight.Length - 1);
            }

            if (int.TryParse(rawHeight, NumberStyles.AllowLeadingWhite | NumberStyles.AllowTrailingWhite, NumberFormatInfo.InvariantInfo, out int inches))
            {
                return (feets * 12 + inches) * InchInCentimeters;
            }
        }

        return null;
    }

    /// <summary>
    /// Only exact tokens match. Anything else sets the factor to 0 and returns false, which sends
    /// the caller on to the feet-and-inches case.
    /// </summary>
    private static bool GetUnitsConversionFactor(string units, out double factor)
    {
        switch (units)
        {
            case "cm":
            case "c":
                factor = 1;
                break;

            case "m":
                factor = 100;
                break;

            case "dm":
            case "d":
                factor = 10;
                break;

            case "mm":
                factor = 0.1;
                break;

            case "in":
            case "\"":
            case "i":
                factor = InchInCentimeters;
                break;

            case "ft":
            case "'":
            case "f":
                factor = 30.48;
                break;

            case "yd":
            case "y":
                factor = 91.44;
                break;

            default:
                factor = 0;
                return false;
        }

        return true;
    }
}
