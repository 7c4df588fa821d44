using System.Runtime.Serialization;

namespace QuadeTra.LiveStats.Basketball.Domain.Commands.PeriodControl;
/// <summary>
/// Remove future state changes before and at the given time.
/// ActualTimeUtc - is a precise current time that was sent by the client, not the time that state has changed on the server.
/// This command is not intended for general use and should be limited to developer/admin only due to the fact it allows to
/// bypass FIBA rules that specify periods to always end without delay.
/// Typical use case is when coach real-time clock is going to continue past the period end requirements that rules insist on
/// and period end has been already processed (event committed, broadcast-printed) so one needs to remove the event tha transitioned
/// state to effectively revert this action.
/// </summary>
[DataContract]
public sealed class DeleteCurrentPeriodTransitionCommand : FibaCommand
{
    /// <summary>
    /// The required members have to be set by an object initializer, because the constructor sets
    /// only the base ids.
    /// </summary>
    [DataMember(IsRequired = true, Name = "actualTimeUtc")]
    public required DateTime ActualTimeUtc { get; set; }

    /// <summary>
    /// These two flags choose which kinds of pending transition are removed.
    /// </summary>
    [DataMember(IsRequired = true, Name = "includeEndedToPendingDeletion")]
    public required bool IncludeEndedToPendingDeletion { get; set; }

    [DataMember(IsRequired = true, Name = "includePendingToStartedDeletion")]
    public required bool IncludePendingToStartedDeletion { get; set; }

    public DeleteCurrentPeriodTransitionCommand(Guid commandId, Guid correlationId, string fixtureId) :
        base(commandId, correlationId, fixtureId)
    {
    }
}
