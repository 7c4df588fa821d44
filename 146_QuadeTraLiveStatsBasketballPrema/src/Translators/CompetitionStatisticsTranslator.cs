/*
 * Maps prematch team statistics into local storage models: a sequence becomes standings, and a
 * single entry becomes a wins/losses record.
 */
using System.Collections.Generic;
using System.Linq;
using QuadeTra.LiveStats.Basketball.LocalStorage.Models.V2;
using QuadeTra.LiveStats.Prematch.Contracts.V1.Common;

namespace QuadeTra.LiveStats.Basketball.Prematch.Translators;

public static class CompetitionStatisticsTranslator
{
    public static IEnumerable<Standing> Translate(this IEnumerable<TeamStatisticsDto> teamStatistics)
    {
        // Select runs lazily, so each Standing is built only when the result is enumerated
        // (FixtureTranslator forces it with ToArray). The input sequence must not be null. The
        // counts are copied as they are, so a missing count stays missing.
        return teamStatistics.Select(statistic => new Standing
                                                  {
                                                      TeamId = IdTranslator.Translate(statistic.TeamId),
                                                      Won = statistic.Wins,
                                                      Drawn = statistic.Draws,
                                                      Lost = statistic.Losses
                                                  });
    }

    /// <summary>
    /// Missing counts become 0 through GetValueOrDefault. Draws are not carried over.
    /// </summary>
    public static TeamStatistics Translate(this TeamStatisticsDto teamStatistics)
    {
        return new TeamStatistics
               {
                   Wins = teamStatistics.Wins.GetValueOrDefault(),
                   Losses = teamStatistics.Losses.GetValueOrDefault(),
               };
    }
}
