/*
 * For a TouchdownAction on a Try play, produces a successful two-point conversion message. On
 * other plays it produces the touchdown message with an optional nullified note and the play's end
 * clock, where a missing clock counts as 0 ms. Any other action yields PlayMessage.Empty.
 */
using System.Linq;
using QuadeTra.LiveStats.AmericanFootball.Domain.Shared;
using QuadeTra.LiveStats.AmericanFootball.SharedAggregators.ActionLogs.Actions;
using QuadeTra.LiveStats.AmericanFootball.SharedAggregators.PlayByPlay.PlayByPlayMessageUtilities;

namespace QuadeTra.LiveStats.AmericanFootball.SharedAggregators.PlayByPlay.GameActionTranslators
{
    using Resources = QuadeTra.LiveStats.AmericanFootball.SharedAggregators.Properties.Resources;

    public class TouchdownActionPbpTranslator : IGameActionPbpTranslator
    {
        private readonly IPlayByPlayMessageUtilities _utilities;

        public TouchdownActionPbpTranslator(IPlayByPlayMessageUtilities utilities)
        {
            _utilities = utilities;
        }


        public PlayMessage Translate(GameAction action, PlayTranslationContext context)
        {
            if (!(action is TouchdownAction touchdownAction))
            {
                return PlayMessage.Empty;
            }

            var play = context.Play;
            // The attempt counts as a rush when no action in the play has type Pass. It counts as
            // defensive when the scoring team differs from the play's team.
            var message = play.PlayType == PlayType.Try
                ? GetSuccessfulTwoPointConversionMessage(
                    _utilities.GetPlayerText(context.FixtureId, touchdownAction.PlayerOrTeam?.PlayerId, context.PlayerNameFormat),
                    context.PlayActions.All(x => x.Type != ActionType.Pass),
                    touchdownAction.TeamId != play.TeamId)
                : GetTouchdownMessage(TranslationHelper.GetTimeString(System.TimeSpan.FromMilliseconds(play.EndGameClockMs.GetValueOrDefault())), touchdownAction.NullifiedByPenalty);

            return new PlayMessage(message);
        }

        private static string GetTouchdownMessage(string time, bool nullified)
        {
            return string.Format(Resources.TouchdownMessage,
                nullified ? Resources.NullifiedByPenalty : string.Empty,
                string.Format(Resources.Clock, time));
        }

        /// <summary>
        /// The player gets a trailing space only when present. A defensive attempt replaces the
        /// rush or pass attempt text entirely, and the Successful text is always appended.
        /// </summary>
        private static string GetSuccessfulTwoPointConversionMessage(string player, bool rushPlay, bool defensivePat)
        {
            var playMessage = !string.IsNullOrEmpty(player) ? player + " " : string.Empty;
            var playAttemptText = defensivePat ? Resources.DefensivePAT : string.Format(Resources.PlayAttemptMessage, rushPlay ? Resources.Rush : Resources.Pass);
            return string.Format(Resources.TwoPTConversionMessage, playMessage, playAttemptText, Resources.Successful);
        }
    }
}
