/*
 * Records that a game action was taken. Execute passes the action id, the game time it was taken,
 * the ball landing location converted by CommandTranslator.Translate, and the UTC timestamp to
 * Fixture.TakeGameAction. The base class receives a GameActionTakenCommandValidation.
 */
using QuadeTra.LiveStats.Domain;
using QuadeTra.LiveStats.Football.Domain.CommandHandlers.Validation.Actions;
using QuadeTra.LiveStats.Football.Domain.Commands.Actions;

namespace QuadeTra.LiveStats.Football.Domain.CommandHandlers.Common
{
    internal class GameActionTakenCommandHandler : FootballCommandHandlerBase<GameActionTakenCommand>
    {
        public GameActionTakenCommandHandler(IAggregateRepository<Fixture, string> repository)
            : base(repository, new GameActionTakenCommandValidation())
        {
        }

        protected override void Execute(GameActionTakenCommand command, Fixture fixture)
        {
            fixture.TakeGameAction(command.GameActionId, command.TakenGameTime, CommandTranslator.Translate(command.BallLandingLocation), command.TimeStampUtc);
        }
    }
}
