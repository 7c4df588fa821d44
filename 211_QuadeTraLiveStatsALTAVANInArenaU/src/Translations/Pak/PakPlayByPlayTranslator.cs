/*
 * Turns a game's play-by-play into a byte buffer of text lines, each ending in CRLF. Translate
 * asks the GameContext for the action list and, through a dynamic call, routes each action at run
 * time to the TranslateAction overload that matches its concrete type; the base Action overload
 * yields nothing, so action types without their own overload add no lines. Each overload yields
 * zero or more lines built from team codes (H or V), jersey numbers or "TM", and clock times
 * converted by ReverseTimeToAltavan and printed as minutes:seconds. Static helpers handle team
 * codes, time formatting and null-tolerant formatting, and the class keeps no state between calls.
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
using Action = QuadeTra.LiveStats.Football.Aggregators.ActionLog.Actions.Action;

namespace QuadeTra.LiveStats.ALTAVAN.InArenaUtility.Soccer.Publishing.Translations.Pak
{
    public class PakPlayByPlayTranslator
    {
        public byte[] Translate(GameContext gameContext)
        {
            // Casting to dynamic defers overload choice to run time, so a Goal reaches the Goal
            // overload rather than the Action fallback. The result of a dynamic call is itself
            // dynamic, so it is cast back to IEnumerable<string> to give SelectMany a typed
            // selector. The query is lazy and runs only as the loop below enumerates it.
            var actions = gameContext.GetPlayByPlay().SelectMany(a => (IEnumerable<string>) TranslateAction(gameContext, (dynamic) a));

            using (var writer = new BytesWriter())
            {
                foreach (var action in actions)
                {
                    // A CRLF follows every line, including the last, so the buffer is empty only
                    // when no action produced a line.
                    writer.WriteString(action);
                    writer.WriteCrlf();
                }

                return writer.GetBytes();
            }
        }

        /// <summary>
        /// Fallback chosen by the dynamic dispatch for any action type without a more specific
        /// overload.
        /// </summary>
        private IEnumerable<string> TranslateAction(GameContext gameContext, Action action)
        {
            yield break;
        }

        /// <summary>
        /// Always yields a PRD line. For the first half it also yields the two starting keepers,
        /// away team first.
        /// </summary>
        private IEnumerable<string> TranslateAction(GameContext gameContext, PhaseStart action)
        {
            var reversedTime = gameContext.ReverseTimeToAltavan(action.Phase, action.Time);
            var phaseName = gameContext.GetPhaseName(action.Phase);
            yield return $"PRD:{phaseName} T:{FormatTime(reversedTime)}";

            if (action.Phase == Phase.FirstHalf)
            {
                var startingKeepers = gameContext.GetStartingGoalkeepers();
                var startingGkMessage = startingKeepers.Map((TeamId tId, Player gk) =>
                {
                    // With no starting keeper the number and its comma are dropped, giving
                    // "GOALIE:H,00:00" instead of "GOALIE:H,1,00:00".
                    var gkNumber = FormatIfNotNull(gk, p => $",{p.Number}");
                    return $"GOALIE:{TranslateTeam(gameContext, tId)}{gkNumber},{FormatTime(reversedTime)}";
                });
                // Away is yielded before home, whatever order the per-team values were built in.
                yield return startingGkMessage.GetTeamValue(gameContext.AwayTeamId);
                yield return startingGkMessage.GetTeamValue(gameContext.HomeTeamId);
            }
        }

        private IEnumerable<string> TranslateAction(GameContext gameContext, PhaseEnd action)
        {
            var reversedTime = gameContext.ReverseTimeToAltavan(action.Phase, action.Time);
            yield return $"END-PRD: T:{FormatTime(reversedTime)}";
        }

        private IEnumerable<string> TranslateAction(GameContext gameContext, Goal action)
        {
            var reversedTime = gameContext.ReverseTimeToAltavan(action.Phase, action.Time);
            var pointTeam = action.PointForTeam();
            var team = TranslateTeam(gameContext, pointTeam);

            gameContext.TryGetPlayer(action.Scorer, out var scorer);
            gameContext.TryGetPlayer(action.Assist, out var assist);
            gameContext.TryGetPlayer(action.SecondAssist, out var secondAssist);

            // An own goal always reports the taker as "TM", even when the scorer resolves to a
            // player.
            var formattedTaker = action.IsOwnGoal()
                ? "TM"
                : FormatIfNotNull(scorer, p => p.Number, "TM");

            var formattedAssists = string.Empty;
            // Unresolved assisters are dropped before joining. Aggregate without a seed throws on
            // an empty sequence, which the Length check below prevents.
            var allAssists = new[] { assist, secondAssist }.Where(p => p != null).ToArray();
            if (allAssists.Length > 0)
                formattedAssists = allAssists.Select(p => p.Number).Aggregate((t, n) => $"{t},{n}");

            // Zero is reported when the scorer cannot be resolved to a player.
            var formattedSeasonGoals = scorer != null
                ? gameContext.GetSeasonGoalNumberOfPlayer(action.Scorer.TeamId, scorer.Id, action.Id)
                : 0;

            // For example "SHOT:H,9,G,23:05 ASSIST:7,10 #:3". With no assists the field reads
            // "ASSIST: #:3".
            yield return $"SHOT:{team},{formattedTaker},G,{FormatTime(reversedTime)} ASSIST:{formattedAssists} #:{formattedSeasonGoals}";
            if (!string.IsNullOrEmpty(action.Description))
                yield return $"CMT:*{action.Description}";
        }

        private IEnumerable<string> TranslateAction(GameContext gameContext, Penalty action)
        {
            var reversedTime = gameContext.ReverseTimeToAltavan(action.Phase, action.Time);
            var teamName = TranslateTeam(gameContext, action.PenaltyAwardedTeam);

            // Scorer holds whoever took the kick, so it is resolved whether or not the penalty was
            // scored.
            gameContext.TryGetPlayer(action.Scorer, out var taker);

            var formattedTaker = FormatIfNotNull(taker, p => p.Number ?? "", "TM"); //PAK needs the taker to be present to denote a Shootout Shot regardless of outcome.
            // A missing outcome omits both the comma and the Y/N flag.
            var missedOrMade = FormatIfHasValue(action.Outcome, o => "," + (o == PenaltyOutcome.Goal ? "Y" : "N"));
            var formattedSeasonGoals = string.Empty;
            // The season-goal suffix is added only for a scored penalty and is left empty for a
            // miss or a missing outcome.
            if (action.Outcome == PenaltyOutcome.Goal)
            {
                var goalNumber = taker != null ? gameContext.GetSeasonGoalNumberOfPlayer(action.Scorer.TeamId, taker.Id, action.Id) : 0;
                formattedSeasonGoals = $"#{goalNumber}";
            }

            // Every penalty first yields a FOUL line charged to the opponent of the team awarded
            // the kick.
            yield return TranslateFoulOrOffense(gameContext, action.Phase, action.Time, action.PenaltyAwardedTeam.Opponent(), action.FoulCommitterId);
            // A scored penalty reads, for example, "PENSHOT:H,9,Y,55:10#4". A miss reads
            // "PENSHOT:H,9,N,55:10".
            yield return $"PENSHOT:{teamName}," + $"{formattedTaker}{missedOrMade}," + FormatTime(reversedTime) + formattedSeasonGoals;
            if (!string.IsNullOrEmpty(action.Description))
                yield return $"CMT:*{action.Description}";
        }

        private IEnumerable<string> TranslateAction(GameContext gameContext, Shot action)
        {
            var reversedTime = gameContext.ReverseTimeToAltavan(action.Phase, action.Time);

            var team = TranslateTeam(gameContext, action.TeamId);
            gameContext.TryGetPlayer(action.TeamId, action.PlayerId, out var player);

            // A keeper is credited only for a save that was not marked as a team save.
            var shotFaced = action.WasSaved == true && !action.IsTeamSave;
            var playerNumber = FormatIfNotNull(player, p => p.Number, "TM");
            var shotOutcome = TranslateShotOutcome(action);

            var formattedKeeper = string.Empty;
            // Only on-target shots carry a keeper field. When no keeper was credited or found, it
            // reads "TM", as in "SHOT:V,11,S,40:02,TM".
            if (action.Outcome == ShotOutcome.OnTarget)
            {
                var keeper = shotFaced ? gameContext.GetGoalkeeperDuringActionOrDefault(action.Id, action.TeamId.Opponent()) : null;
                gameContext.TryGetPlayer(keeper, out var goalkeeper);
                formattedKeeper = "," + FormatIfNotNull(goalkeeper, p => p.Number, "TM");
            }

            yield return "SHOT:" + team + "," + playerNumber + "," + shotOutcome + "," + FormatTime(reversedTime) + formattedKeeper;
        }

        private IEnumerable<string> TranslateAction(GameContext gameContext, Corner action)
        {
            var reversedTime = gameContext.ReverseTimeToAltavan(action.Phase, action.Time);

            var team = TranslateTeam(gameContext, action.TeamId);
            // The taker is never resolved, so a corner always reports "TM".
            yield return $"CORNER:{team},TM T:{FormatTime(reversedTime)}";
        }

        private IEnumerable<string> TranslateAction(GameContext gameContext, Booking action)
        {
            var reversedTime = gameContext.ReverseTimeToAltavan(action.Phase, action.Time);

            var team = TranslateTeam(gameContext, action.TeamId);
            // Any card type other than Red is reported as a yellow card.
            var cardType = action.CardType == CardType.Red ? "RC" : "YC";

            gameContext.TryGetPlayer(action.TeamId, action.TeamMemberId, out var player);
            // A resolved player with no number yields an empty field rather than "TM".
            var formattedPlayer = FormatIfNotNull(player, p => p.Number ?? "", "TM");

            yield return $"{cardType}:{team},{formattedPlayer},{FormatTime(reversedTime)}";
        }

        private IEnumerable<string> TranslateAction(GameContext gameContext, FreeKick action)
        {
            // A free kick with no reason produces no line at all.
            if (!action.Reason.HasValue)
                yield break;

            // An offside line names the team taking the free kick. Any other reason yields a FOUL
            // charged to the opposing team.
            yield return action.Reason == FreeKickReason.Offside
                ? TranslateOffside(gameContext, action)
                : TranslateFoulOrOffense(gameContext, action.Phase, action.Time, action.TeamId.Opponent(), action.FoulCommittedPlayer);
        }

        /// <summary>
        /// Shootout kicks carry no time. The player and outcome fields are left out entirely when
        /// they are unknown.
        /// </summary>
        private IEnumerable<string> TranslateAction(GameContext gameContext, PenaltyShootoutKick action)
        {
            var team = TranslateTeam(gameContext, action.Team);

            gameContext.TryGetPlayer(action.Team, action.PlayerId, out var player);
            var formattedPlayer = FormatIfNotNull(player, p => "," + p.Number);

            var missedOrMade = FormatIfHasValue(action.Outcome, o => "," + (o == PenaltyOutcome.Goal ? "Y" : "N"));

            yield return $"SHOOTOUT:{team}{formattedPlayer}{missedOrMade}";
        }

        private IEnumerable<string> TranslateAction(GameContext gameContext, Substitution action)
        {
            var reversedTime = gameContext.ReverseTimeToAltavan(action.Phase, action.Time);
            var team = TranslateTeam(gameContext, action.TeamId);

            gameContext.TryGetPlayer(action.TeamId, action.OutPlayerId, out var outPlayer);
            gameContext.TryGetPlayer(action.TeamId, action.InPlayerId, out var inPlayer);

            var formattedOutPlayer = FormatIfNotNull(outPlayer, p => "," + p.Number);
            var formattedInPlayer = FormatIfNotNull(inPlayer, p => "," + p.Number);

            var isGoalkeeperChange = gameContext.IsGoalkeeperChange(action);

            // The incoming player is listed before the outgoing one, as in "SUB:H,14,9,70:00".
            yield return $"SUB:{team}{formattedInPlayer}{formattedOutPlayer},{FormatTime(reversedTime)}";
            // A GOALIE line follows only when the substitution changes the keeper and the incoming
            // player resolved, and it uses that player's number.
            if (isGoalkeeperChange && inPlayer != null) yield return TranslateGoalieChange(gameContext, action.Phase, action.Time, action.TeamId, inPlayer);
        }

        private IEnumerable<string> TranslateAction(GameContext gameContext, GoalkeeperChange action)
        {
            var player = gameContext.GetPlayer(action.TeamId, action.NewGoalkeeperId);
            yield return TranslateGoalieChange(gameContext, action.Phase, action.Time, action.TeamId, player);
        }

        /// <summary>
        /// Shared by goalkeeper substitutions and explicit goalkeeper changes so that both produce
        /// the same GOALIE format.
        /// </summary>
        private string TranslateGoalieChange(GameContext gameContext, Phase phase, TimeSpan time, TeamId teamId, Player newGoalkeeper)
        {
            var reversedTime = gameContext.ReverseTimeToAltavan(phase, time);
            var team = TranslateTeam(gameContext, teamId);

            return $"GOALIE:{team},{newGoalkeeper.Number},{FormatTime(reversedTime)}";
        }

        /// <summary>
        /// Used both for penalties and for non-offside free kicks. The caller passes the team that
        /// committed the foul, not the team that benefits from it.
        /// </summary>
        private string TranslateFoulOrOffense(GameContext gameContext, Phase phase, TimeSpan time, TeamId foulByTeamId, int? foulByPlayerId)
        {
            var reversedTime = gameContext.ReverseTimeToAltavan(phase, time);
            var team = TranslateTeam(gameContext, foulByTeamId);

            gameContext.TryGetPlayer(foulByTeamId, foulByPlayerId, out var foulByPlayer);
            var formattedPlayer = FormatIfNotNull(foulByPlayer, p => p.Number, "TM");

            return $"FOUL:{team},{formattedPlayer} T:{FormatTime(reversedTime)}";
        }

        private string TranslateOffside(GameContext gameContext, FreeKick action)
        {
            var reversedTime = gameContext.ReverseTimeToAltavan(action.Phase, action.Time);

            var team = TranslateTeam(gameContext, action.TeamId);

            // Unlike the other records, the time comes before the tag here.
            return $"T:{FormatTime(reversedTime)} OFFSIDE:" + team;
        }

        /// <summary>
        /// Anything other than OnTarget or Blocked, including a missing outcome, is reported as "W".
        /// </summary>
        private static string TranslateShotOutcome(Shot action)
        {
            if (!action.Outcome.HasValue)
                return "W";

            switch (action.Outcome.Value)
            {
                case ShotOutcome.OnTarget:
                    return "S";
                case ShotOutcome.Blocked:
                    return "B";
            }

            return "W";
        }

        /// <summary>
        /// A team id that is neither home nor away gives an empty code, so the line reads, for
        /// example, "CORNER:,TM T:10:00".
        /// </summary>
        private static string TranslateTeam(GameContext gameContext, TeamId teamId)
        {
            if (gameContext.HomeTeamId == teamId)
                return "H";
            if (gameContext.AwayTeamId == teamId)
                return "V";

            return string.Empty;
        }

        private static string FormatTime(TimeSpan time)
        {
            // Minutes come from TotalMinutes truncated, so they do not wrap at the hour: 75
            // minutes 5 seconds gives "75:05", and 105 minutes gives "105:00".
            return $"{((int) time.TotalMinutes):00}:{time.Seconds:00}";
        }

        /// <summary>
        /// Returns an empty string for null, which lets optional fields that carry their own
        /// leading comma disappear along with it.
        /// </summary>
        private static string FormatIfNotNull<T>(T obj, Func<T, string> format) where T : class
        {
            return obj != null ? format(obj) : string.Empty;
        }

        /// <summary>
        /// Used where the format needs a placeholder, usually "TM", when the player or entity
        /// cannot be resolved.
        /// </summary>
        private static string FormatIfNotNull<T>(T obj, Func<T, string> format, string defaultValue) where T : class
        {
            return obj != null ? format(obj) : defaultValue;
        }

        /// <summary>
        /// Counterpart for nullable value types such as outcomes: no value yields an empty string,
        /// so the field and its comma are omitted.
        /// </summary>
        private static string FormatIfHasValue<T>(T? obj, Func<T, string> format) where T : struct
        {
            return obj.HasValue ? format(obj.Value) : string.Empty;
        }
    }
}
