/*
 * Holds a fixed amount of possession time for one team in one period; the constructor sets all
 * three values, which are read-only afterwards.
 */
using System;
using QuadeTra.LiveStats.AmericanFootball.Domain.Shared;

namespace QuadeTra.LiveStats.AmericanFootball.SharedAggregators.Statistics
{
    public class TimeOfPossession
    {
        public TimeOfPossession(TeamId teamId, Period period, TimeSpan time)
        {
            TeamId = teamId;
            Period = period;
            Time = time;
        }

        public TeamId TeamId { get; }
        public Period Period { get; }
        public TimeSpan Time { get; }
    }
}
