/*
 * Inserts a field goal at a chosen position in the action list. Succeeded decides whether a made
 * or a missed shot is inserted. Both paths translate the position, the insert time (against the
 * fixture's game rules), the team, the location and the shot type.
 */
using QuadeTra.LiveStats.Basketball.Domain.Commands.Shots;
using QuadeTra.LiveStats.Basketball.Domain.Translators;
using QuadeTra.LiveStats.Domain;

namespace QuadeTra.LiveStats.Basketball.Domain.CommandHandlers.Shots
{
    public sealed class InsertFieldGoalCommandHandler : CommandHandlerBase<InsertFieldGoalCommand>
    {
        public InsertFieldGoalCommandHandler(IAggregateRepository<Fixture, string> repository)
            : base(repository)
        {
        }

        protected override void Execute(Fixture fixture, InsertFieldGoalCommand command)
        {
            // A made shot carries the fast-break flag and an optional assister. A missed shot
            // instead carries the blocker and the rebound details.
            if (command.Succeeded)
            {
                fixture.InsertFieldGoalMade(CommandModelTranslator.Translate(command.Position),
                    CommandModelTranslator.Translate(command.InsertTime, fixture.GameRules), CommandModelTranslator.Translate(command.TeamId), command.PlayerId, CommandModelTranslator.Translate(command.Location),
                    CommandModelTranslator.Translate(command.ShotType), command.IsFastBreak, command.AssistPlayerId);
            }
            else
            {
                // PlayerId.Value requires a player on a missed shot. If PlayerId is null, it
                // throws InvalidOperationException before the fixture is touched. The made path
                // passes PlayerId as it is.
                fixture.InsertFieldGoalMissed(CommandModelTranslator.Translate(command.Position),
                    CommandModelTranslator.Translate(command.InsertTime, fixture.GameRules), CommandModelTranslator.Translate(command.TeamId), command.PlayerId.Value, CommandModelTranslator.Translate(command.Location),
                    CommandModelTranslator.Translate(command.ShotType), command.BlockPlayerId, CommandModelTranslator.Translate(command.ReboundTime), CommandModelTranslator.Translate(command.ReboundTeamId), command.ReboundPlayerId, command.IsDeadBallRebound);
            }
        }
    }
}
