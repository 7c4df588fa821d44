/*
 * Converts a DateTime to Unix epoch milliseconds through DateTimeOffset, which reads Local or
 * Unspecified values as local time.
 */
using System;
using System.Security.Cryptography;
using QuadeTra.LiveStats.LocalStorage;

namespace QuadeTra.LiveStats.DataPlatform.Extensions
{
    public static class DateTimeExtensions
    {
        public static long ToUnixTimeMilliseconds(this DateTime value)
        {
            return ((DateTimeOffset)value).ToUnixTimeMilliseconds();
        }
    }

}
