/*
 * Records an assist tied to the shot it set up, whose id becomes ParentId. Apply increments
 * AssistsCount on every entry FindEntries returns for the team and player.
 */
using QuadeTra.LiveStats.Basketball.Altavel.Aggregators.Common;
using QuadeTra.LiveStats.Basketball.Altavel.DataContracts;
using QuadeTra.LiveStats.Core.Extensions;

namespace QuadeTra.LiveStats.Basketball.Altavel.BoxScore.Statistics
{
    internal class AssistStatistic : ChildStatistic
    {
        public AssistStatistic(int gameActionId, TeamIdDto teamId, int playerId, GameTime time, int shotId) : base(gameActionId, teamId, time, shotId)
        {
            PlayerId = playerId;
        }

        public override void Apply(Model.BoxScore boxScore) => boxScore.FindEntries(TeamId, PlayerId).ForEach(e => e.AssistsCount++);
    }
}
