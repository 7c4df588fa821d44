/*
 * Builds play-by-play text for an American football fixture: coin toss and timeout lines, a
 * summary plus comment messages for each play, and scoring messages. Public methods find the play
 * through the play service and its action log through the action service, then hand the actions
 * and statistics to private helpers. These helpers pick a try-play or snap/kickoff path, delegate
 * single actions to translators, and append penalty, first-down, no-play and review text. Joining
 * is done with PlayMessage's + operator, so the order of the appends is the order in the output.
 * Team details, statistics and rulesets are fetched from injected services on each call, and the
 * class keeps no mutable state of its own.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using QuadeTra.LiveStats.AmericanFootball.Domain.Shared;
using QuadeTra.LiveStats.AmericanFootball.SharedAggregators.ActionLogs;
using QuadeTra.LiveStats.AmericanFootball.SharedAggregators.ActionLogs.Actions;
using QuadeTra.LiveStats.AmericanFootball.SharedAggregators.PlayByPlay.GameActionTranslators;
using QuadeTra.LiveStats.AmericanFootball.SharedAggregators.PlayByPlay.GameActionTranslatorFactory;
using QuadeTra.LiveStats.AmericanFootball.SharedAggregators.PlayByPlay.PlayByPlayMessageUtilities;
using QuadeTra.LiveStats.AmericanFootball.SharedAggregators.Services;
using QuadeTra.LiveStats.AmericanFootball.SharedAggregators.Statistics.Plays;
using QuadeTra.LiveStats.Core;

namespace QuadeTra.LiveStats.AmericanFootball.SharedAggregators.PlayByPlay
{
    using Properties = QuadeTra.LiveStats.AmericanFootball.SharedAggregators.Properties.Resources;

    public class PlayByPlayTranslator : IPlayByPlayModelTranslatorService
    {
        /// <summary>
        /// Injected collaborators, assigned once in the constructor and only read afterwards.
        /// </summary>
        private readonly IPlayService _playService;
        private readonly IActionService _actionService;
        private readonly IPlayStatisticsService _statisticsService;
        private readonly IGameSetupService _gameSetupService;
        private readonly ILeagueRulesetService _leagueRulesetService;
        private readonly IGameActionTranslatorFactory _translatorFactory;
        private readonly IPlayByPlayMessageUtilities _utilities;
        private readonly IPenaltyEnforcementService _penaltyEnforcementService;

        public PlayByPlayTranslator(
            IGameSetupService gameSetupService,
            IPlayService playService,
            IActionService actionService, 
            IPlayStatisticsService statisticsService,
            ILeagueRulesetService leagueRulesetService,
            IGameActionTranslatorFactory translatorFactory,
            IPlayByPlayMessageUtilities utilities,
            IPenaltyEnforcementService penaltyEnforcementService)
        {
            // Only these four dependencies are guarded; the remaining four are stored as given.
            Guard.ArgumentNotNull(gameSetupService, nameof(gameSetupService));
            Guard.ArgumentNotNull(playService, nameof(playService));
            Guard.ArgumentNotNull(actionService, nameof(actionService));
            Guard.ArgumentNotNull(statisticsService, nameof(statisticsService));

            _gameSetupService = gameSetupService;
            _playService = playService;
            _actionService = actionService;
            _statisticsService = statisticsService;
            _leagueRulesetService = leagueRulesetService;
            _translatorFactory = translatorFactory;
            _utilities = utilities;
            _penaltyEnforcementService = penaltyEnforcementService;
        }

        public string GetCoinTossMessage(string fixtureId, CoinTossType coinTossType)
        {
            // Both teams are fetched before the coin toss is looked up, because the helper message
            // needs the names of both sides.
            var teamOneDetails = _gameSetupService.GetTeamDetails(fixtureId, TeamId.TeamOne);
            var teamTwoDetails = _gameSetupService.GetTeamDetails(fixtureId, TeamId.TeamTwo);
            var coinTossAction = _actionService.GetGameActions(fixtureId)
                .OfType<CoinTossAction>()
                .FirstOrDefault(x => x.CoinTossType == coinTossType);
            
            // Returns null when no coin toss of the requested type was logged, or when it exists
            // but neither team has made a choice yet.
            if (coinTossAction?.TeamOneChoice != null || coinTossAction?.TeamTwoChoice != null)
                return PlayByPlayMessageHelper.GetCoinTossMessage(teamOneDetails, teamTwoDetails, coinTossAction);

            return null;
        }

        public string GetTimeoutMessage(string fixtureId, TimeoutAction timeoutAction)
        {
            // A timeout with no team gets an empty name; the static overload then omits the "by"
            // clause, so that empty string never appears in the text.
            var teamName = timeoutAction.TeamId.HasValue
                ? _gameSetupService.GetTeamDetails(fixtureId, (TeamId) timeoutAction.TeamId).ShortCode
                : string.Empty;

            return GetTimeoutMessage(timeoutAction, teamName);
        }

        public IEnumerable<PlayByPlayMessage> GetPlayByPlayMessages(string fixtureId, Guid playId,
            PlayerNameFormat format = PlayerNameFormat.JerseyNumberAndName)
        {
            // An unknown play yields an empty sequence rather than null, so callers can enumerate
            // the result directly.
            if (!_playService.TryGetPlay(fixtureId, playId, out var play))
                return Array.Empty<PlayByPlayMessage>();

            var playActions = _actionService.GetPlayActionLog(fixtureId, play.Id);
            return GetPlayByPlayMessages(fixtureId, format, play, playActions);
        }

        public IEnumerable<PlayByPlayMessage> GetPlayByPlayMessagesForReviewAction(string fixtureId, Guid playId,
            PlayerNameFormat format = PlayerNameFormat.JerseyNumberAndName)
        {
            if (!_playService.TryGetPlay(fixtureId, playId, out var play))
                return Array.Empty<PlayByPlayMessage>();

            // Review actions are dropped before translation, so the review's own text is not
            // appended to the summary and only the underlying play is described.
            var playActions = _actionService.GetPlayActionLog(fixtureId, play.Id)
                .Where(x => x.Type != ActionType.Review).ToArray();
            return GetPlayByPlayMessages(fixtureId, format, play, playActions);
        }

        /// <summary>
        /// Because this is an iterator, none of its service calls run until the caller enumerates
        /// the result, and each new enumeration repeats them. The first item is always the summary,
        /// followed by zero or more comment messages.
        /// </summary>
        private IEnumerable<PlayByPlayMessage> GetPlayByPlayMessages(string fixtureId, PlayerNameFormat format,
            Play play, GameAction[] playActions)
        {
            var statistics = _statisticsService.GetPlayStatisticsForPlayByPlayMessage(fixtureId, play, playActions);

            // The context bundles play, actions, statistics, name format and both teams so every
            // translator reads the same snapshot.
            var translationContext = new PlayTranslationContext(fixtureId, play, playActions, statistics, format,
                _gameSetupService.GetTeamDetails(fixtureId, TeamId.TeamOne),
                _gameSetupService.GetTeamDetails(fixtureId, TeamId.TeamTwo));

            yield return new PlayByPlayMessage(TranslatePlay(fixtureId, translationContext),
                PlayByPlayMessageType.Summary);

            // Only the first penalties action in the log is checked for disqualifications.
            var penalties = playActions.FirstOrDefault(x => x.Type == ActionType.Penalties) as PenaltiesAction;
            if (penalties != null)
            {
                foreach (
                    var penalty in penalties.Penalties.Where(x => x.PlayerDisqualified))
                {
                    // Each disqualified penalty yields its own comment; when the team or the
                    // offending player is unknown, a generic message replaces the named one.
                    if (!penalty.TeamId.HasValue || !penalty.CommittedByPlayerId.HasValue)
                    {
                        yield return new PlayByPlayMessage(Properties.DisqualificationMessage,
                            PlayByPlayMessageType.Comment);
                    }
                    else
                    {
                        var team = _gameSetupService.GetTeamDetails(fixtureId, penalty.TeamId.Value);

                        var player = _utilities.GetPlayerText(fixtureId, penalty.CommittedByPlayerId, format);

                        yield return new PlayByPlayMessage(
                            string.Format(Properties.PlayerDisqualificationMessage, team.Name, player),
                            PlayByPlayMessageType.Comment);
                    }
                }
            }

            var injury = playActions.FirstOrDefault(x => x.Type == ActionType.Injury) as InjuryAction;
            // All injured players are folded into a single comment, names joined with ", "; an
            // injury action with an empty list yields nothing.
            if (injury != null && injury.InjuredPlayers.Any())
            {
                var playerNames = injury.InjuredPlayers.Select(x =>
                    _utilities.GetPlayerText(fixtureId, x.PlayerId, format));

                yield return new PlayByPlayMessage(
                    string.Format(Properties.InjuredOnThePlayMessage, string.Join(", ", playerNames)),
                    PlayByPlayMessageType.Comment);
            }
        }

        public string GetScoringMessage(string fixtureId, Guid playId)
        {
            if (!_playService.TryGetPlay(fixtureId, playId, out var play))
                return null;

            var playActions = _actionService.GetPlayActionLog(fixtureId, playId);
            var overtimeRules = _leagueRulesetService.GetLeagueRuleset(fixtureId).Overtime;

            // In shootout overtime the message is just the try result, and
            // GetTryPlayScoringMessage leaves it without parentheses in that period.
            if (play.Period.IsShootoutOvertime(overtimeRules.ShootoutPeriod))
            {
                return GetTryPlayScoringMessage(fixtureId, play, playActions).Message;
            }

            var scoringMessage =
                PlayByPlayMessageHelper.GetScoringMessageForSnapOrKickoffPlay(
                    _statisticsService.GetPlayStatisticsForPlayByPlayMessage(fixtureId, play, playActions),
                    p => _utilities.GetPlayerText(fixtureId, p?.PlayerId, PlayerNameFormat.JerseyNumberAndName));
            // Wrapped in a PlayMessage so the try result from the same drive can be appended with
            // +.
            var message = new PlayMessage(scoringMessage, false, " ");

            // A try play scores on its own, so nothing from the drive is appended to it.
            if (play.PlayType == PlayType.Try)
                return message.Message;

            // For a touchdown or other scoring play, the last try of the same drive is appended,
            // for example a touchdown text followed by "(kick good)"-style text from the try.
            var finalTryPlay = _playService.GetDrivePlays(fixtureId, play.DriveId).LastOrDefault(x => x.PlayType == PlayType.Try);
            if (finalTryPlay != null)
            {
                message += GetTryPlayScoringMessage(fixtureId, finalTryPlay,
                    _actionService.GetPlayActionLog(fixtureId, finalTryPlay.Id));
            }

            return message.Message;
        }

        private string TranslatePlay(string fixtureId, PlayTranslationContext translationContext)
        {
            PlayMessage message;

            var (play, playActions) = (translationContext.Play, translationContext.PlayActions);

            // noStats is true only when the log is non-empty, stored statistics exist for the play
            // and they carry the NoStats flag; any missing piece leaves it false.
            var noStats = playActions.Any() &&
                          _statisticsService.TryGetPlayStatistics(fixtureId, play.Id, out var statistics) &&
                          statistics.NoStats;

            // A try that includes a kickoff action is described like an ordinary snap or kickoff
            // play instead of as a conversion attempt.
            if (play.PlayType == PlayType.Try && playActions.All(x => x.Type != ActionType.Kickoff))
                message = GetTryPlayMessage(playActions, translationContext);
            else
                message = TranslateSnapOrKickoffPlay(translationContext);

            // The appends below run in a fixed order: play text, penalty yardage, first down by
            // penalty, no-play marker, then review result.
            if (TryGetPenaltyYardsText(translationContext, play, playActions, out var penaltyYardsText))
            {
                message += new PlayMessage(penaltyYardsText, false, " ");
            }

            if (translationContext.Statistics?.Down?.FirstDownByPenalty == true)
                message += new PlayMessage(Properties.FirstDown, false, ", ");

            if (noStats)
                message += new PlayMessage(Properties.NoPlay, false, ". ");

            // If several reviews were logged for the play, only the last one is translated.
            var lastPlayAction = playActions.LastOrDefault(x => x.Type == ActionType.Review) as ReviewAction;
            if (lastPlayAction != null)
            {
                IGameActionPbpTranslator translator = new ReviewActionPbpTranslator();
                message += translator.Translate(lastPlayAction, translationContext);
            }

            return message.Message;
        }

        /// <summary>
        /// The success or failure line comes first, then the first penalties action, if any, is
        /// translated and appended.
        /// </summary>
        private PlayMessage GetTryPlayMessage(GameAction[] playActions, PlayTranslationContext translationContext)
        {
            var successOrFailureMessage = GetSuccessfulOrUnsuccessfulTryMessage(playActions, translationContext);

            var penalty = playActions.FirstOrDefault(x => x.Type == ActionType.Penalties) as PenaltiesAction;
            if (penalty != null)
            {
                IGameActionPbpTranslator translator =
                    new PenaltiesActionPbpTranslator(_utilities, _leagueRulesetService);
                successOrFailureMessage += translator.Translate(penalty, translationContext);
            }

            return successOrFailureMessage;
        }

        private PlayMessage GetSuccessfulOrUnsuccessfulTryMessage(GameAction[] playActions,
            PlayTranslationContext translationContext)
        {
            string message;
            // Rush and pass flags are computed once and reused to decide between success and
            // failure wording.
            var isRush = playActions.OfType<RushAction>().Any();
            var isPass = playActions.OfType<PassAction>().Any();

            var touchdown =
                playActions.FirstOrDefault(x => x.Type == ActionType.Touchdown) as TouchdownAction;

            // A logged touchdown means the conversion succeeded; the scorer comes from the
            // touchdown, or no player if it records only a team.
            if (touchdown != null)
            {
                var isPassPlay = !isPass;

                message = PlayByPlayMessageHelper.GetSuccessfulTwoPointConversionMessage(
                    _utilities.GetPlayerText(translationContext.FixtureId, touchdown.PlayerOrTeam?.PlayerId,
                        translationContext.PlayerNameFormat), isPassPlay, false);
            }
            else if (isRush || isPass)
            {
                // When both a rush and a pass were logged, the rusher is named and the rush
                // wording is used.
                var playerId = isRush
                    ? playActions.OfType<RushAction>().FirstOrDefault()?.PlayerOrTeam?.PlayerId
                    : playActions.OfType<PassAction>().FirstOrDefault()?.PlayerOrTeam?.PlayerId;

                message = PlayByPlayMessageHelper.GetNotSuccessfulTwoPointConversionMessage(
                    _utilities.GetPlayerText(translationContext.FixtureId, playerId, translationContext.PlayerNameFormat),
                    isRush);
            }
            else
            {
                // With no touchdown, rush or pass there is nothing to report, so an empty message
                // is returned.
                message = String.Empty;
            }

            return new PlayMessage(message, false, " ");
        }

        private PlayMessage TranslateSnapOrKickoffPlay(PlayTranslationContext translationContext)
        {
            var resultPlayMessage = PlayMessage.Empty;
            var playActions = translationContext.PlayActions;

            // When the start clock is known, the text opens with it in parentheses, converted from
            // milliseconds to a time string.
            if (translationContext.Play.StartGameClockMs != null)
            {
                resultPlayMessage += new PlayMessage("(" +
                                                     TranslationHelper.GetTimeString(
                                                         TimeSpan.FromMilliseconds(
                                                             (double) translationContext.Play.StartGameClockMs)) + ")",
                    false, " ");
            }

            // Penalties and reviews are skipped here because they are appended separately at the
            // end, or by TranslatePlay; actions with no translator from the factory are silently
            // ignored.
            foreach (var playAction in playActions.Where(x => x.Type.NotIn(ActionType.Penalties, ActionType.Review)))
            {
                var translator = _translatorFactory.GetGameActionTranslator(playAction);
                if (translator != null)
                {
                    resultPlayMessage += translator.Translate(playAction, translationContext);
                }
            }

            var down = translationContext.Statistics?.Down;
            // Only first downs by pass or rush are added here; a first down by penalty is added
            // later by TranslatePlay.
            var isFirstDownPlay = down?.FirstDownByPass == true || (down?.FirstDownByRush == true);
            if (isFirstDownPlay)
            {
                resultPlayMessage += new PlayMessage(Properties.FirstDown + " ", false, ", ");
            }

            // Unlike the try path, the last penalties action is used here. After a first-down note
            // the penalty text is rewrapped so it is joined with ", " instead of its own
            // separator.
            var penalty = playActions.LastOrDefault(x => x.Type == ActionType.Penalties) as PenaltiesAction;
            if (penalty != null)
            {
                IGameActionPbpTranslator translator =
                    new PenaltiesActionPbpTranslator(_utilities, _leagueRulesetService);
                var message = translator.Translate(penalty, translationContext);
                if (isFirstDownPlay)
                    resultPlayMessage += new PlayMessage(message.Message, false, ", ");
                else
                    resultPlayMessage += message;
            }

            return resultPlayMessage;
        }

        /// <summary>
        /// Walks the actions in log order and adds one conversion phrase for each rush, pass, field
        /// goal, or return by the play's team, each followed by a space.
        /// </summary>
        private PlayMessage GetTryPlayScoringMessage(string fixtureId, Play play, GameAction[] playActions)
        {
            var message = "";
            foreach (var playAction in playActions)
            {
                // The touchdown passed to the helpers is the last one credited to the offense, or
                // null, which lets them distinguish a good from a failed attempt.
                var touchdown = playActions.OfType<TouchdownAction>()
                    .LastOrDefault(x => x.TeamId == play.TeamId);

                if (playAction is RushAction rushAction)
                {
                    message += PlayByPlayMessageHelper.GetPatRushMessage(play.TeamId, rushAction.PlayerOrTeam,
                               touchdown,
                               p => _utilities.GetPlayerText(fixtureId, p,
                                   PlayerNameFormat.JerseyNumberAndName)) +
                               " ";
                }

                if (playAction is PassAction passAction)
                {
                    message += PlayByPlayMessageHelper.GetPatPassMessage(play.TeamId, passAction, touchdown,
                               p => _utilities.GetPlayerText(fixtureId, p,
                                   PlayerNameFormat.JerseyNumberAndName)) +
                               " ";
                }

                if (playAction is FieldGoalAction fieldGoalAction)
                {
                    message += PlayByPlayMessageHelper.GetPatKickMessage(fieldGoalAction,
                               p => _utilities.GetPlayerText(fixtureId, p,
                                   PlayerNameFormat.JerseyNumberAndName)) +
                               " ";
                }

                // Returns count only for the team that ran the play, so a defensive return does
                // not produce an offensive conversion phrase.
                if (playAction is ReturnAction returnAction && returnAction.TeamId == play.TeamId)
                {
                    message += PlayByPlayMessageHelper.GetPatRushMessage(play.TeamId, returnAction.PlayerOrTeam,
                               touchdown,
                               p => _utilities.GetPlayerText(fixtureId, p,
                                   PlayerNameFormat.JerseyNumberAndName)) +
                               " ";
                }
            }

            // A safety by the try team adds the one-point safety text after any conversion
            // phrases.
            var safetyAction = playActions.OfType<SafetyAction>().FirstOrDefault(x => x.TeamId == play.TeamId);
            if (safetyAction != null)
            {
                message += Properties.OnePtSafety;
            }

            // Trimming removes the trailing space left by the last phrase before the text is
            // optionally parenthesized.
            message = message.Trim();
            var overtimeRules = _leagueRulesetService.GetLeagueRuleset(fixtureId).Overtime;
            if (!play.Period.IsShootoutOvertime(overtimeRules.ShootoutPeriod))
            {
                message = "(" + message + ")";
            }

            return new PlayMessage(message, false, " ");
        }

        /// <summary>
        /// Returns false and leaves text empty when there is no next-play definition, no penalty
        /// statistics, no penalties action, or the summed yardage is zero.
        /// </summary>
        private bool TryGetPenaltyYardsText(PlayTranslationContext translationContext, Play play,
            IEnumerable<GameAction> playActions, out string text)
        {
            text = string.Empty;
            if (play.NextPlayDefinition == null || translationContext.Statistics?.Penalties == null)
                return false;

            var penaltiesAction = playActions.OfType<PenaltiesAction>().FirstOrDefault();
            // Yardage is summed over all penalties in the statistics, so offsetting values can
            // cancel; for example 5 and -5 give 0 and no text.
            var penaltyYards =
                translationContext.Statistics.Penalties.Sum(x => x.Yards);
            if ((penaltyYards == 0) || penaltiesAction == null)
                return false;

            // Produces text such as "15 " followed by the plural yards word, since the absolute
            // value 15 gives 5 when taken modulo 10.
            text = $"{penaltyYards} {(Math.Abs(penaltyYards) % 10 == 1 ? Properties.Yard : Properties.Yards)}";

            // Without an enforcement spot only the yardage is reported, with no from/to yard
            // lines.
            if (!penaltiesAction.EnforcementSpot.HasValue)
                return true;

            var leagueRuleSet = _leagueRulesetService.GetLeagueRuleset(translationContext.FixtureId);
            // The enforcement line depends on the play, the penalty and the league ruleset; the
            // end point is the next play's line of scrimmage.
            var enforcementLine = _penaltyEnforcementService.GetEnforcementLine(play, penaltiesAction, leagueRuleSet);
            text += string.Format(Properties.FromToMessage,
                _utilities.FormatYardLine(enforcementLine, translationContext, ""),
                _utilities.FormatYardLine(play.NextPlayDefinition?.LineOfScrimmage, translationContext, ""));

            return true;
        }

        /// <summary>
        /// The time comes from the timeout's game clock; the team clause is appended only when the
        /// timeout records a team.
        /// </summary>
        private static string GetTimeoutMessage(TimeoutAction timeout, string teamName)
        {
            var message = string.Format(Properties.Timeout, TranslationHelper.GetTimeString(timeout.GameClock));
            if (timeout.TeamId != null)
            {
                message += " " + string.Format(Properties.ByPlayer, teamName);
            }

            return message;
        }
    }
}
