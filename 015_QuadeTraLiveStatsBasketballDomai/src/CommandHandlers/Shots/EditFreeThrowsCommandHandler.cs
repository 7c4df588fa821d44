/*
 * Edits a recorded set of free throws, identified by its foul. It then applies a review flag to
 * the set, but only when the command states one.
 */
using QuadeTra.LiveStats.Basketball.Domain.Commands.Shots;
using QuadeTra.LiveStats.Basketball.Domain.Translators;
using QuadeTra.LiveStats.Domain;

namespace QuadeTra.LiveStats.Basketball.Domain.CommandHandlers.Shots
{
    public sealed class EditFreeThrowsCommandHandler : CommandHandlerBase<EditFreeThrowsCommand>
    {
        public EditFreeThrowsCommandHandler(IAggregateRepository<Fixture, string> repository)
            : base(repository)
        {
        }

        protected override void Execute(Fixture fixture, EditFreeThrowsCommand command)
        {
            // The argument order must match EditFreeThrows: rebound team, player and dead-ball
            // flag come before rebound time, then the assist player, set id and translated awarded
            // count.
            fixture.EditFreeThrows(
                command.FoulId,
                CommandModelTranslator.Translate(command.ClockTime),
                CommandModelTranslator.Translate(command.TeamId),
                command.PlayerId,
                command.FreeThrows,
                command.IsFastBreak,
                CommandModelTranslator.Translate(command.ReboundTeamId),
                command.ReboundPlayerId,
                command.IsDeadBallRebound,
                CommandModelTranslator.Translate(command.ReboundTime),
                command.AssistPlayerId,
                command.SetId,
                CommandModelTranslator.Translate(command.AwardedFreeThrows));

            // A null IsFlaggedForReview skips the flag call, so the flag is left as it was. True
            // or false is applied to the set that SetId names.
            if (command.IsFlaggedForReview.HasValue)
            {
                fixture.HandleFreeThrowsUserFlag(command.SetId, command.IsFlaggedForReview.Value);
            }
        }
    }
}
