/*
 * Whether a sanction targets the whole team or a single player.
 */
using System.Runtime.Serialization;

namespace QuadeTra.eScoresheet.Volleyball.UiAggregation.Games.Models.ActionLogging;

[DataContract]
public enum SanctionFor
{
    [EnumMember(Value = "team")] Team,

    [EnumMember(Value = "player")] Player,
}
