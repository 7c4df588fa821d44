/*
 * Marks one game action, by id, with the User flag on the loaded fixture. The base class stores
 * the fixture afterwards, or resets the repository if this throws.
 */
using QuadeTra.LiveStats.Basketball.DataContracts;
using QuadeTra.LiveStats.Basketball.Domain.Commands;
using QuadeTra.LiveStats.Domain;

namespace QuadeTra.LiveStats.Basketball.Domain.CommandHandlers
{
	public class FlagGameActionCommandHandler : CommandHandlerBase<FlagGameActionCommand>
	{
		public FlagGameActionCommandHandler(IAggregateRepository<Fixture, string> repository) : base(repository)
		{
		}

		protected override void Execute(Fixture fixture, FlagGameActionCommand command)
		{
			fixture.FlagGameAction(command.GameActionId, GameActionFlagDto.User);
		}
	}
}
