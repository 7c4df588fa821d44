/*
 * In-game command that opens a shot for a required team and implements ICausable through an
 * optional causing action id.
 */
using System.Runtime.Serialization;
using QuadeTra.LiveStats.Football.Domain.Events;

namespace QuadeTra.LiveStats.Football.Domain.Commands.Actions.Shots;

[DataContract]
public class AddShotCommand : InGameCommandBase, ICausable
{
    [DataMember(Name = "teamId", IsRequired = true)]
    public TeamId TeamId { get; set; }

    /// <summary>
    /// Nullable and optional, so input without it yields null.
    /// </summary>
    [DataMember(Name = "causedByActionId", IsRequired = false)]
    public int? CausedByActionId { get; set; }
}
