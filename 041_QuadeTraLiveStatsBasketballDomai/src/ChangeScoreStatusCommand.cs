using QuadeTra.LiveStats.Basketball.DataContracts;
using System;

namespace QuadeTra.LiveStats.Basketball.Domain.Commands;

/// <summary>
/// Pairs a clock reading with a score status DTO. Unlike its siblings it carries no data-contract
/// attributes of its own, and both members are set only through the constructor or the setters.
/// </summary>
public class ChangeScoreStatusCommand : AltavelCommand
{
    public ClockTime ClockTime { get; set; }

    public ScoreStatusDto ScoreStatus { get; set; }

    public ChangeScoreStatusCommand()
    {
    }

    public ChangeScoreStatusCommand(Guid commandId,
        Guid correlationId,
        string fixtureId,
        ClockTime clockTime,
        ScoreStatusDto scoreStatus) : base(commandId, correlationId, fixtureId)
    {
        ClockTime = clockTime;
        ScoreStatus = scoreStatus;
    }
}
