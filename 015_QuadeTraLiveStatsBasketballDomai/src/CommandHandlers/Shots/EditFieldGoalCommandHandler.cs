/*
 * Edits an existing field goal through the edit-game-action base. That base calls
 * ExecuteEditGameAction instead of Execute.
 */
using QuadeTra.LiveStats.Basketball.Domain.Commands.Shots;
using QuadeTra.LiveStats.Basketball.Domain.Translators;
using QuadeTra.LiveStats.Domain;
using System;

namespace QuadeTra.LiveStats.Basketball.Domain.CommandHandlers.Shots
{
    /// <summary>
    /// Handler for EditFieldGoalCommand
    /// </summary>
    public sealed class EditFieldGoalCommandHandler : EditGameActionCommandHandlerBase<EditFieldGoalCommand>
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="EditFieldGoalCommandHandler"/> class.
        /// </summary>
        /// <param name="repository">The repository.</param>
        public EditFieldGoalCommandHandler(
            IAggregateRepository<Fixture, String> repository)
            : base(repository)
        {
        }

        protected override void ExecuteEditGameAction(Fixture fixture, EditFieldGoalCommand command)
        {
            // Each command enum or time value goes through CommandModelTranslator before reaching
            // the fixture. This covers the clock, team, location, shot type, rebound time and
            // rebound team. The player ids and flags are passed as they are, and the rebound
            // fields keep whatever the command holds.
            fixture.EditFieldGoal(command.GameActionId, CommandModelTranslator.Translate(command.ClockTime), CommandModelTranslator.Translate(command.TeamId), 
                command.PlayerId, CommandModelTranslator.Translate(command.Location), command.Succeeded, CommandModelTranslator.Translate(command.ShotType), command.IsFastBreak, 
                command.AssistPlayerId, command.BlockPlayerId, 
                CommandModelTranslator.Translate(command.ReboundTime), CommandModelTranslator.Translate(command.ReboundTeamId), command.ReboundPlayerId, command.IsDeadBallRebound);
        }
    }
}
