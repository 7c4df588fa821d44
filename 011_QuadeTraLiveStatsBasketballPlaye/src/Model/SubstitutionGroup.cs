/*
 * Groups substitutions that share one game time and keeps, for each team, the set of player IDs on
 * court after them. The sets stay null until SetPlayersOnCourt runs, so it must be called before
 * any lineup is read. Subclasses decide how the sets are filled; SubstitutionGroup stores the
 * given lineups as they are. Adding or removing substitutions leaves the stored sets untouched.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using QuadeTra.LiveStats.Basketball.Aggregators.Common;
using QuadeTra.LiveStats.Basketball.DataContracts;
using QuadeTra.LiveStats.Core;

namespace QuadeTra.LiveStats.Basketball.PlayersOnCourtCalculator.Model
{
    /// <summary>
    /// Represents a group of substitutions which have the same game time
    /// This allows to compute players on court with sub order agnosticity
    /// Example: players A and B sub out, players C and D sub in. When A goes out, B is still on court
    /// </summary>
    internal abstract class SubstitutionGroupBase : IIdentifiable<Guid>
    {
        /// <summary>
        /// RemoveSubstitution looks entries up by substitution ID. The list's order is what
        /// GetFirstSubId and GetLastSubId treat as first and last.
        /// </summary>
        protected readonly KeyedList<int, Substitution> Substitutions;
        protected HashSet<long> Team1PlayersOnCourtAfterSubstitutionsHashSet;
        protected HashSet<long> Team2PlayersOnCourtAfterSubstitutionsHashSet;

        public Guid Id { get; }

        public GameTime GameTime { get; set; }

        /// <summary>
        /// Each read builds a new array, so callers can change it without affecting the group.
        /// </summary>
        public long[] Team1PlayersOnCourtAfterSubstitutions => Team1PlayersOnCourtAfterSubstitutionsHashSet.ToArray();

        public long[] Team2PlayersOnCourtAfterSubstitutions => Team2PlayersOnCourtAfterSubstitutionsHashSet.ToArray();

        public Substitution[] GetSubstitutions() => Substitutions.ToArray();

        public Substitution[] GetSubstitutions(TeamIdDto teamId) => Substitutions
            .Where(s => s.TeamId == teamId)
            .ToArray();

        /// <returns>
        /// The IDs of players who are on court, as resulted of substitutions
        /// </returns>
        public long[] PlayersOnCourt(TeamIdDto teamId) =>
            teamId == TeamIdDto.Team1
                ? Team1PlayersOnCourtAfterSubstitutions
                : Team2PlayersOnCourtAfterSubstitutions;

        public PlayersOnCourt PlayersOnCourtBothTeams => new PlayersOnCourt(
            Team1PlayersOnCourtAfterSubstitutions,
            Team2PlayersOnCourtAfterSubstitutions);

        /// <summary>
        /// First throws when the team has no substitution in this group, so check
        /// ContainsTeamSubstitution before calling this or GetFirstSubId.
        /// </summary>
        public int GetLastSubId(TeamIdDto teamId) =>
            Substitutions.ReverseEnumerate().First(s => s.TeamId == teamId).Id;

        public int GetFirstSubId(TeamIdDto teamId) =>
            Substitutions.First(s => s.TeamId == teamId).Id;

        public bool ContainsTeamSubstitution(TeamIdDto teamId) =>
            Substitutions.Any(s => s.TeamId == teamId);

        protected SubstitutionGroupBase(Guid id, GameTime gameTime)
        {
            Id = id;
            GameTime = gameTime;
            
            Substitutions = new KeyedList<int, Substitution>();
        }

        public void AddSubstitution(Substitution sub)
        {
            Substitutions.Add(sub);
        }

        public void RemoveSubstitution(int subId)
        {
            Substitutions.Remove(subId);
        }
        
        public abstract void SetPlayersOnCourt(IEnumerable<long> team1PlayersOnCourt, IEnumerable<long> team2PlayersOnCourt);
    }

    internal class SubstitutionGroup : SubstitutionGroupBase
    {
        public SubstitutionGroup(Guid id, GameTime gameTime) : base(id, gameTime)
        {
        }

        public override void SetPlayersOnCourt(IEnumerable<long> team1PlayersOnCourtAfterSubs, IEnumerable<long> team2PlayersOnCourtAfterSubs)
        {
            // Duplicate IDs in the input collapse into one entry.
            Team1PlayersOnCourtAfterSubstitutionsHashSet = new HashSet<long>(team1PlayersOnCourtAfterSubs);
            Team2PlayersOnCourtAfterSubstitutionsHashSet = new HashSet<long>(team2PlayersOnCourtAfterSubs);
        }
    }
}
