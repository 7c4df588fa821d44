using System;
using QuadeTra.LiveStats.Basketball.Altavel.DataContracts.Events;
using QuadeTra.LiveStats.Core;

namespace QuadeTra.LiveStats.Basketball.Altavel.DataContracts
{
    public static class Extensions
    {
        /// <summary>
        /// Only Team1 and Team2 have an opponent; any other value throws ArgumentException.
        /// </summary>
        public static TeamIdDto Opponent(this TeamIdDto teamId)
        {
            switch (teamId)
            {
                case TeamIdDto.Team1:
                    return TeamIdDto.Team2;
                case TeamIdDto.Team2:
                    return TeamIdDto.Team1;
                default:
                    throw new ArgumentException($"Team has no opponent: {teamId}.");
            }
        }

        public static TimeSpan PeriodLength(this GameRulesInfoDto gameRules, bool isOvertime)
        {
            return isOvertime ? gameRules.OverTimePeriodLength : gameRules.PeriodLength;
        }

        /// <summary>
        /// True for a fixture key issued by the data warehouse (the live-stream key format); games
        /// created locally have other ids.
        /// </summary>
        public static bool IsDwhFixtureKey(this string fixtureId) => FixtureKeyHelper.MatchesLiveStreamKeyFormat(fixtureId);
    }
}
