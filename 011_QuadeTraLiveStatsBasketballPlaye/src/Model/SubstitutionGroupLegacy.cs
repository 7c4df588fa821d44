/*
 * Derives each team's lineup after the group from the given player IDs by replaying the group's
 * substitutions in list order. An out removes the player and an in adds them.
 */
using System;
using QuadeTra.LiveStats.Basketball.Aggregators.Common;
using QuadeTra.LiveStats.Basketball.DataContracts;

namespace QuadeTra.LiveStats.Basketball.PlayersOnCourtCalculator.Model
{
    internal class SubstitutionGroupLegacy: SubstitutionGroupBase
    {
        public SubstitutionGroupLegacy(Guid id, GameTime gameTime): base(id, gameTime)
        {
        }

        public override void SetPlayersOnCourt(System.Collections.Generic.IEnumerable<long> team1PlayersOnCourtAfterSubs, System.Collections.Generic.IEnumerable<long> team2PlayersOnCourtAfterSubs)
        {
            Team1PlayersOnCourtAfterSubstitutionsHashSet = new System.Collections.Generic.HashSet<long>(team1PlayersOnCourtAfterSubs);
            Team2PlayersOnCourtAfterSubstitutionsHashSet = new System.Collections.Generic.HashSet<long>(team2PlayersOnCourtAfterSubs);

            foreach (var sub in Substitutions)
            {
                UpdatePlayersOnCourt(sub);
            }
        }

        private void UpdatePlayersOnCourt(Substitution sub)
        {
            // Any team other than Team1 goes to the Team2 set.
            var team = sub.TeamId == TeamIdDto.Team1
                ? Team1PlayersOnCourtAfterSubstitutionsHashSet
                : Team2PlayersOnCourtAfterSubstitutionsHashSet;

            // HashSet ignores removing an absent ID and adding one already present. For example,
            // {1,2,3,4,5} with out 1 and in 6 gives {2,3,4,5,6} in either order.
            if (sub.IsOut)
            {
                team.Remove(sub.PlayerId);
            }
            else
            {
                team.Add(sub.PlayerId);
            }
        }
    }
}
