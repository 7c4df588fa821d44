/*
 * One round of a shootout: a kick for each team, stored in the TeamsValue base, whose team one and
 * team two slots the named getters read.
 */
using QuadeTra.LiveStats.Football.Shared;

namespace QuadeTra.LiveStats.Football.ReportingService.Reports.Models.Penalty;

public sealed class PenaltyShootout : TeamsValue<PenaltyKick>
{
    public PenaltyShootout()
    {
    }

    public PenaltyShootout(PenaltyKick teamOnePenaltyKick, PenaltyKick teamTwoPenaltyKick)
        : base(teamOnePenaltyKick, teamTwoPenaltyKick)
    {
    }

    public PenaltyKick TeamOnePenaltyKick => TeamOneValue;

    public PenaltyKick TeamTwoPenaltyKick => TeamTwoValue;
}
