/*
 * Records one foul action into a box score. The foul subtype is set after construction. Applying
 * it either raises the team-level counters or raises the per-category counters on every entry
 * found for the team and player.
 */
using QuadeTra.LiveStats.Basketball.Aggregators.Common;
using QuadeTra.LiveStats.Basketball.BoxScore.Model;
using QuadeTra.LiveStats.Basketball.DataContracts;
using QuadeTra.LiveStats.Core;

namespace QuadeTra.LiveStats.Basketball.BoxScore.Statistics;

internal sealed partial class FoulStatistic : BoxScoreStatistic
{
    public ActionSubtypeDto FoulType { get; private set; }
    public bool IsOffensiveFoul => FoulType is ActionSubtypeDto.Offensive;
    public bool IsMajorFoul => FoulType.In(ActionSubtypeDto.Unsportsmanlike, ActionSubtypeDto.Disqualifying)
                                || IsTechnicalFoul
                                || IsTeamFoul
                                || ShouldNotAggregate;


    public FoulStatistic(int gameActionId, TeamIdDto teamId, GameTime time) : base(gameActionId, teamId, time)
    {
        // FoulType stays None until SetFoulType runs, so Apply should be called after it for the
        // categories to count.
        FoulType = ActionSubtypeDto.None;
    }

    public void SetFoulType(ActionSubtypeDto foulSubtype)
    {
        FoulType = foulSubtype;

        if (IsTeamFoul)
        {
            PlayerId = null; // team foul has no player
        }
    }

    public override void Apply(Model.BoxScore boxScore)
    {
        // Non-aggregated fouls return here and leave every counter unchanged.
        if (ShouldNotAggregate)
            return;

        if (IsTeamFoul)
        {
            var teamEntry = boxScore.GetTeamEntry(TeamId);

            teamEntry.TeamFoulsCount++;
            teamEntry.TotalFoulsCount++;
            // A team foul also counts as technical, but only on the team entry; no player entry is
            // touched.
            teamEntry.TechnicalFoulsCount++;
            return;
        }

        var entries = boxScore.FindEntries(TeamId, PlayerId);

        foreach (var entry in entries)
        {
            // These checks are independent, so one foul may raise several category counters, while
            // the total rises exactly once per entry.
            if (IsTechnicalFoul)
                entry.TechnicalFoulsCount++;

            if (IsOffensiveFoul)
                entry.OffensiveFoulsCount++;

            if (IsPersonalFoul)
                entry.PersonalFoulsCount++;

            if (IsOtherFoulType)
                entry.OtherFoulsCount++;

            entry.TotalFoulsCount++;
        }
    }
}
