/*
 * Clears the registered-ahead-of-game-clock flag from the game events of the single substitution
 * group identified by the command's group id.
 */
using System.Linq;

using QuadeTra.LiveStats.Basketball.DataContracts;
using QuadeTra.LiveStats.Basketball.Domain.Commands;
using QuadeTra.LiveStats.Basketball.Domain.GameActions;
using QuadeTra.LiveStats.Domain;

namespace QuadeTra.LiveStats.Basketball.Domain.CommandHandlers
{
	public class ClearAheadGameClockFlagForSubstitutionGroupCommandHandler : CommandHandlerBase<ClearAheadGameClockFlagForSubstitutionGroupCommand>
	{
		public ClearAheadGameClockFlagForSubstitutionGroupCommandHandler(IAggregateRepository<Fixture, string> repository) : base(repository)
		{

		}

		protected override void Execute(Fixture fixture, ClearAheadGameClockFlagForSubstitutionGroupCommand command)
		{
			// Only events that currently carry the flag are passed on, and because Where is
			// deferred, the filter runs when UnflagGameActions enumerates the sequence.
			var gameEvents = fixture.GetSubstitutionGroupGameEvents(command.SubstitutionGroupId).Where(item => item.Flags.Contains(GameActionFlagDto.RegisteredAheadGameClock));
			fixture.UnflagGameActions(GameActionFlagDto.RegisteredAheadGameClock, gameEvents);
		}
	}
}
