using QuadeTra.LiveStats.Basketball.Altavel.DataContracts;
using QuadeTra.LiveStats.Core.Extensions;

namespace QuadeTra.LiveStats.Basketball.Altavel.BoxScore.Statistics
{
    /// <summary>
    /// Coach and bench fouls stand on the team; a typed foul of no other kind (unsportsmanlike,
    /// disqualifying) is counted as other.
    /// </summary>
    internal partial class FoulStatistic
    {
        public bool IsTeamFoul => foulType.In(ActionSubtypeDto.BenchTechnical, ActionSubtypeDto.CoachTechnical, ActionSubtypeDto.CoachDisqualifying);

        public bool IsOtherFoulType => foulType != ActionSubtypeDto.None && !IsTechnicalFoul && !IsOffensiveFoul && !IsPersonalFoul && !IsTeamFoul;
    }
}
