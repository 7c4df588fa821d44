/*
 * Confirms one game action looked up by id on the fixture. For a fighting foul, it first asks the
 * fixture to create the fighting free throws and only then confirms the action.
 */
using QuadeTra.LiveStats.Basketball.Domain.Commands;
using QuadeTra.LiveStats.Domain;

namespace QuadeTra.LiveStats.Basketball.Domain.CommandHandlers
{
	public sealed class ConfirmGameActionCommandHandler : CommandHandlerBase<ConfirmGameActionCommand>
	{
		public ConfirmGameActionCommandHandler(IAggregateRepository<Fixture, string> repository) : base(repository)
		{
		}

		protected override void Execute(Fixture fixture, ConfirmGameActionCommand command)
		{
			var ga = fixture.GetGameAction<GameAction>(command.GameActionId);
			if (ga.Type == ActionType.FightingFoul)
			{
				fixture.CreateFightingFreeThrows(ga.Id);
			}
			fixture.ConfirmGameAction(ga);
		}
	}
}
