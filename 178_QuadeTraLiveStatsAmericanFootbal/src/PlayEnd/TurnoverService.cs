/*
 * Decides whether a play ended in a turnover by scanning its actions once. It returns at the first
 * interception, at the first recovery by a team other than the one that fumbled or muffed just
 * before, or at a touchback straight after a fumble.
 */
using QuadeTra.LiveStats.AmericanFootball.Domain.Shared;
using QuadeTra.LiveStats.AmericanFootball.SharedAggregators.ActionLogs.Actions;

namespace QuadeTra.LiveStats.AmericanFootball.SharedAggregators.PlayEnd
{
    public static class TurnoverService
    {
        public static bool IsTurnover(TeamId playTeam, GameAction[] playActions)
        {
            GameAction previousAction = null;

            foreach (var playAction in playActions)
            {
                switch (playAction)
                {
                    case PassAction passAction when passAction.Result == PassResult.Intercepted:
                        return true;

                    case RecoverAction recoverAction when recoverAction.TeamId != null:
                        if ((previousAction is FumbleAction fumbleAction && fumbleAction.TeamId != recoverAction.TeamId) ||
                            (previousAction is MuffAction muffAction && muffAction.TeamId != recoverAction.TeamId))
                        {
                            return true;
                        }

                        break;

                    case TouchbackAction _ when previousAction is FumbleAction _:
                        return true;
                }

                // Penalty actions are never stored as the previous action, so a penalty between a
                // fumble and its recovery or touchback still leaves the two linked.
                if (!(playAction is PenaltiesAction))
                {
                    previousAction = playAction;
                }
            }

            return false;
        }
    }
}
