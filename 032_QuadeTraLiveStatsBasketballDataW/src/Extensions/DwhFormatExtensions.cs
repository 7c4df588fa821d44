/*
 * Formats a TimeSpan as two-digit minutes, seconds and hundredths joined by colons.
 */
using System;

namespace QuadeTra.LiveStats.Basketball.DataWarehouse.Extensions
{
    internal static class DwhFormatExtensions
    {
        /// <summary>
        /// Hours are not part of the pattern, so 1:02:05.5 and 0:02:05.5 both give "02:05:50".
        /// </summary>
        public static string ToDwhGameTime(this TimeSpan timeSpan) => timeSpan.ToString("mm\\:ss\\:ff");
    }
}
