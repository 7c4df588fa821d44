/*
 * Builds play-by-play sentences for two-point conversions, coin tosses, PAT attempts and scoring
 * plays by filling resource format strings. Callers pass action or statistics objects, plus a
 * resolver delegate that turns player IDs or PlayerOrTeam values into names, so no name lookup
 * happens here. Private helpers turn coin toss options and compass directions into phrases and
 * decide whether a touchdown counts for the team that ran the play. No state is kept between
 * calls, so each result depends only on the arguments and the resource strings.
 */
using System;
using System.Linq;
using QuadeTra.LiveStats.AmericanFootball.Domain.Shared;
using QuadeTra.LiveStats.AmericanFootball.SharedAggregators.ActionLogs.Actions;
using QuadeTra.LiveStats.AmericanFootball.SharedAggregators.Properties;
using QuadeTra.LiveStats.AmericanFootball.SharedAggregators.Statistics.Plays;

namespace QuadeTra.LiveStats.AmericanFootball.SharedAggregators.PlayByPlay
{
    using Resources = QuadeTra.LiveStats.AmericanFootball.SharedAggregators.Properties.Resources;

    public static class PlayByPlayMessageHelper
    {
        /// <summary>
        /// A non-empty player name gets a trailing space, so a null or empty player leaves no stray
        /// space at the start of the sentence. For a defensive PAT the rush or pass phrase is
        /// replaced entirely, so rushPlay is ignored in that case.
        /// </summary>
        public static string GetSuccessfulTwoPointConversionMessage(string player, bool rushPlay, bool defensivePat)
        {
            var playerDescription = !string.IsNullOrEmpty(player) ? player + " " : string.Empty;

            var playTypeDescription = defensivePat
                ? Resources.DefensivePAT
                : string.Format(Resources.PlayAttemptMessage, rushPlay ? Resources.Rush : Resources.Pass);

            return string.Format(Resources.TwoPTConversionMessage, playerDescription, playTypeDescription, Resources.Successful);
        }

        /// <summary>
        /// Unlike the successful case, there is no defensive PAT branch here: the attempt is always
        /// described as a rush or a pass.
        /// </summary>
        public static string GetNotSuccessfulTwoPointConversionMessage(string player, bool rushPlay)
        {
            var playerDescription = !string.IsNullOrEmpty(player) ? player + " " : string.Empty;
            
            var playTypeDescription = string.Format(Resources.PlayAttemptMessage, rushPlay ? Resources.Rush : Resources.Pass);

            return string.Format(Resources.TwoPTConversionMessage, playerDescription, playTypeDescription, Resources.Failed);
        }

        public static string GetCoinTossMessage(TeamDetails teamOne, TeamDetails teamTwo, CoinTossAction coinToss)
        {
            // All five values come from the same WinnerTeamId test, so the loser is always the
            // other team. For example, with TeamTwo as the winner: winnerName is teamTwo.Name,
            // loserShortCode is teamOne.ShortCode, and winnerChoice is TeamTwoChoice.
            var winnerName = coinToss.WinnerTeamId == TeamId.TeamOne ? teamOne.Name : teamTwo.Name;
            var winnerShortCode = coinToss.WinnerTeamId == TeamId.TeamOne ? teamOne.ShortCode : teamTwo.ShortCode;
            var loserShortCode = coinToss.WinnerTeamId == TeamId.TeamOne ? teamTwo.ShortCode : teamOne.ShortCode;
            var winnerChoice = coinToss.WinnerTeamId == TeamId.TeamOne ? coinToss.TeamOneChoice : coinToss.TeamTwoChoice;
            var loserChoice = coinToss.WinnerTeamId == TeamId.TeamOne ? coinToss.TeamTwoChoice : coinToss.TeamOneChoice;

            // Only the winner's name is checked. The winner is picked by WinnerTeamId, so any
            // value other than TeamId.TeamOne reads teamTwo.
            if (winnerName == null)
            {
                return string.Empty;
            }

            var winnerDescription = GetChoiceText(winnerChoice, coinToss.EndZoneDirection);
            var loserDescription = GetChoiceText(loserChoice, coinToss.EndZoneDirection);
            // A side whose choice text is empty contributes an empty string rather than a short
            // code with nothing after it. This happens when there is no choice, or when an end
            // zone is chosen without a direction.
            var loserMessage = string.IsNullOrEmpty(loserDescription) ? string.Empty : string.Format(Resources.CoinTossTeamMessage, loserShortCode, loserDescription);
            var winnerMessage = string.IsNullOrEmpty(winnerDescription) ? string.Empty : string.Format(Resources.CoinTossTeamMessage, winnerShortCode, winnerDescription);

            // Half-time tosses list both teams' choices with no deferral wording. A
            // deferral puts the loser's choice before the winner's, because the winner's choice is
            // taken later. Otherwise the winner's bare description fills the third slot, with no
            // short code, since the winner's name already leads the sentence.
            return coinToss.CoinTossType == CoinTossType.HalfTime
                ? string.Format(Resources.CoinTossMessageWhenHalfTime, winnerMessage, loserMessage)
                : coinToss.WasDeferred
                    ? string.Format(Resources.CoinTossMessageWhenNotHalfTime, winnerName, Resources.Defers, loserMessage, winnerMessage)
                    : string.Format(Resources.CoinTossMessageWhenNotHalfTime, winnerName, string.Empty, winnerDescription, loserMessage);
        }

        /// <summary>
        /// Diagonal directions join two single-direction words with a space; for example, SouthWest
        /// gives the South word, a space, then the West word. Null or unlisted values give an empty
        /// string.
        /// </summary>
        private static string GetDirectionText(CardinalDirection? direction)
        {
            return direction switch
            {
                CardinalDirection.North => Resources.North,
                CardinalDirection.NorthEast => $"{Resources.North} {Resources.East}",
                CardinalDirection.East => Resources.East,
                CardinalDirection.SouthEast => $"{Resources.South} {Resources.East}",
                CardinalDirection.South => Resources.South,
                CardinalDirection.SouthWest => $"{Resources.South} {Resources.West}",
                CardinalDirection.West => Resources.West,
                CardinalDirection.NorthWest => $"{Resources.North} {Resources.West}",
                _ => string.Empty
            };
        }

        private static string GetChoiceText(CoinTossOption? option, CardinalDirection? cardinalDirection)
        {
            // An end zone choice with no direction is dropped entirely, rather than formatting
            // WillDefend with an empty direction slot.
            if (option == CoinTossOption.EndZone && cardinalDirection == null)
            {
                return string.Empty;
            }

            // Defense and Kickoff share the kickoff phrase, and Receive and Offense share the
            // receive phrase. A null option falls through to an empty string.
            return option switch
            {
                CoinTossOption.Defense => Resources.WillKickoff,
                CoinTossOption.Kickoff => Resources.WillKickoff,
                CoinTossOption.Receive => Resources.WillReceive,
                CoinTossOption.Offense => Resources.WillReceive,
                CoinTossOption.EndZone => string.Format(Resources.WillDefend, GetDirectionText(cardinalDirection)),
                _ => string.Empty
            };
        }

        /// <summary>
        /// When playerOrTeam is null, the resolver is called with null and decides the name itself.
        /// Success depends only on whether the touchdown belongs to playTeamId and was not
        /// nullified.
        /// </summary>
        public static string GetPatRushMessage(TeamId playTeamId, PlayerOrTeam playerOrTeam, TouchdownAction touchdown, Func<long?, string> playerNameResolver)
        {
            var playerName = playerNameResolver(playerOrTeam?.PlayerId);

            return string.Format(Resources.PATRushMessage, playerName, IsTouchdownMade(touchdown, playTeamId) ? string.Empty : Resources.Failed);
        }

        public static string GetPatPassMessage(TeamId playTeamId, PassAction pass, TouchdownAction touchdown, Func<long?, string> playerNameResolver)
        {
            var quarterBack = playerNameResolver(pass.PlayerOrTeam?.PlayerId);

            // Success needs both a complete pass and a counting touchdown. A complete pass whose
            // touchdown was nullified or credited to the other team falls through and is reported
            // as failed, still naming the receiver.
            if (pass.Result == PassResult.Complete && IsTouchdownMade(touchdown, playTeamId))
            {
                return string.Format(Resources.PATPassMessage, playerNameResolver(pass.ReceiverId) + " ", quarterBack, string.Empty);
            }

            // With no receiver, the receiver slot is left empty instead of passing a null ID to
            // the resolver.
            if (pass.ReceiverId == null)
            {
                return string.Format(Resources.PATPassMessage, string.Empty, quarterBack, Resources.Failed);
            }

            return string.Format(Resources.PATPassMessage, playerNameResolver(pass.ReceiverId) + " ", quarterBack, Resources.Failed);
        }

        public static string GetPatKickMessage(FieldGoalAction fieldGoal, Func<long?, string> playerNameResolver)
        {
            var kicker = playerNameResolver(fieldGoal.PlayerOrTeam?.PlayerId);

            // Any result other than Made or Blocked is reported as missed.
            return fieldGoal.Result switch
            {
                FieldGoalResult.Made => string.Format(Resources.PATKickMessage, kicker, string.Empty),
                FieldGoalResult.Blocked => string.Format(Resources.PATKickMessage, kicker, Resources.Blocked),
                _ => string.Format(Resources.PATKickMessage, kicker, Resources.Missed)
            };
        }

        /// <summary>
        /// A missing touchdown, one credited to the other team, or one nullified by a penalty means
        /// the PAT did not score.
        /// </summary>
        private static bool IsTouchdownMade(TouchdownAction touchdown, TeamId playTeamId)
        {
            return touchdown != null
                && touchdown.TeamId == playTeamId
                && !touchdown.NullifiedByPenalty;
        }

        /// <summary>
        /// Scoring sources are checked in a fixed order and the first match wins. The order is
        /// rushes, receptions, fumble returns, interceptions, kickoff returns, punt returns, a made
        /// field goal, miscellaneous plays, then safety and PAT returns from Score. Null
        /// collections are skipped through the null-conditional call, and an empty string comes
        /// back when nothing scored.
        /// </summary>
        public static string GetScoringMessageForSnapOrKickoffPlay(PlayStatistics playStats, Func<PlayerOrTeam, string> playerNameResolver)
        {
            var rush = playStats.Rushes?.FirstOrDefault(x => x.Touchdown);

            if (rush != null)
            {
                return string.Format(Resources.RushScoringMessage, playerNameResolver(rush.PlayerOrTeam), rush.Distance);
            }

            var receive = playStats.Receives?.FirstOrDefault(x => x.Touchdown);

            if (receive != null)
            {
                // The passer's name is read from playStats.Pass, so a receiving touchdown is
                // expected to come with that pass set.
                return string.Format(Resources.PassScoringMessage, playerNameResolver(receive.PlayerOrTeam), receive.Distance, playerNameResolver(playStats.Pass.PlayerOrTeam));
            }

            var fumble = playStats.FumbleReturns?.FirstOrDefault(x => x.Touchdown);

            if (fumble != null)
            {
                return string.Format(Resources.FumbleScoringMessage, playerNameResolver(fumble.PlayerOrTeam), fumble.Distance);
            }

            var interception = playStats.Interceptions?.FirstOrDefault(x => x.Touchdown);

            if (interception != null)
            {
                return string.Format(Resources.InterceptionScoringMessage, playerNameResolver(interception.PlayerOrTeam), interception.Distance);
            }

            var kickReturn = playStats.KickoffReturns?.FirstOrDefault(x => x.Touchdown);

            if (kickReturn != null)
            {
                return string.Format(Resources.KickReturnScoringMessage, playerNameResolver(kickReturn.PlayerOrTeam), kickReturn.Distance);
            }

            var puntReturn = playStats.PuntReturns?.FirstOrDefault(x => x.Touchdown);

            if (puntReturn != null)
            {
                // Only the last punt in Punts decides whether the blocked word, with its trailing
                // space, is placed before the message.
                return string.Format(Resources.PuntScoringMessage, playerNameResolver(puntReturn.PlayerOrTeam), puntReturn.Distance, (playStats.Punts.LastOrDefault()?.Blocked ?? false) ? Resources.Blocked + " " : string.Empty);
            }

            var fieldGoal = playStats.FieldGoal;

            // Missed or blocked field goals fall through to the miscellaneous and Score checks
            // below.
            if (fieldGoal?.Result == FieldGoalResult.Made)
            {
                return string.Format(Resources.FieldGoalScoringMessage, playerNameResolver(playStats.FieldGoal.PlayerOrTeam), playStats.FieldGoal.KickDistance);
            }

            var miscellaneous = playStats.Miscellaneous?.FirstOrDefault(x => x.Touchdown);

            if (miscellaneous != null)
            {
                // Miscellaneous plays report Yards, where the other return types report Distance.
                return string.Format(Resources.MiscellaneousScoringMessage, playerNameResolver(miscellaneous.PlayerOrTeam), miscellaneous.Yards);
            }

            var score = playStats.Score;

            if (score?.ScoringType == ScoringType.Safety)
            {
                // A safety credits the resolved name with a trailing space and leaves the second
                // slot empty.
                return string.Format(Resources.Safety, playerNameResolver(playStats.Score.PlayerOrTeam) + " ", string.Empty);
            }

            // Fumble or interception PAT returns and kick PAT returns produce the same message.
            if (score?.ScoringType == ScoringType.PatReturnFumbleInterception)
            {
                return string.Format(Resources.PATReturnScoringMessage, playerNameResolver(playStats.Score.PlayerOrTeam));
            }

            if (score?.ScoringType == ScoringType.PatReturnKick)
            {
                return string.Format(Resources.PATReturnScoringMessage, playerNameResolver(playStats.Score.PlayerOrTeam));
            }

            return string.Empty;
        }
    }
}
