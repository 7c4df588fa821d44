/*
 * In-game command that lists, for each team, one required goalkeeper id and a required array of
 * player ids. It has the same shape as PenaltyShootoutPlayersChangeAction, but its arrays are
 * named for players rather than takers.
 */
using System.Runtime.Serialization;

namespace QuadeTra.LiveStats.Football.Domain.Commands.Actions.Substitutions;

[DataContract]
public class WaveSubstitutionCommand : InGameCommandBase
{
    [DataMember(IsRequired = true, Name = "teamOneGoalKeeper")]
    public int TeamOneGoalKeeper { get; set; }

    [DataMember(IsRequired = true, Name = "teamTwoGoalKeeper")]
    public int TeamTwoGoalKeeper { get; set; }

    /// <summary>
    /// Only presence is required, so an empty array still deserializes.
    /// </summary>
    [DataMember(IsRequired = true, Name = "teamOnePlayers")]
    public int[] TeamOnePlayers { get; set; }

    [DataMember(IsRequired = true, Name = "teamTwoPlayers")]
    public int[] TeamTwoPlayers { get; set; }
}
