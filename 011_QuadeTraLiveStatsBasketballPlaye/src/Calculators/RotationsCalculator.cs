/*
 * Splits one team's game into lineup intervals: one per substitution group that touches the team,
 * plus a final open one. Each interval runs from the previous group's time, or the match start, to
 * the next group's time. It carries the lineup on court during that stretch and the substitution
 * IDs at both ends.
 */
using System.Collections.Generic;
using System.Linq;
using QuadeTra.LiveStats.Basketball.Aggregators.Common;
using QuadeTra.LiveStats.Basketball.DataContracts;
using QuadeTra.LiveStats.Basketball.DataContracts.Events;
using QuadeTra.LiveStats.Basketball.PlayersOnCourtCalculator.Model;

namespace QuadeTra.LiveStats.Basketball.PlayersOnCourtCalculator.Calculators
{
    internal static class RotationsCalculator
    {
        internal static IEnumerable<RotationIntervalWithSub> GetRotations(TeamIdDto teamId, SubstitutionGroupBase[] substitutionGroups, 
            PlayersOnCourt starters, GameRulesInfoDto gameRules)
        {
            var result = new List<RotationIntervalWithSub>();
            
            // Returns an empty list when either team's starters are missing or empty, even if only
            // the other team is asked for.
            if (starters?[TeamIdDto.Team1] == null || starters[TeamIdDto.Team2] == null ||
                !starters[TeamIdDto.Team1].Any() || !starters[TeamIdDto.Team2].Any())
            {
                return result;
            }

            var playersIds = teamId == TeamIdDto.Team1
                ? starters[TeamIdDto.Team1].ToArray()
                : starters[TeamIdDto.Team2].ToArray();
            
            var from = GameTime.GetMatchStartTime(gameRules);
            
            int? previousSubId = null;
            foreach (var sg in substitutionGroups.Where(sg => sg.ContainsTeamSubstitution(teamId)))
            {
                // GetFirstSubId throws when the team has no substitution in the group; the filter
                // above rules that out.
                var subId = sg.GetFirstSubId(teamId);
                // ToArray gives each interval its own copy of the lineup.
                result.Add(new RotationIntervalWithSub(playersIds.ToArray(), from, previousSubId, sg.GameTime, subId));
                previousSubId = subId;
                from = sg.GameTime;
                playersIds = sg.PlayersOnCourt(teamId);
            }

            // With groups at 3:00 and 7:00 this yields start–3:00 (no FromSubId), then 3:00–7:00,
            // and finally 7:00 onward with null To and ToSubId.
            result.Add(new RotationIntervalWithSub(playersIds.ToArray(), from, previousSubId, null, null));
            
            return result;
        }
    }
}
