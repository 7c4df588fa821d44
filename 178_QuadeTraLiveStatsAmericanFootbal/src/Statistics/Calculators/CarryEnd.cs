using QuadeTra.LiveStats.AmericanFootball.Domain.Shared;
using QuadeTra.LiveStats.AmericanFootball.SharedAggregators.ActionLogs.Actions;

namespace QuadeTra.LiveStats.AmericanFootball.SharedAggregators.Statistics.Calculators
{
    /// <summary>
    /// Where a run with the ball that begins at one action of a play ends: at the next action that
    /// carries a yard line, or in the opponents' end zone when the running team scores first.
    /// Null while the play holds no such action.
    /// </summary>
    internal static class CarryEnd
    {
        internal static YardLine Find(GameAction[] playActions, GameAction start, TeamId runningTeam, out bool touchdown)
        {
            touchdown = false;
            foreach (var action in playActions.SkipWhile(x => x.Id != start.Id).Skip(1))
            {
                if (action is TouchdownAction touchdownAction && touchdownAction.TeamId == runningTeam)
                {
                    touchdown = true;
                    return new YardLine(touchdownAction.EndZone);
                }

                if (action is IActionWithYardLine withYardLine && withYardLine.YardLine != null)
                {
                    return withYardLine.YardLine;
                }
            }

            return null;
        }
    }

    /// <summary>
    /// The action that put the ball in a returner's hands: the last interception, recovery,
    /// fumble, muff or kick before the return.
    /// </summary>
    internal static class ReturnSource
    {
        internal static GameAction Of(GameAction[] playActions, ReturnAction returnAction)
        {
            return playActions.TakeWhile(x => x.Id != returnAction.Id).LastOrDefault(x =>
                x is PassAction { Result: PassResult.Intercepted } or RecoverAction or FumbleAction or MuffAction
                    or PuntAction or KickoffAction or FieldGoalAction);
        }
    }
}
