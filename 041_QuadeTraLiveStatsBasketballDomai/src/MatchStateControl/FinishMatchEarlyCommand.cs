using System.Runtime.Serialization;

namespace QuadeTra.LiveStats.Basketball.Domain.Commands.MatchStateControl;

/// <summary>
/// 
/// The command specifies spectator count and flagged actions count, which has to be provided by client.
/// Flagged actions can not be calculated by the server, because of the way events archive is implemented - the events are stored
/// by external client library that can check for action flags but the server has no such functionality, just the data stored in the event.
/// </summary>
[DataContract]
public sealed class FinishMatchEarlyCommand : FibaCommand
{
    /// <summary>
    /// The required members have to be supplied by an object initializer, because the constructor
    /// sets only the base ids.
    /// </summary>
    [DataMember(IsRequired = true, Name = "clockTime")]
    public required ClockTime ClockTime { get; set; }

    [DataMember(IsRequired = true, Name = "reason")]
    public required string Reason { get; set; }

    [DataMember(IsRequired = true, Name = "spectatorsCount")]
    public required int SpectatorsCount { get; set; }

    [DataMember(IsRequired = true, Name = "flaggedActionsCount")]
    public required int FlaggedActionsCount { get; set; }

    public FinishMatchEarlyCommand(Guid commandId, Guid correlationId, string fixtureId) :
        base(commandId, correlationId, fixtureId)
    {
    }
}
