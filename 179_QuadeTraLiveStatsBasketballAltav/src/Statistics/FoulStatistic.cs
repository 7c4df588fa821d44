/*
 * Records a foul whose subtype is supplied later through SetFoulType; until then foulType holds
 * the enum's default value. A team foul updates only the team entry and clears PlayerId. Any other
 * foul updates each matching entry's counter for its type plus TotalFoulsCount.
 */
using QuadeTra.LiveStats.Basketball.Altavel.Aggregators.Common;
using QuadeTra.LiveStats.Basketball.Altavel.DataContracts;
using QuadeTra.LiveStats.Core.Extensions;

namespace QuadeTra.LiveStats.Basketball.Altavel.BoxScore.Statistics
{
    internal partial class FoulStatistic : BoxScoreStatistic
    {
        private ActionSubtypeDto foulType;

        public bool IsTechnicalFoul => foulType == ActionSubtypeDto.Technical;
        public bool IsOffensiveFoul => foulType == ActionSubtypeDto.Offensive;
        /// <summary>
        /// Shooting and non-shooting fouls both count as personal fouls.
        /// </summary>
        public bool IsPersonalFoul => foulType.In(ActionSubtypeDto.Shooting, ActionSubtypeDto.NonShooting);

        public FoulStatistic(int gameActionId, TeamIdDto teamId, GameTime time) : base(gameActionId, teamId, time)
        {
            foulType = default(ActionSubtypeDto);
        }

        /// <summary>
        /// Should run before Apply, since Apply reads the type. When the new type is a team foul,
        /// any player already assigned is dropped.
        /// </summary>
        public void SetFoulType(ActionSubtypeDto foulSubtype)
        {            
            foulType = foulSubtype;
            if (IsTeamFoul)
            {
                PlayerId = null;
            }
        }

        public override void Apply(Model.BoxScore boxScore)
        {
            if (IsTeamFoul)
            {
                // Team fouls raise both TeamFoulsCount and TotalFoulsCount on the team entry only,
                // and return before any player entries are touched.
                var teamEntry = boxScore.GetTeamEntry(TeamId);
                teamEntry.TeamFoulsCount++;
                teamEntry.TotalFoulsCount++;
                return;
            }

            boxScore.FindEntries(TeamId, PlayerId)
                .ForEach(e =>
                {
                    if (IsTechnicalFoul) e.TechnicalFoulsCount++;
                    if (IsOffensiveFoul) e.OffensiveFoulsCount++;
                    if (IsPersonalFoul) e.PersonalFoulsCount++;
                    if (IsOtherFoulType) e.OtherFoulsCount++;

                    // Raised once per entry whatever the foul type, so TotalFoulsCount also covers
                    // fouls outside the named categories.
                    e.TotalFoulsCount++;
                });
        }
    }
}
