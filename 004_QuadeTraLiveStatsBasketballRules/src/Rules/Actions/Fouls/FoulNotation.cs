/*
 * Marks on a foul as bit flags that combine with bitwise OR; each named member is its own power of
 * two, so Personal | Circled is 3, and tests use bitwise AND or HasFlag.
 */
using System;
using System.Runtime.Serialization;

namespace QuadeTra.LiveStats.Basketball.Rulesets.Rules.Actions.Fouls
{
    [DataContract]
    [Flags]
    public enum FoulNotation
    {
        /// <summary>
        /// None sets no bits, so HasFlag(None) is true for any value.
        /// </summary>
        [EnumMember]
        None = 0,
        [EnumMember]
        Circled = 1,
        [EnumMember]
        Personal = 2,
        [EnumMember]
        Technical = 4,
        [EnumMember]
        Unsportsmanlike = 8,
        [EnumMember]
        Disqualifying = 16,
        [EnumMember]
        Bench = 32,
        [EnumMember]
        Coach = 64,
        [EnumMember]
        GameDisqualification = 128,
        [EnumMember]
        FightingDisqualification = 256,
        [EnumMember]
        Disruptive = 512,
        [EnumMember]
        Flagrant = 1024,
        [EnumMember]
        BenchDisqualifying = 2048
    }
}
