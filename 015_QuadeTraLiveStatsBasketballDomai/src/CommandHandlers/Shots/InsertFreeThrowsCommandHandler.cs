using QuadeTra.LiveStats.Basketball.Domain.Commands.Shots;
using QuadeTra.LiveStats.Basketball.Domain.Translators;
using QuadeTra.LiveStats.Domain;
using System;

namespace QuadeTra.LiveStats.Basketball.Domain.CommandHandlers.Shots
{
    /// <summary>
    /// Handler for InsertFreeThrowsCommand.
    /// </summary>
    public sealed class InsertFreeThrowsCommandHandler : CommandHandlerBase<InsertFreeThrowsCommand>
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="InsertFreeThrowsCommandHandler"/> class.
        /// </summary>
        /// <param name="repository">The repository.</param>
        public InsertFreeThrowsCommandHandler(IAggregateRepository<Fixture, String> repository)
            : base(repository)
        {
        }

        /// <summary>
        /// Executes the logic specific to the command.
        /// </summary>
        /// <param name="fixture">The fixture.</param>
        /// <param name="command">The command.</param>
        protected override void Execute(Fixture fixture, InsertFreeThrowsCommand command)
        {
            // Inserts free throws for a foul at a position, with the insert time translated using
            // the fixture's game rules and the correlation id passed through.
            fixture.InsertFreeThrows(CommandModelTranslator.Translate(command.Position), command.FoulId, CommandModelTranslator.Translate(command.InsertTime, fixture.GameRules),
                CommandModelTranslator.Translate(command.TeamId), command.PlayerId, command.FreeThrows, command.IsFastBreak, CommandModelTranslator.Translate(command.ReboundTeamId), command.ReboundPlayerId,
                CommandModelTranslator.Translate(command.ReboundTime), command.AssistPlayerId, command.CorrelationId, command.IsDeadBallRebound, 
                CommandModelTranslator.Translate(command.AwardedFreeThrows));
        }
    }
}
