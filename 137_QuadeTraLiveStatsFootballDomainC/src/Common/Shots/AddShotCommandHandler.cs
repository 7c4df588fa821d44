/*
 * Records a team's shot on the fixture, either linked to an earlier game action or standalone;
 * both paths change possession to the shooting team before the shot is added.
 */
using QuadeTra.LiveStats.Domain;
using QuadeTra.LiveStats.Football.Domain.CommandHandlers.Validation.Actions.Shots;
using QuadeTra.LiveStats.Football.Domain.Commands.Actions.Shots;

namespace QuadeTra.LiveStats.Football.Domain.CommandHandlers.Common.Shots;

/// <summary>
/// Handles 'Add Shot' commands submitted from the UI.
/// </summary>
internal class AddShotCommandHandler : FootballCommandHandlerBase<AddShotCommand>
{
    /// <summary>
    /// Initializes a new instance of the AddShotCommandHandler class.
    /// </summary>
    /// <param name="repository">The fixture repository.</param>
    public AddShotCommandHandler(IAggregateRepository<Fixture, string> repository) : base(repository, new AddShotCommandValidation())
    {
    }

    protected override void Execute(AddShotCommand command, Fixture fixture)
    {
        // With a CausedByActionId, the referenced action is taken first, possession moves with a
        // null location, and the shot is then tied to that same action id.
        if (command.CausedByActionId != null)
        {
            fixture.TakeGameActionWithoutLocation(command.CausedByActionId.Value, command.GameTime, command.TimeStampUtc);
            fixture.ChangeBallPossessionAndLocation(command.GameTime, command.TimeStampUtc, command.TeamId, null);
            fixture.AddShotFromAction(command.GameTime, command.TimeStampUtc, command.TeamId, command.CausedByActionId.Value);
        }
        else
        {
            // A standalone shot only changes which team has possession, with no location step.
            fixture.ChangeBallPossession(command.GameTime, command.TimeStampUtc, command.TeamId);
            fixture.AddShot(command.GameTime, command.TimeStampUtc, command.TeamId);
        }
    }
}
