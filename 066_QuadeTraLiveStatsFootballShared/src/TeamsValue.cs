/*
 * Pairs one value per team and offers lookup by TeamId, mapping, merging and iteration over both
 * slots, team one first. The static Teams pair of ids drives the id-aware operations: mapping by
 * team id, MapTeamValue and ForEachTeam all walk it alongside the values. Values are set only in
 * the constructor, and each transformation returns a new pair.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using QuadeTra.LiveStats.Football.Domain.Events;

namespace QuadeTra.LiveStats.Football.Shared
{
    public class TeamsValue<T>
    {
        /// <summary>
        /// Both slots hold default(T), e.g. 0 for int or null for reference types.
        /// </summary>
        public TeamsValue()
            : this(default(T), default(T))
        {
        }

        public TeamsValue(T teamOneValue, T teamTwoValue)
        {
            TeamOneValue = teamOneValue;
            TeamTwoValue = teamTwoValue;
        }

        public T TeamOneValue { get; }

        public T TeamTwoValue { get; }

        /// <summary>
        /// Any id other than TeamOne or TeamTwo throws InvalidEnumArgumentException. The overloads
        /// below return a fallback instead.
        /// </summary>
        public T GetTeamValue(TeamId teamId) => 
            GetTeamValue(teamId, () => throw new InvalidEnumArgumentException(nameof(teamId), (int) teamId, typeof(TeamId)));

        public T GetTeamValueOrDefault(TeamId teamId) => GetTeamValue(teamId, default(T));

        public T GetTeamValue(TeamId teamId, T defaultValue) => GetTeamValue(teamId, () => defaultValue);

        /// <summary>
        /// getDefault runs only for unmatched ids, so a throwing delegate costs nothing on the
        /// normal path.
        /// </summary>
        public T GetTeamValue(TeamId teamId, Func<T> getDefault)
        {
            switch (teamId)
            {
                case TeamId.TeamOne:
                    return TeamOneValue;
                case TeamId.TeamTwo:
                    return TeamTwoValue;
                default:
                    return getDefault();
            }
        }

        public TeamsValue<T> SwitchValues() => TeamsValue.Of(TeamTwoValue, TeamOneValue);

        public TeamsValue<TMap> Map<TMap>(Func<T, TMap> bothTeamsMap) => Map(bothTeamsMap, bothTeamsMap);

        /// <summary>
        /// Merges the Teams pair with this one, so the mapper receives each team's id along with
        /// its value, team one first.
        /// </summary>
        public TeamsValue<TMap> Map<TMap>(Func<TeamId, T, TMap> bothTeamsMap) => TeamsValue.Teams.With(this, bothTeamsMap);

        public TeamsValue<TMap> Map<TMap>(Func<T, TMap> teamOneMap, Func<T, TMap> teamTwoMap) =>
            TeamsValue.Of(teamOneMap(TeamOneValue), teamTwoMap(TeamTwoValue));

        /// <summary>
        /// Rebuilds the pair from the team ids and applies teamMap only where an id equals teamId.
        /// An id matching neither team yields an unchanged copy.
        /// </summary>
        public TeamsValue<T> MapTeamValue(TeamId teamId, Func<T, T> teamMap) => TeamsValue.Of<T>(tId => tId == teamId ? teamMap(GetTeamValue(tId)) : GetTeamValue(tId));

        public TMerge Merge<TMerge>(Func<T, T, TMerge> merge) => merge(TeamOneValue, TeamTwoValue);

        public void ForEachTeam(Action<TeamId, T> action) => TeamsValue.Teams.ForEachTeam(this, action);

        public void ForEachTeam<TOther>(TeamsValue<TOther> other, Action<T, TOther> action)
        {
            action(TeamOneValue, other.TeamOneValue);
            action(TeamTwoValue, other.TeamTwoValue);
        }

        public TeamsValue<TResult> With<TWith, TResult>(TeamsValue<TWith> other, Func<T, TWith, TResult> merge) => 
            TeamsValue.Of(merge(TeamOneValue, other.TeamOneValue), merge(TeamTwoValue, other.TeamTwoValue));
    }

    public static class TeamsValue
    {
        public static TeamsValue<T> Of<T>(T bothTeamsValue) => Of(bothTeamsValue, bothTeamsValue);

        /// <summary>
        /// Both slots hold the same collection instance, which the per-team filters can then split
        /// by team.
        /// </summary>
        public static TeamsValue<IEnumerable<T>> OfCollection<T>(ICollection<T> bothTeamsValue) => Of<IEnumerable<T>>(bothTeamsValue, bothTeamsValue);

        public static TeamsValue<T> Of<T>(T teamOneValue, T teamTwoValue) => new TeamsValue<T>(teamOneValue, teamTwoValue);

        /// <summary>
        /// Calls getTeamValue with TeamOne and then TeamTwo to fill the two slots.
        /// </summary>
        public static TeamsValue<T> Of<T>(Func<TeamId, T> getTeamValue) => Teams.Map(getTeamValue);

        public static TeamsValue<TeamId> Teams { get; } = new TeamsValue<TeamId>(TeamId.TeamOne, TeamId.TeamTwo);
    }
}
