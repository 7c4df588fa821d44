/*
 * Why a game ended, serialized as camelCase strings. The numbers follow declaration order.
 */
using System.Runtime.Serialization;

namespace QuadeTra.eScoresheet.Volleyball.UiAggregation.Games.Models;

[DataContract]
public enum ReasonOfEnding
{
    [EnumMember(Value = "regularEnd")] RegularEnd,

    [EnumMember(Value = "forfeit")] Forfeit,

    [EnumMember(Value = "incompleteTeam")] IncompleteTeam,

    [EnumMember(Value = "interrupted")] Interrupted
}
