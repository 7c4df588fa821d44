/*
 * Carries a substitution's team and time as a statistic; Apply leaves the box score unchanged.
 */
using QuadeTra.LiveStats.Basketball.Altavel.Aggregators.Common;
using QuadeTra.LiveStats.Basketball.Altavel.DataContracts;

namespace QuadeTra.LiveStats.Basketball.Altavel.BoxScore.Statistics
{
    internal class SubstitutionStatistic : BoxScoreStatistic
    {
        public SubstitutionStatistic(int gameActionId, TeamIdDto teamId, GameTime time) : base(gameActionId, teamId, time)
        {
        }

        public override void Apply(Model.BoxScore boxScore) { }
    }
}
