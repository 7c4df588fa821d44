/*
 * Holds the player list checks shared by commands that set penalty shootout takers and goalkeepers
 * per team. Subclasses only say where the command keeps its team one and team two taker arrays and
 * goalkeeper ids. The constructor registers five checks, and each walks both teams through
 * ForEachTeam, throwing a penalty shootout error for the first team that fails. Together they
 * require 1 to 11 distinct active takers per team, with the goalkeeper among them.
 */
namespace QuadeTra.LiveStats.Football.Domain.CommandHandlers.Validation.Actions.PenaltyShootouts
{
    using System.Linq;
    using DataContracts.Commands;
    using QuadeTra.LiveStats.Football.Domain.Extensions;
    using Players;
    using Properties;
    using Shared;

    public abstract class PenaltyShootoutPlayersChangeValidationBase<TCommand> : FootballCommandValidation<TCommand> where TCommand : Command
    {

        protected PenaltyShootoutPlayersChangeValidationBase()
        {
            // The count checks are registered first, ahead of the goalkeeper, activity and
            // uniqueness checks that look at the list contents.
            AddValidation(ValidatePlayersCountNotExceedingLimit);
            AddValidation(ValidatePlayersMinimumCount);
            AddValidation(ValidateGoalkeeperIsWithinTakers);
            AddValidation(ValidatePlayersAreActive);
            AddValidation(ValidatePlayersAreUnique);
        }

        private void ValidatePlayersCountNotExceedingLimit(TCommand command, Fixture fixture)
        {
            GetTeamsTakersFromCommand(command).ForEachTeam((teamId, takers) =>
            {
                // The limit 11 is both the test and the message argument. For example, 12 takers
                // throws PlayersCountExceedingLimit with 11 in the text, while exactly 11 passes.
                if (takers.Length > 11)
                {
                    throw ErrorCodes.PenaltyShootouts.PlayersCountExceedingLimit
                        .Exception(string.Format(Resources.AltavanChangePlayersForPenaltyShootoutCommandValidation_ValidatePlayersCountNotExceedingLimit_Penalty_shootout_players_exceeded_limit_of__0__players_, 11));
                }
            });
        }
        
        private void ValidatePlayersMinimumCount(TCommand command, Fixture fixture)
        {
            GetTeamsTakersFromCommand(command).ForEachTeam((teamId, takers) =>
            {
                // An empty array fails here. A team with a single taker passes, as long as that
                // taker is also its goalkeeper.
                if (takers.Length < 1)
                {
                    throw ErrorCodes.PenaltyShootouts.PlayersCountInsufficient
                        .Exception(Resources.AltavanChangePlayersForPenaltyShootoutCommandValidation_ValidatePlayersMinimumCount_Insufficient_penalty_shootout_takers_count_);
                }
            });
        }
        
        private void ValidateGoalkeeperIsWithinTakers(TCommand command, Fixture fixture)
        {
            GetTeamsTakersFromCommand(command).ForEachTeam((teamId, takers) =>
            {
                // Goalkeepers are fetched inside the loop, once per team, and GetTeamValue picks
                // the id of the team being checked. For example, team one's goalkeeper must appear
                // in team one's takers.
                var goalkeepers = GetTeamsGoalkeepersFromCommand(command);

                if(!takers.Contains(goalkeepers.GetTeamValue(teamId)))
                    throw ErrorCodes.PenaltyShootouts.GoalkeeperOutsideOfTakers
                        .Exception(Resources.AltavanChangePlayersForPenaltyShootoutCommandValidation_ValidateGoalkeeperIsWithinTakers_Goalkeeper_should_be_within_penalty_shootout_takers);
            });
        }

        private void ValidatePlayersAreActive(TCommand command, Fixture fixture)
        {
            GetTeamsTakersFromCommand(command).ForEachTeam((teamId, players) =>
            {
                // Builds a multiple-player validation for each team whose player source ignores
                // the command and returns that team's array, then runs it at once.
                PlayerValidation
                    .ForMultiplePlayers<TCommand>(c => players, teamId)
                    .WithPlayerIsActive().Validate(command, fixture);
            });
        }

        /// <summary>
        /// Both overrides must give values for both teams, because each check iterates takers by
        /// team and looks up goalkeepers by the same team id.
        /// </summary>
        protected abstract TeamsValue<int[]> GetTeamsTakersFromCommand(TCommand command);
        protected abstract TeamsValue<int> GetTeamsGoalkeepersFromCommand(TCommand command);

        private void ValidatePlayersAreUnique(TCommand command, Fixture fixture)
        {
            GetTeamsTakersFromCommand(command).ForEachTeam((teamId, players) =>
            {
                // A distinct count below the array length means a repeat. For example, [7, 9, 7]
                // gives 2 distinct out of 3 and throws.
                if (players.Distinct().Count() != players.Length)
                {
                    throw ErrorCodes.PenaltyShootouts.PlayersShouldBeUnique
                        .Exception(Resources.AltavanChangePlayersForPenaltyShootoutCommandValidation_ValidatePlayersAreUnique_Penalty_shootout_takers_should_be_unique);
                }
            });
        }
    }
}
