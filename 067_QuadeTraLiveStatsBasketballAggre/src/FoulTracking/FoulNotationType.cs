/*
 * Bit flags for a foul notation, so several kinds can be combined in one value. Unknown is 0,
 * meaning no flag is set.
 */
using System;

namespace QuadeTra.LiveStats.Basketball.Aggregators.Common.FoulTracking;

[Flags]
public enum FoulNotationType
{
    Unknown = 0,
    Circled = 1 << 0,
    Personal = 1 << 1,
    Technical = 1 << 2,
    Unsportsmanlike = 1 << 3,
    Disqualifying = 1 << 4,
    Bench = 1 << 5,
    Coach = 1 << 6,
    GameDisqualification = 1 << 7,
    Fighting = 1 << 8,
    Disruptive = 1 << 9,
    Flagrant = 1 << 10,
    BenchDisqualifying = 1 << 11
}
