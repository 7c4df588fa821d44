namespace QuadeTra.LiveStats.IceHockey.Compatibility.Aggregators.Goals.Models
{
    using System;
    using System.Linq;

    using QuadeTra.LiveStats.IceHockey.Compatibility.Aggregators.PlayByPlay.Models;
    using QuadeTra.LiveStats.IceHockey.Domain.Shared.Enums;
    using QuadeTra.LiveStats.IceHockey.SharedAggregators.ActionLogs.Actions;
    using QuadeTra.LiveStats.IceHockey.SharedAggregators.GoalTypes.Models;

    public class AggregatedGoal
    {
        /// <summary>
        /// Scores, goalies and players are read from the teams at construction time, so replay
        /// order decides what the record shows.
        /// </summary>
        public AggregatedGoal(
            Team homeTeam,
            Team awayTeam,
            TeamAdvantage teamAdvantage,
            GoalAction goalAction,
            AggregatedPlayBase play,
            GoalTypeInfo goalTypeInfo)
        {
            // Both teams must be present; a null home or away team throws here.
            this.AwayScore = awayTeam.Score;
            this.HomeScore = homeTeam.Score;
            
            this.TeamAdvantage = teamAdvantage;

            this.AwayGoalie = this.GetPlayer(awayTeam, awayTeam.CurrentGoaliePlayerId);
            this.HomeGoalie = this.GetPlayer(homeTeam, homeTeam.CurrentGoaliePlayerId);

            // The scoring team is found by advantage; if the home team's advantage differs it
            // falls to the away team.
            var team = homeTeam.TeamAdvantage == teamAdvantage
                ? homeTeam
                : awayTeam;

            this.TeamId = team.TeamId;
            this.TeamCode = team.ShortCode;
            
            this.ScoringPlayer = this.GetPlayer(team, goalAction.PlayerId);
            this.FirstAssistPlayer = this.GetPlayer(team, goalAction.PrimaryAssistingPlayerId.Value);
            this.SecondAssistPlayer = this.GetPlayer(team, goalAction.SecondaryAssistingPlayerId.Value);
            // Lineups are stored per team one and two, so they are mapped to home and away by team
            // id.
            var awayTeamOnIceIds = awayTeam.TeamId == TeamId.TeamOne ? goalAction.TeamOneLineup : goalAction.TeamTwoLineup;
            var homeTeamOnIceIds = homeTeam.TeamId == TeamId.TeamOne ? goalAction.TeamOneLineup : goalAction.TeamTwoLineup;
            // Ids without a known player become null entries, keeping the array length equal to
            // the lineup size; a null lineup gives an empty array.
            this.AwayPlayersOnIce = (awayTeamOnIceIds?.Select(x => this.GetPlayer(awayTeam, x)) ?? Enumerable.Empty<Player>()).ToArray();
            this.HomePlayersOnIce = (homeTeamOnIceIds?.Select(x => this.GetPlayer(homeTeam, x)) ?? Enumerable.Empty<Player>()).ToArray();

            this.PlayByPlayId = play?.PlayByPlayId;
            this.GameClock = goalAction.GameClock;
            this.GameClockElapsed = goalAction.GameClockElapsed;
            this.PeriodSequenceNumber = goalAction.PeriodSequenceNumber;
            this.ActionOrderNumber = goalAction.OrderNumber;
            
            this.GoalTypeInfo = goalTypeInfo;

            // Even strength is the base flag; parsed goal types are OR-ed onto it.
            this.Type = GoalType.EventStrength;
            
            if (goalTypeInfo != null)
            {
                foreach (var goalType in goalTypeInfo.GoalTypes)
                {
                    // Matched by name, so goal types that have no member of the same name here are
                    // skipped.
                    if (Enum.TryParse(goalType.ToString(), out Models.GoalType goalTypeFromAction))
                    {
                        this.Type |= goalTypeFromAction;
                    }
                }
            }
        }

        /// <summary>
        /// Gets or sets the team which scored the goal
        /// </summary>
        public TeamId TeamId { get; set; }

        /// <summary>
        /// Gets or sets the advantage that the team which scored had at the time of scoring
        /// </summary>
        public TeamAdvantage TeamAdvantage { get; set; }

        /// <summary>
        /// Gets or sets the short code of the team which scored the goal
        /// </summary>
        public string TeamCode { get; set; }

        /// <summary>
        /// Gets or sets the number of the period the goal was scored in
        /// </summary>
        public int PeriodSequenceNumber { get; set; }

        /// <summary>
        /// Gets or sets the period clock that goal was scored at
        /// </summary>
        public TimeSpan GameClock { get; set; }

        /// <summary>
        /// Gets or sets the elapsed period clock that goal was scored at
        /// </summary>
        public TimeSpan GameClockElapsed { get; set; }

        /// <summary>
        /// Gets or sets the away team score at the time the goal was scored
        /// </summary>
        public int AwayScore { get; set; }

        /// <summary>
        /// Gets or sets the home team score at the time the goal was scored
        /// </summary>
        public int HomeScore { get; set; }

        /// <summary>
        /// Gets or sets the play by play id related to the acton that scored the goal
        /// </summary>
        public int? PlayByPlayId { get; set; }

        /// <summary>
        /// Gets or sets the goal type
        /// </summary>
        public GoalType Type { get; set; }

        /// <summary>
        /// Gets or sets the type info about the goal to extend goal type
        /// </summary>
        public GoalTypeInfo GoalTypeInfo { get; set; }

        /// <summary>
        /// Gets the player which scored the goal
        /// </summary>
        public Player ScoringPlayer { get; }

        /// <summary>
        /// Gets the player which provided the first assist on the goal
        /// This will not be populated if the goal has no assist
        /// </summary>
        public Player FirstAssistPlayer { get; }

        /// <summary>
        /// Gets the player which provided the second assist on the goal
        /// This will not be populated if the goal has no second assist
        /// </summary>
        public Player SecondAssistPlayer { get; }

        /// <summary>
        /// Gets the goalie who is currently defending away teams net
        /// </summary>
        public Player AwayGoalie { get; }

        /// <summary>
        /// Gets the goalie who is currently defending home teams net
        /// </summary>
        public Player HomeGoalie { get; }

        /// <summary>
        /// Gets the away players on the ice at the time the goal was scored
        /// </summary>
        public Player[] AwayPlayersOnIce { get; }

        /// <summary>
        /// Gets the home players on the ice at the time the goal was scored
        /// </summary>
        public Player[] HomePlayersOnIce { get; }

        /// <summary>
        /// Gets or sets the order number of the action that scored the goal
        /// </summary>
        public int ActionOrderNumber { get; set; }

        private Player GetPlayer(Team team, Guid? playerId)
        {
            if (playerId == null)
            {
                return null;
            }

            if (!team.Players.ContainsKey(playerId.Value))
            {
                return null;
            }

            // Returns a copy so later replay steps do not change the players already held by this
            // goal record.
            return team.Players[playerId.Value].GetCopy();
        }
    }
}
