/*
 * Enforces line-up rules on the active players of both teams for any game-setup command, getting
 * each team's players from the injected ICommandHasPlayers provider. For each team it walks the
 * active players once. It validates names through the base ValidateNames and tallies starters,
 * captains, starting captains and starting goalkeepers. It then tests the tallies: 7 to 11
 * starters, at most one captain, a starting captain when isCaptainRequired is set, and at least
 * one starting goalkeeper. Team one is fully checked before team two, and the first failing rule
 * throws.
 */
using System.Collections.Generic;
using System.Linq;
using QuadeTra.LiveStats.Core;
using QuadeTra.LiveStats.Football.Domain.Commands;
using QuadeTra.LiveStats.Football.Domain.Commands.Setup;
using QuadeTra.LiveStats.Football.Domain.Events;
using QuadeTra.LiveStats.Football.Domain.Events.Setup.Models;
using QuadeTra.LiveStats.Football.Domain.Extensions;
using QuadeTra.LiveStats.Football.Domain.Properties;
using QuadeTra.LiveStats.Football.Domain.Setup;
using QuadeTra.LiveStats.Football.Shared.Exceptions;

namespace QuadeTra.LiveStats.Football.Domain.CommandHandlers.Validation.GameSetup
{
    class PlayersValidation<TCommand> : GameSetupDataValidationBase<TCommand> where TCommand : GameSetupCommandBase
    {
        private readonly ICommandHasPlayers<TCommand> commandPlayerProvider;
        /// <summary>
        /// True for the Football format and false for ALTAVAN, where a line-up may have no captain.
        /// </summary>
        private readonly bool isCaptainRequired;

        public PlayersValidation(ICommandHasPlayers<TCommand> commandPlayerProvider, bool isCaptainRequired)
        {
            this.commandPlayerProvider = commandPlayerProvider;
            this.isCaptainRequired = isCaptainRequired;
        }

        protected override void ValidateGameSetupCommand(TCommand command, Fixture fixture)
        {
            ValidateGameSetupTeamPlayers(command, fixture, TeamId.TeamOne);
            ValidateGameSetupTeamPlayers(command, fixture, TeamId.TeamTwo);
        }

        /// <summary>
        /// A TeamId other than TeamOne or TeamTwo validates nothing.
        /// </summary>
        protected void ValidateGameSetupTeamPlayers(TCommand command, Fixture fixture, TeamId teamId)
        {
            if (teamId == TeamId.TeamOne)
            {
                ValidatePlayers(commandPlayerProvider.GetTeamOnePlayers(command, fixture));
            }
            else if (teamId == TeamId.TeamTwo)
            {
                ValidatePlayers(commandPlayerProvider.GetTeamTwoPlayers(command, fixture));
            }
        }

        private void ValidatePlayers(IEnumerable<Setup.Player> players)
        {
            Guard.ArgumentNotNull(players, nameof(players));

            int totalStarterCount = 0;
            int captainStarterCount = 0;
            int captainReserveCount = 0;
            int goalieCount = 0;

            var activePlayers = players.Where(p => p.IsActive).ToArray();
            foreach (var player in activePlayers)
            {
                ValidateNames(player);

                if (player.IsCaptain)
                {
                    // captainReserveCount counts every active captain, starter or not, and feeds
                    // the at-most-one rule below.
                    ++captainReserveCount;
                    if (player.IsStarter)
                    {
                        ++captainStarterCount;
                    }
                }

                if (player.IsStarter)
                {
                    ++totalStarterCount;
                    if (player.Position == PlayingPosition.GoalKeeper)
                    {
                        ++goalieCount;
                    }
                }
            }

            // The starter count is tested first, so a line-up of 6 starters reports the count
            // error even if it also lacks a goalkeeper.
            ValidatePlayerCount(totalStarterCount);

            if (captainReserveCount > 1)
            {
                throw ErrorCodes.Teams.InvalidNumberOfCaptains.Exception(Resources.TeamMustContainExactlyOneCaptain);
            }

            // When isCaptainRequired is false, a team may have no captain at all, or its single
            // captain may be a reserve. When it is true, this check and the one above together
            // mean exactly one captain, who starts.
            if (isCaptainRequired && captainStarterCount == 0)
            {
                throw ErrorCodes.Teams.InvalidNumberOfCaptainsInLineUp.Exception(Resources.TeamMustContainExactlyOneCaptainInLineUp);
            }

            // Only starters in the GoalKeeper position are counted, so a goalkeeper among the
            // reserves does not satisfy this rule.
            if (goalieCount == 0)
            {
                throw ErrorCodes.Teams.TeamMustContainAtLeastOneGoalkeeper.Exception(Resources.TeamMustContainAtLeastOneGoalKeeper);
            }
        }

        /// <summary>
        /// The range is inclusive: 7 and 11 pass, 6 throws the missing-players error and 12 throws
        /// the too-many error.
        /// </summary>
        private static void ValidatePlayerCount(int playerCount)
        {
            if (playerCount < 7)
            {
                throw ErrorCodes.Teams.SoccerMissingPlayerCount.Exception(Resources.NumberOfPlayersIsInsufficientToStartTheMatch);
            }

            if (playerCount > 11)
            {
                throw ErrorCodes.Teams.SoccerTooManyPlayers.Exception(Resources.TeamExceedsStarterPlayerCountLimit);
            }
        }
    }
}
