/*
 * Carries one required PenaltyShootoutPlayersChangeAction, which holds the goalkeeper and taker
 * lists for both teams.
 */
using System.Runtime.Serialization;

namespace QuadeTra.LiveStats.Football.Domain.Commands.Actions.PenaltyShootouts;

[DataContract]
public class ChangePlayersForPenaltyShootoutCommand : FootballCommandBase
{
    /// <summary>
    /// Required, so input without this member fails deserialization.
    /// </summary>
    [DataMember(Name = "penaltyShootoutPlayersChangeAction", IsRequired = true)]
    public PenaltyShootoutPlayersChangeAction PenaltyShootoutPlayersChangeAction { get; set; }
}
