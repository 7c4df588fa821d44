/*
 * Applies LINQ projections and filters to each team's sequence inside a TeamsValue, leaving them
 * deferred until enumerated. It also merges both teams' sequences into one through ZipWithDefault.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using QuadeTra.LiveStats.Core;
using QuadeTra.LiveStats.Football.Domain.Events;

namespace QuadeTra.LiveStats.Football.Shared
{
    public static class TeamsEnumerableExtensions
    {
        public static TeamsValue<IEnumerable<TNew>> MapSelect<T, TNew>(
            this TeamsValue<IEnumerable<T>> teamsCollections,
            Func<T, TNew> selector) => 
            teamsCollections.Map(s => s.Select(selector));

        /// <summary>
        /// Keeps in each team's slot only the items whose selected team matches that slot. For one
        /// shared collection with items for One, Two and One, team one gets the first and third
        /// items and team two gets the second.
        /// </summary>
        public static TeamsValue<IEnumerable<T>> SelectEachTeamValues<T>(
            this TeamsValue<IEnumerable<T>> teamsCollections,
            Func<T, TeamId> teamSelector) => 
            teamsCollections
                .Map((tId, s) => s.Where(i => teamSelector(i) == tId));

        public static TeamsValue<IEnumerable<T>> MapWhere<T>(
            this TeamsValue<IEnumerable<T>> teamsCollections,
            Func<T, bool> predicate) => 
            teamsCollections.Map(s => s.Where(predicate));

        /// <summary>
        /// Team one's sequence is passed first, so selector receives team one's item before team
        /// two's.
        /// </summary>
        public static IEnumerable<TNew> ZipWithDefault<T, TNew>(
            this TeamsValue<IEnumerable<T>> teamsCollections,
            Func<T, T, TNew> selector) =>
            teamsCollections.Merge((t1Kicks, t2Kicks) => t1Kicks.ZipWithDefault(t2Kicks, selector));
    }
}
