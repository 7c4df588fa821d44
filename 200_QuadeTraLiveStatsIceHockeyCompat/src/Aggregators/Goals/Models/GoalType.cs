/*
 * Byte-sized goal flags, one bit per member; EventStrength is 0 and so means no bit is set.
 */
using System;

namespace QuadeTra.LiveStats.IceHockey.Compatibility.Aggregators.Goals.Models
{
    [Flags]
    public enum GoalType:byte
    {
        EventStrength = 0,
        PowerPlay = 1 << 0,
        ShortHanded = 1 << 1,
        ExtraAttacker = 1 << 2,
        EmptyNet = 1 << 3,
        GameTying = 1 << 4,
        FirstMatch = 1 << 5,
        GameWinning = 1 << 6
    }
}
