/*
 * Command that starts a shootout kick for a required team and a required player. Unlike
 * AddPenaltyCommand, it derives from FootballCommandBase, not InGameCommandBase.
 */
using System.Runtime.Serialization;
using QuadeTra.LiveStats.Football.Domain.Events;

namespace QuadeTra.LiveStats.Football.Domain.Commands.Actions.PenaltyShootouts;

[DataContract]
public class AddPenaltyShootoutCommand : FootballCommandBase
{
    [DataMember(Name = "teamId", IsRequired = true)]
    public TeamId TeamId { get; set; }

    [DataMember(Name = "playerId", IsRequired = true)]
    public int PlayerId { get; set; }

    /// <summary>
    /// Optional link to a VAR review; it is null when absent.
    /// </summary>
    [DataMember(Name = "startedBecauseOfVarId", IsRequired = false)]
    public int? StartedBecauseOfVarId { get; set; }
}
