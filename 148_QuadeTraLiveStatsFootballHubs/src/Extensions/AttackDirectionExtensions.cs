/*
 * Swaps the two attack directions and keeps Undefined as it is. Any other enum value throws
 * ArgumentOutOfRangeException rather than being passed through.
 */
using System;
using QuadeTra.LiveStats.Football.Hubs.Games.Models;

namespace QuadeTra.LiveStats.Football.Hubs.Extensions;

internal static class AttackDirectionExtensions
{
    public static AttackDirection Opposite(this AttackDirection attackDirection)
    {
        switch (attackDirection)
        {
            case AttackDirection.Undefined: return AttackDirection.Undefined;
            case AttackDirection.ToRight: return AttackDirection.ToLeft;
            case AttackDirection.ToLeft: return AttackDirection.ToRight;
            // Reached only for values outside the three named members, for example a cast integer.
            default: throw new ArgumentOutOfRangeException(nameof(attackDirection), attackDirection, null);
        }
    }
}
