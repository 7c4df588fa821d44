using System;
using System.Runtime.Serialization;
using QuadeTra.LiveStats.Core.DataContracts.Commands;

namespace QuadeTra.LiveStats.Basketball.Domain.Commands;

// Every concrete command that may be serialized through the base type must be listed here, or
// deserializing it as FibaCommand fails. Many command types in these files are not listed, such as
// the edit, insert, fighting and foul-on commands. They deserialize only when the exact type is
// known.
[KnownType(typeof(StartFixtureCommand))]
[KnownType(typeof(StartInteractiveFixtureCommand))]
[KnownType(typeof(AttachToLiveClockingDeviceCommand))]
[KnownType(typeof(SetTeamAdvantageCommand))]
[KnownType(typeof(ChangePossessionArrowCommand))]
[KnownType(typeof(ChangeToMeasuredShooterCommand))]
[KnownType(typeof(RegisterFreeThrowCommand))]
[KnownType(typeof(RegisterCompensationFreeThrowCommand))]
[KnownType(typeof(RegisterCompensationFoulCommand))]
[KnownType(typeof(AssignOnCourtPositionCommand))]
[KnownType(typeof(RegisterFieldGoalAttemptCommand))]
[KnownType(typeof(RegisterFoulCommand))]
[KnownType(typeof(AllocateFoulCommand))]
[KnownType(typeof(RegisterBasketCommand))]
[KnownType(typeof(AwardFoulWithFreeThrowsCommand))]
[KnownType(typeof(RegisterTeamTimeoutCommand))]
[KnownType(typeof(RegisterMediaTimeoutCommand))]
[KnownType(typeof(RegisterOfficialTimeoutCommand))]
[KnownType(typeof(StartTimeoutCommand))]
[KnownType(typeof(StopTimeoutCommand))]
[KnownType(typeof(StartClockCommand))]
[KnownType(typeof(StopClockCommand))]
[KnownType(typeof(AdjustClockCommand))]
[KnownType(typeof(EditActionWithFreeThrowCommand))]
[KnownType(typeof(EditScoreCommand))]
[KnownType(typeof(EndInteractiveFixtureCommand))]
[KnownType(typeof(EndPeriodCommand))]
[KnownType(typeof(EndPossessionCommand))]
[KnownType(typeof(InterruptTimeoutCommand))]
[KnownType(typeof(RateLimitedActionCommand))]
[KnownType(typeof(ResumeTimeoutCommand))]
[KnownType(typeof(SignSheetCommand))]
[KnownType(typeof(SignAllSheetCommand))]
[KnownType(typeof(StartPeriodCommand))]
[KnownType(typeof(StartPossessionCommand))]
[KnownType(typeof(ReplaceCodedGameInCommand))]
public abstract class FibaCommand : GameCommand
{
    // Parameterless constructor used by serializers.
    protected FibaCommand()
    {
    }

    protected FibaCommand(Guid commandId, Guid correlationId, string fixtureId) : base(commandId, correlationId, fixtureId)
    {
    }

    // Sets RelativeClockTime, which comes from the base type, after the base constructor has run.
    protected FibaCommand(Guid commandId, Guid correlationId, string fixtureId, ClockTime relativeClockTime) : base(commandId, correlationId, fixtureId)
    {
        RelativeClockTime = relativeClockTime;
    }
}
