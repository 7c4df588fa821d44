/*
 * Byte-sized penalty flags with values 1, 2, 8 and 64, which can be combined.
 */
using System;

namespace QuadeTra.LiveStats.IceHockey.Compatibility.Aggregators.Penalties
{
    [Flags]
    public enum PenaltyFlag:byte
    {
        None = 0,
        Major = 1 << 0,
        Minor = 1 << 1,
        GameMisconduct = 1 << 3,
        StartsPowerPlay = 1 << 6
    }
}
