/*
 * Replaces the lists of penalty takers and the goalkeepers of both teams for the shootout. The
 * command's players-change action is unpacked into per-team values for the fixture.
 */
using QuadeTra.LiveStats.Domain;
using QuadeTra.LiveStats.Football.Domain.CommandHandlers.Validation;
using QuadeTra.LiveStats.Football.Domain.Commands.Actions.PenaltyShootouts;

namespace QuadeTra.LiveStats.Football.Domain.CommandHandlers.Common.PenaltyShootouts
{
    public class ChangePlayersForPenaltyShootoutCommandHandler : FootballCommandHandlerBase<ChangePlayersForPenaltyShootoutCommand>
    {
        /// <summary>
        /// Unlike most handlers shown here, this one takes its validation as a constructor argument
        /// instead of building it. Whoever creates the handler decides which rules apply.
        /// </summary>
        public ChangePlayersForPenaltyShootoutCommandHandler(
            IAggregateRepository<Fixture, string> repository,
            ICommandValidation<ChangePlayersForPenaltyShootoutCommand> commandValidation)
            : base(repository, commandValidation)
        {
        }

        protected override void Execute(ChangePlayersForPenaltyShootoutCommand command, Fixture fixture)
        {
            // The nested action supplies four values: team one's takers and goalkeeper, then team
            // two's. The command's timestamp goes last. Swapping the team arguments would assign
            // the lists to the wrong side.
            fixture.ChangePlayersForPenaltyShootout(
                command.PenaltyShootoutPlayersChangeAction.TeamOneTakers,
                command.PenaltyShootoutPlayersChangeAction.TeamOneGoalkeeper,
                command.PenaltyShootoutPlayersChangeAction.TeamTwoTakers,
                command.PenaltyShootoutPlayersChangeAction.TeamTwoGoalkeeper,
                command.TimeStampUtc);
        }
    }
}
