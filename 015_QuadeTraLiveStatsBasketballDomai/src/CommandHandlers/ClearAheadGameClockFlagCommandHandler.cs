/*
 * Removes the registered-ahead-of-game-clock flag from game actions that a command names by id,
 * resolving each id through the fixture before unflagging.
 */
using System;
using System.Linq;

using QuadeTra.LiveStats.Basketball.DataContracts;
using QuadeTra.LiveStats.Basketball.Domain.Commands;
using QuadeTra.LiveStats.Basketball.Domain.Properties;
using QuadeTra.LiveStats.Domain;

namespace QuadeTra.LiveStats.Basketball.Domain.CommandHandlers
{
	public class ClearAheadGameClockFlagCommandHandler : CommandHandlerBase<ClearAheadGameClockFlagCommand>
	{
		public ClearAheadGameClockFlagCommandHandler(IAggregateRepository<Fixture, string> repository) : base(repository)
		{

		}

		protected override void Execute(Fixture fixture, ClearAheadGameClockFlagCommand command)
		{
			// Only a null id list is rejected here; an empty list passes this check.
			if (command.GameActionIds == null)
			{
				throw new InvalidOperationException(Resources.ClearAheadGameClockFlagGameActionIdsNotSpecified);
			}

			// Select is deferred, so fixture.GetGameAction runs for each id only as
			// UnflagGameActions enumerates the sequence.
			fixture.UnflagGameActions(GameActionFlagDto.RegisteredAheadGameClock, command.GameActionIds.Select(fixture.GetGameAction));
		}
	}
}
