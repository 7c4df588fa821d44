/*
 * In-game command that opens a penalty for a required team and also implements ICausable. It can
 * optionally link back to the action that caused it.
 */
using System.Runtime.Serialization;
using QuadeTra.LiveStats.Football.Domain.Events;

namespace QuadeTra.LiveStats.Football.Domain.Commands.Actions.Penalties;

[DataContract]
public class AddPenaltyCommand : InGameCommandBase, ICausable
{
    [DataMember(Name = "teamId", IsRequired = true)]
    public TeamId TeamId { get; set; }

    /// <summary>
    /// Nullable and optional, so input without it yields null.
    /// </summary>
    [DataMember(Name = "causedByActionId", IsRequired = false)]
    public int? CausedByActionId { get; set; }

    /// <summary>
    /// Optional link to a VAR review; it is null when the member is absent.
    /// </summary>
    [DataMember(Name = "startedBecauseOfVarId", IsRequired = false)]
    public int? StartedBecauseOfVarId { get; set; }
}
