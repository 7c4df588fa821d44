/*
 * Creates the starting lineups for the fixture's latest gameset, and refuses once that gameset has
 * left the Initialized state. Only the gameset state is checked here; the set and edit handlers
 * check lineup contents against the game setup.
 */
using System;
using QuadeTra.eScoresheet.Volleyball.Domain.Commands.GameActions.StartingLineups;
using QuadeTra.eScoresheet.Volleyball.Domain.Properties;
using QuadeTra.eScoresheet.Volleyball.Domain.Shared;
using GamesetState = QuadeTra.eScoresheet.Volleyball.Domain.Shared.GameActions.Gameset.GamesetState;

namespace QuadeTra.eScoresheet.Volleyball.Domain.GameActions.StartingLineups
{
	public class AddStartingLineupsCommandHandler : VolleyballCommandHandler<AddStartingLineupsCommand>
	{
		public AddStartingLineupsCommandHandler(IVolleyballRepository repository) : base(repository)
		{
		}

		protected override void Execute(AddStartingLineupsCommand command)
		{
			var lastEvent = Repository.GetLastGamesetOrDefault(command.FixtureId);

            if (lastEvent.State != GamesetState.Initialized)
            {
                throw ErrorCodes.Exception(ErrorCodes.Game.GamesetAlreadyStarted,
                    Resources.StartingLineups_GamesetAlreadyStarted);
            }

            // The new aggregate gets a fresh id and is stamped with the latest gameset's number.
            var startingLineups = StartingLineups.AddStartingLineups(command.FixtureId, lastEvent.GamesetNumber,
                command.StartingLineup);
            Repository.Store(startingLineups);
        }
    }
}
