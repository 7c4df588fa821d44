/*
 * Checks every player id in a command against one team. Validate gets the id array and the team
 * from the two delegates passed to the constructor. It then runs every check in the inherited
 * Validations list for each player in turn, finishing all checks on one player before moving to
 * the next.
 */
using QuadeTra.LiveStats.DataContracts.Commands;
using QuadeTra.LiveStats.Football.Domain.Events;
using System;

namespace QuadeTra.LiveStats.Football.Domain.CommandHandlers.Validation.Actions.Players
{
    public class MultiplePlayersValidation<TCommand> : PlayerValidation<TCommand> where TCommand : Command
    {
        private readonly Func<TCommand, int[]> getPlayersId;
        private readonly Func<TCommand, Fixture, TeamId> getPlayersTeamId;

        internal MultiplePlayersValidation(Func<TCommand, int[]> getPlayersId, Func<TCommand, Fixture, TeamId> getPlayersTeamId)
        {
            this.getPlayersId = getPlayersId;
            this.getPlayersTeamId = getPlayersTeamId;
        }
        public override void Validate(TCommand command, Fixture fixture)
        {
            var playersId = getPlayersId(command);
            // The team is resolved once per command, so every listed player is checked against
            // that same team.
            var teamId = getPlayersTeamId(command, fixture);

            // An empty id array runs no checks at all.
            foreach (var playerId in playersId)
            {
                ValidatePlayer(teamId, playerId, fixture);
            }
        }

        private void ValidatePlayer(TeamId teamId, int playerId, Fixture fixture)
        {
            foreach (var validation in Validations)
            {
                validation(teamId, playerId, fixture);
            }
        }
    }
}
