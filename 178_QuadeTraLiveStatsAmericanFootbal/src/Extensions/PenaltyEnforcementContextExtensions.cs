/*
 * Finds the yard line a play ends on for penalty enforcement. It uses the penalties action's
 * succeeding spot when that is set, and otherwise the yard line of the action just before the
 * penalties action in the play's action list.
 */
using System;
using System.Linq;
using QuadeTra.LiveStats.AmericanFootball.Domain.Shared;
using QuadeTra.LiveStats.AmericanFootball.SharedAggregators.ActionLogs.Actions;
using QuadeTra.LiveStats.AmericanFootball.SharedAggregators.Services;

namespace QuadeTra.LiveStats.AmericanFootball.SharedAggregators.Extensions
{
  public static class PenaltyEnforcementContextExtensions
  {
    internal static YardLine GetEndingYardLine(this PenaltyEnforcementContext enforcementContext)
    {
      var penaltiesAction = enforcementContext.PenaltiesAction;
      return penaltiesAction?.SucceedingSpot ?? GetYardLineBeforePenalties(enforcementContext.PlayActions, penaltiesAction);
    }

    private static YardLine GetYardLineBeforePenalties(
      GameAction[] playActions,
      PenaltiesAction penaltiesAction)
    {
      // Only the immediately preceding action is checked. The result is null if that action has no
      // yard line, or if the penalties action is not found, because the index is -1 and Take
      // yields nothing.
      var pastActionIndex = Array.IndexOf(playActions, penaltiesAction);
      var lastPlayAction = playActions.Take(pastActionIndex).LastOrDefault();
      return (lastPlayAction as IActionWithYardLine)?.YardLine;
    }
  }
}
