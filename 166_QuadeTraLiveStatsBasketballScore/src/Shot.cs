/*
 * Represents a scoring attempt as a timed game action that can add its points to a running Score
 * or take them off again. The calculator applies shots in sequence to rebuild the score,
 * ToShotInfo exports a shot, and ShotComparer orders shots by match time.
 */
using System.Collections.Generic;
using QuadeTra.LiveStats.Basketball.Aggregators.Common;
using QuadeTra.LiveStats.Basketball.DataContracts;
using QuadeTra.LiveStats.Basketball.DataContracts.Events;
using QuadeTra.LiveStats.Basketball.ScoreAggregator.Models;

namespace QuadeTra.LiveStats.Basketball.ScoreAggregator
{
    internal class Shot : GameAction
    {
        public TeamIdDto TeamId { get; set; }
        public long? PlayerId { get; set; }
        public int Points { get; set; }
        public CourtLocationInfoDto Location { get; set; }
        public Period Period => Time.PeriodTime.Period;

        public Shot(int id, GameActionTimeInfoDto time, TeamIdDto teamId, int points, GameRulesInfoDto gameRules, CourtLocationInfoDto location)
            : base(id, time, gameRules)
        {
            TeamId = teamId;
            Points = points;
            SetTime(time, gameRules);
            Location = location;
        }

        /// <summary>
        /// Any team id other than Team1, including Unspecified, is credited to Team2.
        /// </summary>
        public void Apply(Score score)
        {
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
        /// Mirrors Apply, so Apply followed by Revert leaves the score unchanged.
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
            // A shot counts as made only when it scored points; a zero-point shot is a miss.
            return new ShotInfo(TeamId, Points > 0, Points, Location, PlayerId);
        }
    }

    internal class ShotComparer : IComparer<Shot>
    {
        /// <summary>
        /// Null sorts before any shot; otherwise ordering is by match time alone, so shots at the
        /// same time compare equal.
        /// </summary>
        public int Compare(Shot x, Shot y)
        {
            if (ReferenceEquals(x, y))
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
