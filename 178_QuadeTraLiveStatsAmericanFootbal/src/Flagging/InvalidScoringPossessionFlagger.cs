/*
 * Flags a touchdown or safety whose credited team contradicts who had the ball when it was scored.
 * The play's actions are replayed in metadata order, starting from the play's team. Possession
 * switches on onside recoveries, interceptions, returns and recoveries. A touchdown must go to the
 * resulting team and a safety must not. Only the updated scoring action's flag is touched.
 */
namespace QuadeTra.LiveStats.AmericanFootball.SharedAggregators.Flagging
{
    using System.Collections.Generic;
    using System.Linq;

    using QuadeTra.LiveStats.AmericanFootball.Domain.Shared;
    using QuadeTra.LiveStats.AmericanFootball.Domain.Shared.Extension;
    using QuadeTra.LiveStats.AmericanFootball.SharedAggregators.ActionLogs;
    using QuadeTra.LiveStats.AmericanFootball.SharedAggregators.ActionLogs.Actions;
    using QuadeTra.LiveStats.AmericanFootball.SharedAggregators.Properties;
    using QuadeTra.LiveStats.Core;

    public class InvalidScoringPossessionFlagger : IGameActionFlagger
    {
        public bool IsApplicable(GameAction action)
        {
            return action.Type.In(
                ActionType.Touchdown,
                ActionType.Safety);
        }

        public IEnumerable<GameAction> UpdateGameActionFlags(
            GameAction updatedAction,
            FlaggerMetadata metadata)
        {
            // Both casts assume IsApplicable passed; a touchdown or safety action that is not a
            // PlayGameAction and an IScoringAction throws InvalidCastException.
            var updatedPlayAction = (PlayGameAction) updatedAction;

            var play = metadata.Plays.FirstOrDefault(x => x.Id == updatedPlayAction.PlayId);
            if (play == null)
            {
                yield break;
            }

            var playActions = metadata.Actions
                .OfType<PlayGameAction>()
                .Where(x => x.PlayId == updatedPlayAction.PlayId)
                .ToArray();
            // Nothing is flagged or cleared when metadata holds no action for this play.
            if (!playActions.Any())
            {
                yield break;
            }

            var scoringTeamId = ((IScoringAction) updatedPlayAction).GetTeam();

            // Example: the play team is Home and an intercepted pass switches possession to Away.
            // A touchdown credited to Away passes, while a safety credited to Away is flagged.
            var playHasInvalidScoringTeamId = updatedPlayAction.Type switch
            {
                ActionType.Touchdown => GetTeamInPossessionBeforeScoringAction(playActions, play.TeamId) !=
                                        scoringTeamId,
                ActionType.Safety => GetTeamInPossessionBeforeScoringAction(playActions, play.TeamId) ==
                                     scoringTeamId,
                _ => false
            };

            if (updatedPlayAction.TryUpdateFlag(
                Resources
                    .Flag_InvalidPossessionForScoringEvent,
                playHasInvalidScoringTeamId))
            {
                yield return updatedPlayAction;
            }
        }

        internal TeamId GetTeamInPossessionBeforeScoringAction(
            IEnumerable<GameAction> playActions,
            TeamId playTeamId)
        {
            // Possession starts with the play's team, and every action of the play is folded in
            // order, including any listed after the scoring action.
            var teamId = playTeamId;

            foreach (var playAction in playActions)
            {
                switch (playAction.Type)
                {
                    case ActionType.Kickoff:
                        var kickoff = (KickoffAction) playAction;
                        // Only onside kicks with a known recovering team move possession; other
                        // kickoffs keep the current team.
                        if (kickoff.IsOnside)
                        {
                            if (kickoff.OnsideRecoverTeamId.HasValue)
                            {
                                teamId = kickoff.OnsideRecoverTeamId.Value;
                            }
                        }

                        break;
                    case ActionType.Pass:
                        if (((PassAction) playAction).Result == PassResult.Intercepted)
                        {
                            // An interception flips possession to the opposite team instead of
                            // reading a team from the action.
                            teamId = teamId.GetOppositeTeam();
                        }

                        break;
                    case ActionType.Return:
                        var returnAction = (ReturnAction) playAction;
                        teamId = returnAction.TeamId;
                        break;
                    case ActionType.Recover:
                        var recover = (RecoverAction) playAction;
                        if (recover.TeamId.HasValue)
                        {
                            teamId = recover.TeamId.Value;
                        }

                        break;
                    // Rushes, laterals and every unlisted action type leave possession unchanged.
                    case ActionType.Rush: break;
                    case ActionType.Lateral: break;
                }
            }

            return teamId;
        }
    }
}
