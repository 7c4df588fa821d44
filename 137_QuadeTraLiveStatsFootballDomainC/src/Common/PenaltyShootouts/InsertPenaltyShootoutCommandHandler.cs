/*
 * Inserts a penalty shootout kick at a chosen place among the fixture's existing actions. The
 * insert-handler base calls DoExecute, which returns whatever value InsertPenaltyShootout gives
 * back.
 */
using QuadeTra.LiveStats.Domain;
using QuadeTra.LiveStats.Football.Domain.CommandHandlers.Validation.Actions.PenaltyShootouts;
using QuadeTra.LiveStats.Football.Domain.Commands.Actions.PenaltyShootouts;
using QuadeTra.LiveStats.Football.Domain.Events.Penalties;

namespace QuadeTra.LiveStats.Football.Domain.CommandHandlers.Common.PenaltyShootouts;

public class InsertPenaltyShootoutCommandHandler : InsertGameActionCommandHandlerBase<InsertPenaltyShootoutCommand>
{
    public InsertPenaltyShootoutCommandHandler(IAggregateRepository<Fixture, string> repository)
        : base(repository, new InsertPenaltyShootoutCommandValidation())
    {
    }

    /// <summary>
    /// The returned int comes straight from the fixture's insert and goes back to the base handler.
    /// </summary>
    protected override int DoExecute(InsertPenaltyShootoutCommand command, Fixture fixture)
    {
        var gameAction = command.GameAction;
        // A scored kick is always stored with wasSaved false, the same rule the edit handler
        // applies.
        var wasSaved = gameAction.Outcome == PenaltyOutcome.Goal
            ? false
            : gameAction.WasSaved;

        // Two values are translated by CommandTranslator: the position within the section and the
        // command's relative position among the actions. A missing VAR part yields null outcome
        // and reason. As with editing, a Goal with WasSaved true is stored with false.
        return fixture.InsertPenaltyShootout(
            command.TimeStampUtc, 
            gameAction.TeamId,
            gameAction.PlayerId, 
            gameAction.Outcome,
            gameAction.Section, 
            CommandTranslator.Translate(gameAction.LocationWithinSection), 
            wasSaved,
            gameAction.RetakesCount,
            gameAction.Description, 
            CommandTranslator.Translate(command.GameActionRelativePosition),
            gameAction.Var?.Outcome,
            gameAction.Var?.Reason);
    }
}
