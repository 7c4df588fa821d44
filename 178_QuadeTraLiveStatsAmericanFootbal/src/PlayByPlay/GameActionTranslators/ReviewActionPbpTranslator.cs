/*
 * Builds the review sentence by starting from the base review text and, depending on the decision,
 * wrapping it in the confirmed, stands or overturned template. The result carries false and the ".
 * " separator, as the safety message does.
 */
using QuadeTra.LiveStats.AmericanFootball.Domain.Shared;
using QuadeTra.LiveStats.AmericanFootball.SharedAggregators.ActionLogs.Actions;
using QuadeTra.LiveStats.AmericanFootball.SharedAggregators.Statistics.Plays;
using Resource = QuadeTra.LiveStats.AmericanFootball.SharedAggregators.Properties.Resources;

namespace QuadeTra.LiveStats.AmericanFootball.SharedAggregators.PlayByPlay.GameActionTranslators
{
    public class ReviewActionPbpTranslator : IGameActionPbpTranslator
    {
        public PlayMessage Translate(GameAction action, PlayTranslationContext context)
        {
            if (!(action is ReviewAction reviewAction)) return PlayMessage.Empty;

            var message = Resource.ReviewMessage;
            // A decision not listed here leaves the base text unchanged.
            switch (reviewAction.Decision)
            {
                case ReviewDecision.CallConfirmed:
                    message = $"{string.Format(Resource.ReviewCallConfirmed, message)}";
                    break;
                case ReviewDecision.CallStands:
                    message = $"{string.Format(Resource.ReviewCallStands, message)}";
                    break;
                case ReviewDecision.CallOverturned:
                    // An overturned call falls back to the base text when there is no overturned
                    // play-by-play message; otherwise the reason and that message fill the
                    // template alongside the base text.
                    message = string.IsNullOrEmpty(reviewAction.OverturnedPlayByPlayMessage)
                        ? message
                        : $"{string.Format(Resource.ReviewCallOverturned, message, reviewAction.Reason, reviewAction.OverturnedPlayByPlayMessage)}";
                    break;
            }

            return new PlayMessage(message, false, ". ");
        }
    }
}
