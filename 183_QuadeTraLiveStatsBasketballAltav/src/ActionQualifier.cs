/*
 * Declares ten qualifier values; their integers follow declaration order, Block being zero and
 * Double nine.
 */
using System;

namespace QuadeTra.LiveStats.Basketball.Altavel.Domain
{
    public enum ActionQualifier
    {
        Block,
        Charge,
        OffTheBall,
        Shooting,
        ClearPath,
        LooseBall,
        Blocking,
        Defensive,
        DelayOfGame,
        Double
    }
}
