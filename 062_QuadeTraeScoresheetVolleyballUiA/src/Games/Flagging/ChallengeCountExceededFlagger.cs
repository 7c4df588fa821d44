/*
 * Flags each team challenge that pushes its caller's tally past the ruleset's per-team maximum.
 * When a challenge action with a finished workflow is modified, it walks the given challenge
 * actions in list order. It counts those that consume a request, flags the ones whose running
 * count is over the limit and unflags the rest. Whether the tally spans the game or one set
 * follows IsCurrentGamesetFlagger: when challenges reset each set, GameActionFlagger passes only
 * the modified action's set.
 */
using System.Collections.Generic;
using System.Linq;
using static QuadeTra.eScoresheet.Volleyball.Domain.Shared.GameRuleset;
using QuadeTra.eScoresheet.Volleyball.UiAggregation.Games.Models.ActionLogging;

namespace QuadeTra.eScoresheet.Volleyball.UiAggregation.Games.Flagging
{
    public class ChallengeCountExceededFlagger : IGameActionFlagger
    {
        public FlagType FlaggerFlagType => FlagType.ChallengeCountExceeded;
        public bool IsCurrentGamesetFlagger => Ruleset.Challenge.IsResetForEachSet;

        public IEnumerable<GameAction> UpdateGameActionFlags(string fixtureId, GameAction modifiedGameAction, GameAction[] actions)
        {
            if (Ruleset.Challenge.IsEnabled && modifiedGameAction.Type == ActionType.Challenge)
            {
                // An unfinished workflow ends the sequence before any flag is touched. Because
                // this is an iterator, nothing here runs until the caller enumerates it.
                if (!modifiedGameAction.IsWorkflowFinished)
                {
                    yield break;
                }

                var challengeActions = actions.Where(x => x.Type == ActionType.Challenge).Cast<ChallengeAction>();
                // Counts start at zero on every call and are rebuilt from the list, so no tally
                // carries over between calls.
                var challengeCount = new ChallengeCount();
                foreach (var action in challengeActions)
                {
                    var shouldBeFlagged = false;
                    if (ShouldChallengeBeConsumed(action))
                    {
                        challengeCount = IncreaseChallengeCount(action, challengeCount);
                        // Example with MaxRequestsPerTeam = 2: team one's third consumed challenge
                        // makes its count 3, and 3 > 2 flags it, while its first two stay
                        // unflagged.
                        shouldBeFlagged = ValidateCount(action, challengeCount);
                    }

                    // Actions that consume nothing are passed false, which clears any flag set on
                    // an earlier pass; only actions for which TryUpdateFlag returns true are
                    // yielded.
                    if (action.TryUpdateFlag(shouldBeFlagged, FlaggerFlagType))
                    {
                        yield return action;
                    }
                }
            }
        }

        private bool ValidateCount(ChallengeAction action, ChallengeCount challengeCount)
        {
            if (action.Caller != null)
            {
                switch (action.Caller)
                {
                    case ChallengeCaller.TeamOne:
                        return challengeCount.TeamOneChallengeCount > Ruleset.Challenge.MaxRequestsPerTeam;
                    case ChallengeCaller.TeamTwo:
                        return challengeCount.TeamTwoChallengeCount > Ruleset.Challenge.MaxRequestsPerTeam;
                }
            }
            return false;
        }

        private static ChallengeCount IncreaseChallengeCount(ChallengeAction action, ChallengeCount count)
        {
            if (action.Caller != null)
            {
                switch (action.Caller)
                {
                    case ChallengeCaller.TeamOne:
                        count.TeamOneChallengeCount++;
                        break;
                    case ChallengeCaller.TeamTwo:
                        count.TeamTwoChallengeCount++;
                        break;
                }
            }
            return count;
        }

        /// <summary>
        /// Referee challenges never consume a request. Unsuccessful ones always do, and successful
        /// or picture-unavailable ones do only when the ruleset enables it. A null outcome consumes
        /// nothing.
        /// </summary>
        private static bool ShouldChallengeBeConsumed(ChallengeAction challengeAction) =>
            IsTeamChallenge(challengeAction.Caller) &&
            (
                challengeAction.Outcome == ChallengeOutcome.Unsuccessful ||
                IsSuccessful(challengeAction.Outcome) ||
                IsPictureUnavailable(challengeAction.Outcome)
            );

        private static bool IsTeamChallenge(ChallengeCaller? caller) => caller != ChallengeCaller.Referee;

        private static bool IsPictureUnavailable(ChallengeOutcome? outcome) => Ruleset.Challenge.IsConsumedIfPictureUnavailable && outcome == ChallengeOutcome.PictureUnavailable;

        private static bool IsSuccessful(ChallengeOutcome? outcome) => Ruleset.Challenge.IsConsumedIfSuccessful && outcome == ChallengeOutcome.Successful;
    }

    public class ChallengeCount
    {
        public int TeamOneChallengeCount { get; set; }
        public int TeamTwoChallengeCount { get; set; }
    }
}
