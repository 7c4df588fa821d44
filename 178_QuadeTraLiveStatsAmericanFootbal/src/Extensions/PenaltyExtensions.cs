/*
 * Reads per-penalty rule data. GetConfig picks the offense or defense configuration from the
 * penalty's rule description. Each flag or yard helper reads one field of that configuration and
 * falls back to false or 0 when there is none.
 */
using QuadeTra.LiveStats.AmericanFootball.Domain.Shared.Extension;
using QuadeTra.LiveStats.AmericanFootball.Domain.Shared.LeagueRulesets.Rules;
using QuadeTra.LiveStats.AmericanFootball.Domain.Shared.Penalties;
using QuadeTra.LiveStats.AmericanFootball.SharedAggregators.ActionLogs.Actions;

namespace QuadeTra.LiveStats.AmericanFootball.SharedAggregators.Extensions
{
  public static class PenaltyExtensions
  {
    public static bool IsDefensivePassInterferencePenalty(this Penalty penalty)
    {
      // Because && binds tighter than ||, this is true for pass interference by any team other
      // than the offense, and for illegal contact by either team.
      if (penalty.Reason == PenaltyReason.PassInterference &&
          penalty.OffenseTeamId != penalty.TeamId ||
          penalty.Reason == PenaltyReason.IllegalContact)
      {
        return true;
      }

      return false;
    }

    public static bool IsAutoFirstDown(this Penalty penalty, PenaltyRules penaltyRules)
    {
      return penalty.GetConfig(penaltyRules)?.AutoFirstDown ?? false;
    }

    public static bool IsConditionalFirstDown(this Penalty penalty, PenaltyRules penaltyRules)
    {
      return penalty.GetConfig(penaltyRules)?.ConditionalFirstDown ?? false;
    }

    public static bool IsLossOfADown(this Penalty penalty, PenaltyRules penaltyRules)
    {
      return penalty.GetConfig(penaltyRules)?.LossOfADown ?? false;
    }

    public static bool IsConditionalLossOfADown(this Penalty penalty, PenaltyRules penaltyRules)
    {
      return penalty.GetConfig(penaltyRules)?.ConditionalLossOfADown ?? false;
    }

    public static int GetPenaltyYards(this Penalty penalty, PenaltyRules penaltyRules)
    {
      // A penalty that is not accepted counts 0 yards even when the rules give a distance.
      return penalty.IsAccepted() ? penalty.GetConfig(penaltyRules)?.Yards ?? 0 : 0;
    }

    public static PenaltyTeamConfig GetConfig(this Penalty penalty, PenaltyRules penaltyRules)
    {
      // Without a team or a reason no description can be chosen, so this returns null and every
      // helper above returns false or 0.
      if (penalty.TeamId == null || penalty.Reason == null)
        return null;

      var penaltyDescription = penaltyRules.GetPenaltyDescription(penalty.Reason.Value);
      // A penalty by team B while team A is on offense uses DefenseConfig. A null OffenseTeamId
      // also differs from the non-null TeamId, so that case uses DefenseConfig too.
      if (penalty.OffenseTeamId != penalty.TeamId)
        return penaltyDescription.DefenseConfig;

      return penaltyDescription.OffenseConfig;
    }
  }
}
