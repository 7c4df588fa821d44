/*
 * Groups shared constants; the prematch timeout is a fixed ten-second span.
 */
using System;

namespace QuadeTra.LiveStats.Basketball.DataTransfer
{
    public static class Constants
    {
        public static class Prematch
        {
            public static TimeSpan Timeout => TimeSpan.FromSeconds(10);
        }
    }
}
