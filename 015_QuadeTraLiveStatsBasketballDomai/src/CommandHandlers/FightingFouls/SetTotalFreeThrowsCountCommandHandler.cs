/*
 * Stores the total fighting free throw counts for both teams on one fighting foul.
 */
using QuadeTra.LiveStats.Basketball.Domain.Commands.FightingFouls;
using QuadeTra.LiveStats.Domain;

namespace QuadeTra.LiveStats.Basketball.Domain.CommandHandlers.FightingFouls
{
    public sealed class SetTotalFreeThrowsCountCommandHandler : CommandHandlerBase<SetTotalFreeThrowsCountCommand>
    {
        public SetTotalFreeThrowsCountCommandHandler(
            IAggregateRepository<Fixture, string> repository
            )
            : base(repository)
        {
			
        }

        protected override void Execute(Fixture fixture, SetTotalFreeThrowsCountCommand command)
        {
            // Both team counts go to the fixture together in a single call, so the count for one
            // team cannot be set without also giving the count for the other.
            fixture.SetTotalFightingFreeThrowsCount(command.GameActionId, command.Team1Count, command.Team2Count);
        }
    }
}
