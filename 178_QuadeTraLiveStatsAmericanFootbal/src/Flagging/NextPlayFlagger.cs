/*
 * Compares a play with the expected next play that the previous play defines, and sets or clears
 * wrong-type, team, down, line-of-scrimmage, first-down-line and remaining-distance flags.
 * UpdatePlayFlags walks metadata.Plays in order to find the play with the given id and the play
 * before it. It calls FlagPlay for that pair, then for the following play against the target. When
 * FlagPlay changes any flag, it assigns the play's flags to the play's starting game action and
 * returns that action, so at most two actions come back.
 */
using System.Collections.Generic;
using System.Linq;
using QuadeTra.LiveStats.AmericanFootball.Domain.Shared;
using QuadeTra.LiveStats.AmericanFootball.SharedAggregators.ActionLogs;
using QuadeTra.LiveStats.AmericanFootball.SharedAggregators.ActionLogs.Actions;
using QuadeTra.LiveStats.AmericanFootball.SharedAggregators.Extensions;
using QuadeTra.LiveStats.AmericanFootball.SharedAggregators.Services;
using QuadeTra.LiveStats.Core;

namespace QuadeTra.LiveStats.AmericanFootball.SharedAggregators.Flagging
{
    public class NextPlayFlagger : IPlayFlagger
    {
        private readonly ILeagueRulesetService _leagueRulesetService;

        public NextPlayFlagger(
            ILeagueRulesetService leagueRulesetService
        )
        {
            Guard.ArgumentNotNull(leagueRulesetService, nameof(leagueRulesetService));

            _leagueRulesetService = leagueRulesetService;
        }

        public IEnumerable<GameAction> UpdatePlayFlags(System.Guid playId, FlaggerMetadata metadata)
        {
            var playsFlagged = new HashSet<GameAction>();

            Play targetPlay = null;
            Play previousPlay = null;
            // Each pass records the current play as targetPlay before the id test, so previousPlay
            // trails it by one play.
            foreach (var play in metadata.Plays)
            {
                targetPlay = play;

                if (targetPlay.Id == playId)
                {
                    break;
                }

                previousPlay = play;
            }

            // Both references stay null only when Plays is empty. A match on the first play leaves
            // previousPlay null, which FlagPlay answers with null.
            if (ReferenceEquals(targetPlay, previousPlay))
            {
                return playsFlagged;
            }

            var flagged = FlagPlay(metadata, targetPlay, previousPlay, metadata.Actions);
            if (flagged != null)
            {
                playsFlagged.Add(flagged);
            }

            // The target's position is looked up again to reach the play after it; nothing is
            // added when the target is the last play.
            int indexOfPlay = System.Array.IndexOf(metadata.Plays, targetPlay);
            if (indexOfPlay != -1 && indexOfPlay < metadata.Plays.Length - 1)
            {
                var nextPlay = metadata.Plays[indexOfPlay + 1];
                var nextFlagged = FlagPlay(metadata, nextPlay, targetPlay, metadata.Actions);
                if (nextFlagged != null)
                {
                    playsFlagged.Add(nextFlagged);
                }
            }

            return playsFlagged;
        }

        private GameAction FlagPlay(FlaggerMetadata metadata, Play play, Play previousPlay, IEnumerable<GameAction> gameActions)
        {
            // Nothing is checked without a previous play that carries a NextPlayDefinition.
            if (play == null || previousPlay?.NextPlayDefinition == null)
            {
                return null;
            }

            var leagueRuleset = _leagueRulesetService.GetLeagueRuleset(metadata.FixtureId);
            // In an overtime period, or a period that starts with a coin toss under the ruleset's
            // every-nth-overtime setting, a previous play from a different period is not compared
            // and the play's flags are left untouched.
            if (play.Period.StartsWithCoinToss(leagueRuleset.CoinToss.OccursEveryNthOvertimePeriod) || play.Period.IsOvertime())
            {
                if (previousPlay.Period != play.Period)
                {
                    return null;
                }
            }

            var nextPlayDefinition = previousPlay.NextPlayDefinition;
            // Each TryUpdateFlag call sits before "|| changed", so all six flags are always
            // updated. With changed on the left, the OR would short-circuit and skip later updates
            // once one had changed.
            var changed = play.TryUpdateFlag(Properties.Resources.Flag_WrongPlayTypeFlag,
                nextPlayDefinition.PlayType != play.PlayType);
            changed = play.TryUpdateFlag(Properties.Resources.Flag_WrongTeamFlag,
                nextPlayDefinition.TeamId != play.TeamId) || changed;
            changed = play.TryUpdateFlag(Properties.Resources.Flag_WrongDownNumberFlag,
                nextPlayDefinition.DownNumber != play.DownNumber) || changed;
            changed = play.TryUpdateFlag(Properties.Resources.Flag_WrongLineOfScrimmageFlag,
                nextPlayDefinition.LineOfScrimmage != play.LineOfScrimmage) || changed;
            changed = play.TryUpdateFlag(Properties.Resources.Flag_WrongFirstDownLineFlag,
                nextPlayDefinition.FirstDownLine != play.FirstDownLine) || changed;
            // Remaining distance is compared through GetRemainingDistanceOrDefault with the
            // league's field settings on both sides.
            changed = play.TryUpdateFlag(Properties.Resources.Flag_WrongRemainingDistanceFlag,
                    nextPlayDefinition.GetRemainingDistanceOrDefault(leagueRuleset.Field) !=
                    play.GetRemainingDistanceOrDefault(leagueRuleset.Field)) || changed;

            if (!changed)
            {
                return null;
            }

            // If no action has the play's StartingGameActionId, null is returned even though the
            // play's own flags changed.
            var targetAction = gameActions.FirstOrDefault(x => x.Id == play.StartingGameActionId);

            if (targetAction == null)
            {
                return null;
            }

            // play.Flags is assigned to the action, replacing whatever flags the action held.
            targetAction.Flags = play.Flags;

            return targetAction;
        }
    }
}
