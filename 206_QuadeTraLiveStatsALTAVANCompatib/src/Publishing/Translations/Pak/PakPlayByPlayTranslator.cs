/*
 * Turns the game's play-by-play action log into a byte stream of text lines, one line per
 * translated message, each ending in CRLF. Translate reads the actions from the shared GameContext
 * and sends each one to a TranslateAction overload chosen by its runtime type. It then joins the
 * lines those overloads yield. Timed messages show the time left in the action's phase rather than
 * the elapsed time. Players the context cannot resolve are printed as the "TM" team sign.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using QuadeTra.LiveStats.Football.Aggregators;
using QuadeTra.LiveStats.Football.Aggregators.ActionLog;
using QuadeTra.LiveStats.Football.Aggregators.ActionLog.Actions;
using QuadeTra.LiveStats.Football.Aggregators.GameSetup.Models;
using QuadeTra.LiveStats.Football.Aggregators.ScoreStats;
using QuadeTra.LiveStats.Football.Domain.Events;
using QuadeTra.LiveStats.Football.Domain.Events.Cards;
using QuadeTra.LiveStats.Football.Domain.Events.FreeKicks;
using QuadeTra.LiveStats.Football.Domain.Events.Penalties;
using QuadeTra.LiveStats.Football.Domain.Events.Shots;
using QuadeTra.LiveStats.ALTAVAN.Compatibility.Services.Publishing;
using QuadeTra.LiveStats.ALTAVAN.Compatibility.Soccer.Extensions;
using Action = QuadeTra.LiveStats.Football.Aggregators.ActionLog.Actions.Action;

namespace QuadeTra.LiveStats.ALTAVAN.Compatibility.Soccer.Publishing.Translations.Pak
{
    
    public class PakPlayByPlayTranslator
    {
        /// <summary>
        /// Time given to actions that the context reports as falling in a period break, so they
        /// print as "00:00".
        /// </summary>
        private static readonly TimeSpan RevertedTimeForActionInPeriodBreak = TimeSpan.Zero;
        /// <summary>
        /// Printed in place of a player number for own goals, for corners, and wherever a player
        /// cannot be resolved.
        /// </summary>
        private const string TeamSign = "TM";
        private readonly GameContext gameContext;

        public PakPlayByPlayTranslator(GameContext gameContext)
        {
            this.gameContext = gameContext;
        }

        /// <summary>
        /// Builds the whole output on every call. Lines follow the order of
        /// PlayByPlayWithPhaseActions, and within one action the order its overload yields them.
        /// </summary>
        public byte[] Translate()
        {
            return ConvertActionsToBytes(TranslateActions());
        }

        /// <summary>
        /// Every string, including the last one, is followed by CRLF. The bytes are taken before
        /// the using block disposes the writer.
        /// </summary>
        private static byte[] ConvertActionsToBytes(IEnumerable<string> actions)
        {
            using (var bytesWriter = new BytesWriter())
            {
                foreach (var action in actions)
                {
                    bytesWriter.WriteString(action);
                    bytesWriter.WriteCrlf();
                }
                return bytesWriter.GetBytes();
            }
        }

        private IEnumerable<string> TranslateActions()
        {
            // Casting to dynamic moves overload resolution to runtime, so the most specific
            // TranslateAction for the concrete action type is picked. The Action overload catches
            // every other type. The result is cast back because a dynamic call returns dynamic.
            return gameContext.PlayByPlayWithPhaseActions.SelectMany(a => (IEnumerable<string>)TranslateAction((dynamic)a));
        }

        
        /// <summary>
        /// Fallback for action types without their own overload: they produce no lines.
        /// </summary>
        private IEnumerable<string> TranslateAction(Action action)
        {
            yield break;
        }

        
        private IEnumerable<string> TranslateAction(PhaseStart action)
        {
            var reversedTime = ConvertActionTimeToAltavanPbpTime(action);
            var periodName = gameContext.GetPhaseName(action.Phase);
            yield return $"PRD:{periodName} T:{FormatTime(reversedTime)}";

            // GOALIE information is provided at the beginning of first half
            if (action.Phase == Phase.FirstHalf)
            {
                // Map builds one message per team from its starting goalkeeper. If the goalkeeper
                // is null, the number part is left out entirely. For example, goalkeeper 1 with
                // 45:00 left gives "GOALIE:<team>,1,45:00".
                var startingGkMessage = gameContext.GetStartingGoalkeepers()
                    .Map((tId, gk) =>
                    {
                        var gkNumber = FormatIfNotNull(gk, p => "," + p.Number);
                        return "GOALIE:" + gameContext.GetHomeOrVisitor(tId) + gkNumber + "," + FormatTime(reversedTime);
                    });
                // The away team's goalie line is always emitted before the home team's.
                yield return startingGkMessage.GetTeamValue(gameContext.AwayTeamId);
                yield return startingGkMessage.GetTeamValue(gameContext.HomeTeamId);
            }
        }

        
        private IEnumerable<string> TranslateAction(PhaseEnd action)
        {
            var reversedTime = ConvertActionTimeToAltavanPbpTime(action);
            yield return $"END-PRD: T:{FormatTime(reversedTime)}";
        }

        
        private IEnumerable<string> TranslateAction(Goal action)
        {
            var reversedTime = ConvertActionTimeToAltavanPbpTime(action);
            var teamName = gameContext.GetHomeOrVisitor(action.PointForTeam());
            gameContext.TryGetPlayer(action.Scorer, out var scorer);
            gameContext.TryGetPlayer(action.Assist, out var assister);
            gameContext.TryGetPlayer(action.SecondAssist, out var secondAssister);

            // An own goal always shows TM, even when the scorer is known. An unresolved scorer
            // also falls back to TM.
            var formattedScorerNumber = action.IsOwnGoal() ? TeamSign : FormatIfNotNull(scorer, p => p.Number, TeamSign);
            var assistersNumber = string.Empty;
            // The object cast forces a plain reference null check on Player. Unresolved assisters
            // are dropped, so zero, one or two numbers remain.
            var assisters = new[] { assister, secondAssister }.Where(p => (object)p != null).ToArray();
            if (assisters.Length > 0)
            {
                // Aggregate joins the numbers with commas, for example 7 and 10 give "7,10". The
                // length guard matters because Aggregate without a seed throws on an empty
                // sequence.
                assistersNumber = assisters.Select(p => p.Number).Aggregate((t, n) => t + "," + n);
            }

            // The season goal count is looked up only when the scorer resolved; otherwise 0 is
            // printed.
            var seasonScoredNumberOfPlayer = (object)scorer != null
                ? gameContext.GetSeasonGoalNumberOfPlayer(action.Scorer.TeamId, scorer.Id, action.Id)
                : 0;
            // Example: scorer 9, assisters 7 and 10, 32:30 left and a third season goal give
            // "SHOT:<team>,9,G,32:30 ASSIST:7,10 #:3". ASSIST: stays present even when it is
            // empty.
            yield return $"SHOT:{teamName},{formattedScorerNumber},G,{FormatTime(reversedTime)} ASSIST:{assistersNumber} #:{seasonScoredNumberOfPlayer}";

            // A comment line is added only when a description is present.
            if (!string.IsNullOrEmpty(action.Description))
            {
                yield return $"CMT:*{action.Description}";
            }
        }

        
        private IEnumerable<string> TranslateAction(Penalty action)
        {
            var reversedTime = ConvertActionTimeToAltavanPbpTime(action);
            var teamName = gameContext.GetHomeOrVisitor(action.PenaltyAwardedTeam);
            gameContext.TryGetPlayer(action.Scorer, out var penaltyTaker);
            // A resolved player with a null Number prints an empty string, not TM.
            var formattedTaker = FormatIfNotNull(penaltyTaker, p => p.Number ?? "", TeamSign);
            // Prints ",Y" for a goal and ",N" for any other outcome. When the outcome is unset,
            // the whole segment, comma included, is omitted.
            var missedOrMade = FormatIfHasValue(action.Outcome, o => "," + (o == PenaltyOutcome.Goal ? "Y" : "N"));

            var formattedSeasonGoals = string.Empty;
            // The season count is appended only for scored penalties, with no separator, for
            // example "PENSHOT:<team>,9,Y,05:00#4".
            if (action.Outcome == PenaltyOutcome.Goal)
            {
                var seasonScoredNumberOfPlayer = (object)penaltyTaker != null
                    ? gameContext.GetSeasonGoalNumberOfPlayer(action.Scorer.TeamId, penaltyTaker.Id, action.Id)
                    : 0;
                formattedSeasonGoals = $"#{seasonScoredNumberOfPlayer}";
            }

            // The foul line comes first and is charged to the opponent of the team awarded the
            // penalty.
            yield return TranslateFoulOrOffense(action, action.PenaltyAwardedTeam.Opponent(), action.FoulCommitterId);
            yield return $"PENSHOT:{teamName},{formattedTaker}{missedOrMade},{FormatTime(reversedTime)}{formattedSeasonGoals}";

            if (!string.IsNullOrEmpty(action.Description))
            {
                yield return $"CMT:*{action.Description}";
            }
        }

        
        private IEnumerable<string> TranslateAction(Shot action)
        {
            var reversedTime = ConvertActionTimeToAltavanPbpTime(action);
            var teamName = gameContext.GetHomeOrVisitor(action.TeamId);
            gameContext.TryGetPlayer(action.TeamId, action.PlayerId, out var player);
            var formattedPlayerNumber = FormatIfNotNull(player, p => p.Number, TeamSign);
            var formattedOutcome = TranslateShotOutcome(action);

            var formattedOpponentGoalie = string.Empty;
            // Because WasSaved is compared with true, a null value counts as not saved. The goalie
            // number is added only for saved shots that were not team saves.
            if (action.WasSaved == true && !action.IsTeamSave)
            {
                // Looks up the goalkeeper who was on the opposing side at the time of this
                // specific action.
                var opponentGoalieId = gameContext.GetGoalkeeperDuringActionOrDefault(action.Id, action.TeamId.Opponent());
                gameContext.TryGetPlayer(opponentGoalieId, out var goalie);
                formattedOpponentGoalie = "," + FormatIfNotNull(goalie, p => p.Number, TeamSign);
            }
            yield return $"SHOT:{teamName},{formattedPlayerNumber},{formattedOutcome},{FormatTime(reversedTime)}{formattedOpponentGoalie}";
        }

        
        private IEnumerable<string> TranslateAction(Corner action)
        {
            var reversedTime = ConvertActionTimeToAltavanPbpTime(action);
            var teamName = gameContext.GetHomeOrVisitor(action.TeamId);
            // Corners always carry TM rather than a player number.
            yield return $"CORNER:{teamName},{TeamSign} T:{FormatTime(reversedTime)}";
        }

        
        private IEnumerable<string> TranslateAction(Booking action)
        {
            var reversedTime = ConvertActionTimeToAltavanPbpTime(action);
            var teamName = gameContext.GetHomeOrVisitor(action.TeamId);
            // Every card type other than red is reported as yellow.
            var cardString = action.CardType == CardType.Red ? "RC" : "YC";
            gameContext.TryGetPlayer(action.TeamId, action.TeamMemberId, out var bookedPlayer);
            var formattedPlayerNumber = FormatIfNotNull(bookedPlayer, p => p.Number ?? "", TeamSign);
            yield return $"{cardString}:{teamName},{formattedPlayerNumber},{FormatTime(reversedTime)}";

            // An ejecting card with a resolved player also emits a SUB line. TM fills the incoming
            // slot and the booked player's number fills the outgoing slot, matching the order used
            // by Substitution.
            if ((object)bookedPlayer != null && action.IsEjecting)
            {
                yield return $"SUB:{teamName},{TeamSign},{bookedPlayer.Number},{FormatTime(reversedTime)}";
            }
        }

        
        private IEnumerable<string> TranslateAction(FreeKick action)
        {
            // Free kicks with no reason produce no lines.
            if (!action.Reason.HasValue)
            {
                yield break;
            }

            // For offside, the opposing team is named. For any other reason, the foul is charged
            // to the opponent of the team taking the kick.
            yield return action.Reason == FreeKickReason.Offside
                ? TranslateOffside(action)
                : TranslateFoulOrOffense(action, action.TeamId.Opponent(), action.FoulCommittedPlayer);
        }

        
        /// <summary>
        /// Shootout lines carry no time. The player and outcome parts, each with its leading comma,
        /// disappear when unknown.
        /// </summary>
        private IEnumerable<string> TranslateAction(PenaltyShootoutKick action)
        {
            var teamName = gameContext.GetHomeOrVisitor(action.Team);
            gameContext.TryGetPlayer(action.Team, action.PlayerId, out var player);
            var playerNumber = FormatIfNotNull(player, p => "," + p.Number);
            var made = FormatIfHasValue(action.Outcome, o => "," + (o == PenaltyOutcome.Goal ? "Y" : "N"));
            yield return $"SHOOTOUT:{teamName}{playerNumber}{made}";
        }

        
        private IEnumerable<string> TranslateAction(Substitution action)
        {
            var reversedTime = ConvertActionTimeToAltavanPbpTime(action);
            var teamName = gameContext.GetHomeOrVisitor(action.TeamId);
            gameContext.TryGetPlayer(action.TeamId, action.OutPlayerId, out var outPlayer);
            gameContext.TryGetPlayer(action.TeamId, action.InPlayerId, out var inPlayer);
            var formattedOutPlayerNumber = FormatSubstitutedPlayerNumber(outPlayer);
            var formattedInPlayerNumber = FormatSubstitutedPlayerNumber(inPlayer);
            var isGoalkeeperChange = gameContext.IsGoalkeeperChange(action);
            // The incoming number comes before the outgoing one, for example ",14,9" for 14 in and
            // 9 out. Each part already has its leading comma.
            yield return $"SUB:{teamName}{formattedInPlayerNumber}{formattedOutPlayerNumber},{FormatTime(reversedTime)}";

            // A goalkeeper change adds a GOALIE line, but only when the incoming player resolved,
            // since TranslateGoalieChange reads the Number directly.
            if (isGoalkeeperChange && (object)inPlayer != null)
            {
                yield return TranslateGoalieChange(action, action.TeamId, inPlayer);
            }
        }

        
        private IEnumerable<string> TranslateAction(GoalkeeperChange action)
        {
            // Uses GetPlayer rather than TryGetPlayer, so no TM fallback applies here.
            var goalkeeper = gameContext.GetPlayer(action.TeamId, action.NewGoalkeeperId);
            yield return TranslateGoalieChange(action, action.TeamId, goalkeeper);
        }

        private string TranslateGoalieChange(Action action, TeamId teamId, Player newGoalkeeper)
        {
            var reversedTime = ConvertActionTimeToAltavanPbpTime(action);
            var teamName = gameContext.GetHomeOrVisitor(teamId);

            // The number is printed as is, with no TM fallback.
            return $"GOALIE:{teamName},{newGoalkeeper.Number},{FormatTime(reversedTime)}";
        }

        private string TranslateFoulOrOffense(Action action, TeamId foulByTeamId, int? foulByPlayerId)
        {
            var reversedTime = ConvertActionTimeToAltavanPbpTime(action);
            var teamName = gameContext.GetHomeOrVisitor(foulByTeamId);
            gameContext.TryGetPlayer(foulByTeamId, foulByPlayerId, out var foulByPlayer);
            var formattedPlayerNumber = FormatIfNotNull(foulByPlayer, p => p.Number, TeamSign);
            // An unresolved fouling player gives "FOUL:<team>,TM T:mm:ss".
            return $"FOUL:{teamName},{formattedPlayerNumber} T:{FormatTime(reversedTime)}";
        }

        private string TranslateOffside(FreeKick action)
        {
            var reversedTime = ConvertActionTimeToAltavanPbpTime(action);
            var teamName = gameContext.GetHomeOrVisitor(action.TeamId.Opponent());
            // The time comes before the tag here, unlike in the other messages.
            return $"T:{FormatTime(reversedTime)} OFFSIDE:{teamName}";
        }

        private static string TranslateShotOutcome(Shot action)
        {
            // On target gives "T" for a team save and "S" otherwise, blocked gives "B", and any
            // other or missing outcome gives "W".
            if (action.Outcome.HasValue)
            {
                switch (action.Outcome.Value)
                {
                    case ShotOutcome.OnTarget:
                        return action.IsTeamSave ? "T" : "S";
                    case ShotOutcome.Blocked:
                        return "B";
                }
            }
            return "W";
        }

        private static string FormatTime(TimeSpan time)
        {
            // Minutes come from the truncated TotalMinutes, so values above 59 are printed whole.
            // For example, 95.5 minutes gives "95:30".
            return $"{(int)time.TotalMinutes:00}:{time.Seconds:00}";
        }

        private static string FormatIfNotNull<T>(T obj, Func<T, string> format) where T : class
        {
            // Returns an empty string for null, so optional segments vanish along with their
            // leading commas.
            return obj != null ? format(obj) : string.Empty;
        }

        private static string FormatIfNotNull<T>(T obj, Func<T, string> format, string defaultValue) where T : class
        {
            return obj != null ? format(obj) : defaultValue;
        }
        
        private static string FormatIfHasValue<T>(T? obj, Func<T, string> format) where T : struct
        {
            if (!obj.HasValue)
            {
                // An empty value yields an empty string, and format is never called.
                return string.Empty;
            }
            var value = obj.Value;
            return format(value);
        }

        private TimeSpan ConvertActionTimeToAltavanPbpTime(Action action)
        {
            // Actions in a period break skip the countdown and get zero.
            return gameContext.IsActionInPeriodBreak(action)
                ? RevertedTimeForActionInPeriodBreak
                : ReverseToAltavanPbpTime(action.Phase, action.Time);
        }

        public TimeSpan ReverseToAltavanPbpTime(Phase phase, TimeSpan time)
        {
            // Counts down from the phase end. For example, a 45:00 phase end and an action at
            // 12:30 give 32:30.
            return phase.GetPhaseEndTime(gameContext.Rules) - time;
        }

        /// <summary>
        /// Always starts with a comma and falls back to TM, for example ",14" or ",TM".
        /// </summary>
        internal static string FormatSubstitutedPlayerNumber(Player player) => "," + FormatIfNotNull(player, p => p.Number, TeamSign);
    }
}
