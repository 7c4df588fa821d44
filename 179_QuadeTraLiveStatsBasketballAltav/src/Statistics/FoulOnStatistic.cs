/*
 * Records the drawing of a foul, tied through ParentId to that foul. Apply increments FoulOnCount
 * on every entry FindEntries returns for the team and player.
 */
using QuadeTra.LiveStats.Basketball.Altavel.Aggregators.Common;
using QuadeTra.LiveStats.Basketball.Altavel.DataContracts;
using QuadeTra.LiveStats.Core.Extensions;

namespace QuadeTra.LiveStats.Basketball.Altavel.BoxScore.Statistics
{
    internal class FoulOnStatistic : ChildStatistic
    {
        public FoulOnStatistic(int gameActionId, TeamIdDto teamId, int playerId, GameTime time, int foulId)
            : base(gameActionId, teamId, time, foulId)
        {
            PlayerId = playerId;
        }

        public override void Apply(Model.BoxScore boxScore) => boxScore.FindEntries(TeamId, PlayerId).ForEach(e => e.FoulOnCount++);
    }
}
