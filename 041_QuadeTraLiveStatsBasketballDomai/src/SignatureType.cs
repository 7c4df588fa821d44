/*
 * Who signs: the officials first, then the protest and coach signatures for each team, with Team1
 * before Team2 in each pair. Values are serialized by member name.
 */
using System.Runtime.Serialization;

namespace QuadeTra.LiveStats.Basketball.Domain.Commands;

[DataContract]
public enum SignatureType
{
    [EnumMember] Scorer,
    [EnumMember] AssistantScorer,
    [EnumMember] Timer,
    [EnumMember] ShotClockOperator,
    [EnumMember] Umpire1,
    [EnumMember] Umpire2,
    [EnumMember] CrewChief,
    [EnumMember] Team1Protest,
    [EnumMember] Team2Protest,
    [EnumMember] Team1Coach,
    [EnumMember] Team2Coach
}
