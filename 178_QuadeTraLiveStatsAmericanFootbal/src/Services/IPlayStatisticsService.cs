/*
 * Provides play statistics for a fixture, all of them or limited by a period filter, for one play
 * by id, or computed from a play and its actions for a play-by-play message, and raises events
 * when statistics are updated or deleted.
 */
using QuadeTra.LiveStats.AmericanFootball.SharedAggregators.ActionLogs;
using QuadeTra.LiveStats.AmericanFootball.SharedAggregators.ActionLogs.Actions;
using QuadeTra.LiveStats.AmericanFootball.SharedAggregators.Statistics;
using QuadeTra.LiveStats.AmericanFootball.SharedAggregators.Statistics.Plays;
using System;

namespace QuadeTra.LiveStats.AmericanFootball.SharedAggregators.Services
{
    public interface IPlayStatisticsService
    {     
        PlayStatistics[] GetPlayStatistics(string fixtureId);
        PlayStatistics[] GetPlayStatistics(string fixtureId, PeriodFilter periodFilter);
        /// <summary>
        /// Takes the play and its actions directly instead of a play id.
        /// </summary>
        PlayStatistics GetPlayStatisticsForPlayByPlayMessage(string fixtureId, Play play, GameAction[] playActions);
        bool TryGetPlayStatistics(string fixtureId, Guid playId, out PlayStatistics playStatistics);
        event EventHandler<PlayStatisticsChangedEventArgs> PlayStatisticsUpdated;
        event EventHandler<PlayStatisticsChangedEventArgs> PlayStatisticsDeleted;
    }
}
