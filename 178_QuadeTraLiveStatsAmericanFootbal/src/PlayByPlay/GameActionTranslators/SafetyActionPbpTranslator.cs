/*
 * Builds a safety message from the player text, an optional nullified-by-penalty note and the
 * play's end clock. Try plays use the PAT safety template and all other plays use the regular one.
 * The result carries false and the ". " separator.
 */
using System;
using QuadeTra.LiveStats.AmericanFootball.Domain.Shared;
using QuadeTra.LiveStats.AmericanFootball.SharedAggregators.ActionLogs.Actions;
using QuadeTra.LiveStats.AmericanFootball.SharedAggregators.PlayByPlay.PlayByPlayMessageUtilities;

namespace QuadeTra.LiveStats.AmericanFootball.SharedAggregators.PlayByPlay.GameActionTranslators
{
    using Resources = QuadeTra.LiveStats.AmericanFootball.SharedAggregators.Properties.Resources;

    public class SafetyActionPbpTranslator : IGameActionPbpTranslator
    {
        private readonly IPlayByPlayMessageUtilities _utilities;

        public SafetyActionPbpTranslator(IPlayByPlayMessageUtilities utilities)
        {
            _utilities = utilities;
        }

        public PlayMessage Translate(GameAction action, PlayTranslationContext context)
        {
            if (!(action is SafetyAction safetyAction))
            {
                return PlayMessage.Empty;
            }

            var play = context.Play;
            var playerText = _utilities.GetTeamOrPlayerText(context.FixtureId, safetyAction.PlayerOrTeam, safetyAction.TeamId, context.PlayerNameFormat);
            // A missing end clock is treated as 0 ms, so the clock text shows zero time.
            var time = TimeSpan.FromMilliseconds(play.EndGameClockMs.GetValueOrDefault());
            // The trailing space is added only when there is a name, so a blank player leaves no
            // stray space in the template.
            if (!string.IsNullOrWhiteSpace(playerText))
            {
                playerText += " ";
            }
            var penaltyNullifiedText = safetyAction.NullifiedByPenalty ? Resources.NullifiedByPenalty : string.Empty;
            var message = play.PlayType == PlayType.Try
                ? string.Format(Resources.PATSafety, playerText, penaltyNullifiedText)
                : string.Format(Resources.Safety, playerText, penaltyNullifiedText);
            return new PlayMessage(string.Format(Resources.SafetyMessage, message, string.Format(Resources.Clock, TranslationHelper.GetTimeString(time))), false, ". ");
        }
    }
}
