/*
 * Records an offensive or defensive rebound, tied through ParentId to the missed shot. Unlike the
 * statistics that use FindEntries, exactly one entry is updated: the player's entry when PlayerId
 * is set, otherwise the team entry.
 */
using QuadeTra.LiveStats.Basketball.Altavel.Aggregators.Common;
using QuadeTra.LiveStats.Basketball.Altavel.BoxScore.Model;
using QuadeTra.LiveStats.Basketball.Altavel.DataContracts;

namespace QuadeTra.LiveStats.Basketball.Altavel.BoxScore.Statistics
{
    internal class ReboundStatistic : ChildStatistic
    {
        public bool IsOffensive { get; set; }

        public ReboundStatistic(int gameActionId, TeamIdDto teamId, int? playerId, GameTime time, bool isOffensive, int shotId)
            : base(gameActionId, teamId, time, shotId)
        {
            IsOffensive = isOffensive;
            PlayerId = playerId;
        }

        public override void Apply(Model.BoxScore boxScore) => UpdateReboundStatistics(boxScore);

        /// <summary>
        /// Chooses the target entry. A rebound with no player is a team rebound and goes to the
        /// team entry.
        /// </summary>
        private void UpdateReboundStatistics(Model.BoxScore boxScore)
        {
            if (PlayerId.HasValue)
            {
                UpdateReboundStatistics(boxScore.GetPlayerEntry(TeamId, PlayerId.Value));
                return;
            }
            
            UpdateReboundStatistics(boxScore.GetTeamEntry(TeamId));
        }

        /// <summary>
        /// Raises the offensive count when IsOffensive is set, otherwise the defensive count, never
        /// both.
        /// </summary>
        private void UpdateReboundStatistics(Entry entry)
        {
            if (IsOffensive)
            {
                entry.OffensiveReboundsCount++;
                return;
            }

            entry.DefensiveReboundsCount++;            
        }
    }
}
