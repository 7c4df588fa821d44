/*
 * Writes the line for a field goal or extra-point kick. It needs a result on the kick and a snap
 * action among the play's actions, which supplies the kicker, holder, long snapper and the
 * holder's spot; without either, it gives an empty message. Try plays use the extra-point wording.
 * Every other play gets the field goal wording, with a distance measured to the opponent's goal
 * line plus the end zone and the game clock at the end of the play. Both wordings share the
 * bracketed holder and long snapper text.
 */
using System;
using System.Linq;
using QuadeTra.LiveStats.AmericanFootball.Domain.Shared;
using QuadeTra.LiveStats.AmericanFootball.SharedAggregators.ActionLogs.Actions;
using QuadeTra.LiveStats.AmericanFootball.SharedAggregators.PlayByPlay.PlayByPlayMessageUtilities;
using QuadeTra.LiveStats.AmericanFootball.SharedAggregators.Properties;
using QuadeTra.LiveStats.AmericanFootball.SharedAggregators.Services;
using PlayMessage = QuadeTra.LiveStats.AmericanFootball.SharedAggregators.PlayByPlay.PlayMessage;
using QuadeTra.LiveStats.AmericanFootball.Domain.Shared.Extension;

namespace QuadeTra.LiveStats.AmericanFootball.SharedAggregators.PlayByPlay.GameActionTranslators
{
    using Resources = QuadeTra.LiveStats.AmericanFootball.SharedAggregators.Properties.Resources;

    public class FieldGoalActionPbpTranslator : IGameActionPbpTranslator
    {
        private readonly IPlayByPlayMessageUtilities _utilities;
        private readonly ILeagueRulesetService _leagueRulesetService;

        public FieldGoalActionPbpTranslator(IPlayByPlayMessageUtilities utilities, ILeagueRulesetService leagueRulesetService)
        {
            _utilities = utilities;
            _leagueRulesetService = leagueRulesetService;
        }

        public PlayMessage Translate(GameAction action, PlayTranslationContext context)
        {
            if (!(action is FieldGoalAction kickAction) || !kickAction.Result.HasValue)
            {
                return PlayMessage.Empty;
            }

            // Calculation distance from the LOS
            var play = context.Play;
            // Only the first snap action of the play is used. A play without one cannot give a
            // distance or kicker, so it yields no message.
            var snapAction = context.PlayActions.OfType<SnapAction>().FirstOrDefault();
            if (snapAction == null)
            {
                return PlayMessage.Empty;
            }

            var fieldRules = _leagueRulesetService.GetLeagueRuleset(context.FixtureId).Field;
            // The goal line at zero yards on the side of the team opposite play.TeamId.
            var goalLine = new YardLine(play.TeamId.GetOppositeTeam(), 0);
            // The distance is the yards from the holder's spot to that goal line plus the league's
            // end zone length. For example, if GetYardDistance gives 25 and EndZoneLengthYards is
            // 10, the kick is 35 yards.
            var kickDistance = goalLine.GetYardDistance(snapAction.HolderPosition, play.TeamId, fieldRules) + fieldRules.EndZoneLengthYards;

            string kicker = _utilities.GetTeamOrPlayerText(context.FixtureId, snapAction.Kicker, snapAction.TeamId, context.PlayerNameFormat);
            string holder = _utilities.GetPlayerText(context.FixtureId, snapAction.HolderId, context.PlayerNameFormat);
            string longSnapper = _utilities.GetPlayerText(context.FixtureId, snapAction.LongSnapperId, context.PlayerNameFormat);
            // Player lookups return empty text for a null or unknown id, so a missing holder,
            // snapper or blocker just leaves blanks.
            string blockedBy = _utilities.GetPlayerText(context.FixtureId, kickAction.BlockedByPlayerId, context.PlayerNameFormat);

            string message;

            // Only a try takes the extra-point wording, whatever its result; every other play
            // type is written as a field goal.
            if (play.PlayType == PlayType.Try)
            {
                message = GetExtraPointMessage(kickAction.Result.Value, kicker, holder, longSnapper, blockedBy);
            }
            else
            {
                // A missing end clock counts as zero milliseconds, so the clock text shows zero
                // time instead of failing.
                var timespan = TimeSpan.FromMilliseconds(play.EndGameClockMs ?? 0);
                message = GetFieldGoalMessage(kickAction.Result.Value, kickAction.NullifiedByPenalty, kicker, holder, longSnapper, blockedBy, kickDistance, TranslationHelper.GetTimeString(timespan));
            }

            return new PlayMessage(message);
        }

        /// <summary>
        /// The result text starts as Resources.No, which a miss keeps. A made kick replaces it with
        /// empty text, or with the nullified-by-penalty text when the kick is flagged as nullified.
        /// A block keeps the default and fills the blocked-by slot with the blocker's name.
        /// </summary>
        private string GetFieldGoalMessage(FieldGoalResult result, bool nullified, string kicker, string holder, string longSnapper, string blockedBy, int kickDistance, string driveTime)
        {
            var resultText = Resources.No;
            var blockedByText = string.Empty;
            var kickBlockType = string.Empty;

            // Note that the Good text is not included here.
            // As the field goal message is parsed for scorecard tagging, we do not want the score tag to be in the middle of the sentence.
            string kickSnapText = GetKickSnapText(holder, longSnapper);

            switch (result)
            {
                    case FieldGoalResult.Made:
                        resultText = nullified ? Resources.NullifiedByPenalty : string.Empty;
                        break;
                    case FieldGoalResult.Missed:
                        break;
                    case FieldGoalResult.Blocked:
                        blockedByText = string.Format(Resources.BlockedBy, string.Format(Resources.ByPlayer, blockedBy));
                        break;
                    default:
                        // Any result outside the three known values throws
                        // ArgumentOutOfRangeException naming that result.
                        throw new ArgumentOutOfRangeException(nameof(result), result, null);
            }

            return string.Format(Resources.FieldGoalMessage, kicker, _utilities.GetYardsText(kickDistance), resultText, blockedByText, kickSnapText, kickBlockType, string.Format(Resources.Clock, driveTime));
        }

        /// <summary>
        /// For extra points, the result starts as the failed text and a made kick turns it to the
        /// good text. A block adds the blocker inside brackets. No distance or clock is written.
        /// </summary>
        private static string GetExtraPointMessage(FieldGoalResult result, string kicker, string holder, string longSnapper, string blockedBy)
        {
            var resultText = Resources.Failed;
            var blockedByText = string.Empty;

            string kickSnapText = GetKickSnapText(holder, longSnapper);

            switch (result)
            {
                case FieldGoalResult.Made:
                    resultText = Resources.Good;
                    break;
                case FieldGoalResult.Missed:
                    break;
                case FieldGoalResult.Blocked:
                    blockedByText = string.Format(Resources.BetweenBrackets, string.Format(Resources.BlockedBy, string.Format(Resources.ByPlayer, blockedBy)));
                    break;
                default:
                    throw new ArgumentOutOfRangeException(nameof(result), result, null);
            }

            return string.Format(Resources.KickAttemptMessage, kicker, resultText, blockedByText, kickSnapText);
        }

        /// <summary>
        /// Holder and long snapper texts are each included only when a name is known, and they are
        /// joined by the comma resource and a space. Both names give both inside brackets and one
        /// name gives just that one. Neither name gives an empty string, so no empty brackets
        /// appear.
        /// </summary>
        private static string GetKickSnapText(string holder, string longSnapper)
        {
            string holderText = string.Empty;
            string longSnapperText = string.Empty;

            if (!string.IsNullOrEmpty(holder))
            {
                holderText = string.Format(Resources.Holder, holder);
            }

            if (!string.IsNullOrEmpty(longSnapper))
            {
                longSnapperText = string.Format(Resources.LongSnapper, longSnapper);
            }

            var texts = new[] { holderText, longSnapperText };
            var text = string.Join($"{Resources.Comma} ", texts.Where(x => !string.IsNullOrEmpty(x)));

            return string.IsNullOrEmpty(text) ? string.Empty : string.Format(Resources.BetweenBrackets, text);
        }
    }
}
