/*
 * Inserts a shot at a chosen position among existing actions through the shared insert flow, which
 * flags the new shot when the command asks. DoExecute returns the int from Fixture.InsertShot for
 * that purpose, and the validation is injected through the constructor.
 */
using QuadeTra.LiveStats.Core.Attributes;
using QuadeTra.LiveStats.Domain;
using QuadeTra.LiveStats.Football.Domain.CommandHandlers.Common;
using QuadeTra.LiveStats.Football.Domain.CommandHandlers.Validation;
using QuadeTra.LiveStats.Football.Domain.Commands.Actions.Shots;


namespace QuadeTra.LiveStats.Football.Domain.CommandHandlers.Football.Shots;


public class InsertShotCommandHandler : InsertGameActionCommandHandlerBase<InsertShotCommand>
{
    public InsertShotCommandHandler(IAggregateRepository<Fixture, string> repository, ICommandValidation<InsertShotCommand> validation) : base(repository, validation)
    {
    }

    /// <summary>
    /// The status attribute is on DoExecute, not on Execute, which the insert base seals.
    /// </summary>
    [ValidateFixtureStatus(AllowedStatus.InProgress)]
    protected override int DoExecute(InsertShotCommand command, Fixture fixture)
    {
        var action = command.GameAction;

        // The relative position, location within section and pitch location are translated, while
        // the outcome, zone and both save flags pass unchanged.
        return fixture.InsertShot(
            CommandTranslator.Translate(command.GameActionRelativePosition),
            command.TimeStampUtc,
            action.GameTime,
            action.TeamId,
            action.PlayerId,
            action.Outcome,
            action.ShotOutcomeZone,
            CommandTranslator.Translate(action.LocationWithinSection),
            CommandTranslator.Translate(action.PitchLocation),
            action.WasSaved,
            action.IsTeamSave);
    }
}
