/*
 * Sets the scorer team and player on an existing goal, found by its game action id.
 */
using QuadeTra.LiveStats.Domain;
using QuadeTra.LiveStats.Football.Domain.CommandHandlers.Validation;
using QuadeTra.LiveStats.Football.Domain.Commands.Actions.Goals;
using QuadeTra.LiveStats.Football.Domain.Events;

namespace QuadeTra.LiveStats.Football.Domain.CommandHandlers.Common.Goals
{
    internal class AllocateGoalToPlayerCommandHandler : FootballCommandHandlerBase<AllocateGoalToPlayerCommand>
    {
        /// <summary>
        /// The validation is injected through the constructor, as in AddSecondAssistCommandHandler,
        /// not created here.
        /// </summary>
        public AllocateGoalToPlayerCommandHandler(IAggregateRepository<Fixture, string> repository, ICommandValidation<AllocateGoalToPlayerCommand> validation)
        : base(repository, validation)
        {
        }

        protected override void Execute(AllocateGoalToPlayerCommand command, Fixture fixture)
        {
            // The scorer team and player ids are passed through as given.
            fixture.AllocateGoalToPlayer(command.GameActionId, command.ScorerTeamId, command.ScorerPlayerId);
        }
    }
}
