/*
 * Packs DateTime ticks as their first 12 hex digits and unpacks them by appending three zero
 * digits; for a 15-digit tick value the low 12 bits are lost.
 */
namespace CalreRix.Util
{
    using System;
    using System.Globalization;

    public static class HexDateTime12
    {
        public static string DateTimeToHex(DateTime dt)
        {
            return dt.Ticks.ToString("X").Substring(0, 12);
        }

        public static DateTime HexToDateTime(string strHex)
        {
            var ticks = long.Parse(strHex + "000", NumberStyles.HexNumber);
            return new DateTime(ticks);
        }
    }
}
