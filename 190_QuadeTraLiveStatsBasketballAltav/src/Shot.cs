/*
 * Represents a scoring action: a timed game action carrying team, optional player, points and
 * court location, with its period read from the current game time. Apply and Revert add or
 * subtract its points on a shared running Score and are exact inverses. ShotComparer orders shots
 * by match time, and ToShotInfo produces the output form.
 */
using System;
using System.Collections.Generic;
using QuadeTra.LiveStats.Basketball.Altavel.DataContracts;
using QuadeTra.LiveStats.Basketball.Altavel.ScoreAggregator.Models;
using QuadeTra.LiveStats.Basketball.Altavel.DataContracts.Events;
using QuadeTra.LiveStats.Basketball.Altavel.Aggregators.Common;

namespace QuadeTra.LiveStats.Basketball.Altavel.ScoreAggregator
{
    internal class Shot : GameAction
    {
        public TeamIdDto TeamId { get; set; }
        public int? PlayerId { get; set; }

        public int Points { get; set; }

        public CourtLocationInfoDto Location { get; set; }

        /// <summary>
        /// Reads through Time, so it reflects the most recent SetTime call.
        /// </summary>
        public Period Period
        {
            get { return Time.PeriodTime.Period; }
        }

        public Shot(int id,
            GameActionTimeInfoDto time,
            TeamIdDto teamId,
            int points,
            GameRulesInfoDto gameRules,
            CourtLocationInfoDto location)
            : base(id, time, gameRules)
        {
            this.TeamId = teamId;
            this.Points = points;
            this.SetTime(time, gameRules);
            this.Location = location;
        }

        public void Apply(Score score)
        {
            // Any team id other than Team1, Unspecified included, is credited to team 2.
            if (TeamId == TeamIdDto.Team1)
            {
                score.Team1Score += Points;
            }
            else
            {
                score.Team2Score += Points;
            }
        }

        /// <summary>
        /// Uses the same team rule as Apply, so Apply followed by Revert restores the totals.
        /// Example: 10–8 plus a 3-point Team2 shot gives 10–11, and reverting returns 10–8.
        /// </summary>
        public void Revert(Score score)
        {
            if (TeamId == TeamIdDto.Team1)
            {
                score.Team1Score -= Points;
            }
            else
            {
                score.Team2Score -= Points;
            }
        }

        public ShotInfo ToShotInfo()
        {
            // A shot counts as made only when Points is positive; zero or negative points give
            // IsMade false.
            return new ShotInfo(this.TeamId, Points > 0, Points, Location, PlayerId);
        }
    }

    internal class ShotComparer : IComparer<Shot>
    {
        /// <summary>
        /// A null shot sorts before any shot, and the same reference compares equal. Non-null shots
        /// compare only by MatchTime, so two shots at the same moment compare equal whatever their
        /// ids.
        /// </summary>
        public int Compare(Shot x, Shot y)
        {
            if (x == y)
            {
                return 0;
            }
            if (x == null)
            {
                return -1;
            }
            if (y == null)
            {
                return 1;
            }

            return x.MatchTime.CompareTo(y.MatchTime);
        }
    }
}
