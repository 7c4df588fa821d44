/*
 * Records a steal, tied through ParentId to the turnover it caused. Apply increments StealsCount
 * on every entry FindEntries returns for the team and player.
 */
using QuadeTra.LiveStats.Basketball.Altavel.Aggregators.Common;
using QuadeTra.LiveStats.Basketball.Altavel.DataContracts;
using QuadeTra.LiveStats.Core.Extensions;

namespace QuadeTra.LiveStats.Basketball.Altavel.BoxScore.Statistics
{
    internal class StealStatistic : ChildStatistic
    {
        public StealStatistic(int gameActionId, TeamIdDto teamId, int playerId, GameTime time, int turnoverId)
            : base(gameActionId, teamId, time, turnoverId)
        {
            PlayerId = playerId;
        }

        public override void Apply(Model.BoxScore boxScore) => boxScore.FindEntries(TeamId, PlayerId).ForEach(e => e.StealsCount++);
    }
}
