/*
 * One goal for a report: scorer, team, time, whether it came from a penalty, and the score text
 * after it, all fixed at construction.
 */
using System;
using QuadeTra.LiveStats.Football.ReportingService.Reports.Models.GameSetup;
using QuadeTra.LiveStats.Football.ReportingService.Reports.Models.Persons;

namespace QuadeTra.LiveStats.Football.ReportingService.Reports.Models
{
    public sealed class ScoredGoal
    {
        public ScoredGoal(Player player, Team team, TimeSpan time, bool isShotFromPenaltyAction,
            string scoreAfterGoal)
        {
            Player = player;
            Team = team;
            Time = time;
            IsShotFromPenaltyAction = isShotFromPenaltyAction;
            // The score after the goal is stored as the text it is given; nothing here computes
            // it.
            ScoreAfterGoal = scoreAfterGoal;
        }

        public Player Player { get; }
        public Team Team { get; }
        public TimeSpan Time { get; }
        public bool IsShotFromPenaltyAction { get; }
        public string ScoreAfterGoal { get; }
    }
}
