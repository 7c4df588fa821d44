using System.Runtime.Serialization;

namespace QuadeTra.LiveStats.Basketball.Domain.Commands.MatchStateControl;

/// <summary>
/// Command to edit Early-Finished state of the match reason
/// ClockTime is used to find the original event by ClockTime+state combination
/// </summary>
[DataContract]
public sealed class EditEarlyFinishedMatchCommand : FibaCommand
{
    /// <summary>
    /// ClockTime of the event to edit
    /// </summary>
    [DataMember(IsRequired = true, Name = "clockTime")]
    public required ClockTime ClockTime { get; set; }

    /// <summary>
    /// Edit reason
    /// </summary>
    [DataMember(IsRequired = true, Name = "reason")]
    public required string Reason { get; set; }

    /// <summary>
    /// Edit command used to edit match finished early event
    /// </summary>
    /// <param name="commandId"></param>
    /// <param name="correlationId"></param>
    /// <param name="fixtureId"></param>
    public EditEarlyFinishedMatchCommand(Guid commandId, Guid correlationId, string fixtureId) :
        base(commandId, correlationId, fixtureId)
    {
    }
}
