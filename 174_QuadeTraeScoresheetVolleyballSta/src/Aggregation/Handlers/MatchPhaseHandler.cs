/*
 * Drives the match-level phases of a live stream feed: pregame ready, game start, finish,
 * finalization, interruptions and score reliability. Each step updates the shared context and
 * queues action messages. Finishing with an irregular reason first replays the ended sets from the
 * current set onward through the set phase handler, so their start, team-lose, end and confirm
 * messages and the scores come before the match end. A match end is sent unconfirmed when the game
 * finishes and again with a Confirmed qualifier when it is finalized, and the confirmed pass also
 * publishes a summary with attendance and duration.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using QuadeTra.eScoresheet.Volleyball.StatsEngine.LiveStream.Aggregation.Models;
using QuadeTra.eScoresheet.Volleyball.StatsEngine.LiveStream.DataContracts;
using QuadeTra.eScoresheet.Volleyball.SharedAggregators.ActionLogs.Models;
using QuadeTra.Logging;
using QuadeTra.eScoresheet.Volleyball.Domain.Shared;
using QuadeTra.eScoresheet.Volleyball.Domain.Shared.Common;
using QuadeTra.eScoresheet.Volleyball.Domain.Shared.Extensions;
using QuadeTra.eScoresheet.Volleyball.Domain.Shared.GameActions.Gameset;

namespace QuadeTra.eScoresheet.Volleyball.StatsEngine.LiveStream.Aggregation.Handlers
{
    public class MatchPhaseHandler : BaseMessageHandler
    {
        private static readonly ILogger Logger = LoggerManager.GetLogger<MatchPhaseHandler>();
        /// <summary>
        /// Set phase handler that this class calls only when replaying set results during an
        /// irregular match end.
        /// </summary>
        private readonly GamesetPhaseHandler _gamesetPhaseHandler;

        public MatchPhaseHandler(LiveStreamContext context, GamesetPhaseHandler gamesetPhaseHandler)
            : base(context)
        {
            _gamesetPhaseHandler = gamesetPhaseHandler;
        }

        /// <summary>
        /// Marks setup as completed and queues a Status/Ready message with a zero clock; no start
        /// time is recorded here.
        /// </summary>
        public void StartPregame(DateTime timeActual)
        {
            Context.GameState = GameState.SetupCompleted;

            var message = CreateBaseActionMessage(ActionType.Status, timeActual, TimeSpan.Zero);
            message.SubType = ActionSubtype.Ready;

            AddActionMessage(message);
        }

        /// <summary>
        /// The GameStartTime set here is what the irregular-end path checks and what the summary
        /// measures duration from. The Game/Start action goes into the live stream log as well as
        /// the queue, so later log lookups can find it.
        /// </summary>
        public void StartGame(DateTime timeActual)
        {
            Context.GameState = GameState.InProgress;
            Context.GameStartTime = timeActual;

            var liveStreamMessage = CreateBaseLiveStreamAction(Guid.NewGuid(), ActionType.Game, timeActual);
            liveStreamMessage.ActionSubtype = ActionSubtype.Start;
            LiveStreamActionLog.Add(liveStreamMessage);

            AddActionMessage(liveStreamMessage);
        }

        /// <summary>
        /// GameEndTime is set before any replay or end action, and the state becomes Finished only
        /// after all messages are queued.
        /// </summary>
        public void FinishGame(ReasonOfEnding reason, DateTime timeActual)
        {
            Context.GameEndTime = timeActual;

            // Any reason other than RegularEnd replays the outstanding set results first, so their
            // messages precede the match end message.
            if (reason != ReasonOfEnding.RegularEnd)
            {
                HandleIrregularMatchEnd(reason, timeActual);
            }

            CreateAndAddMatchEndAction(timeActual, false);

            Context.GameState = GameState.Finished;
        }

        /// <summary>
        /// Sends a second Game/End, this time confirmed, together with the summary; the current
        /// state is not checked first.
        /// </summary>
        public void FinalizeGame(DateTime timeActual)
        {
            CreateAndAddMatchEndAction(timeActual, true);

            Context.GameState = GameState.Finalized;
        }

        /// <summary>
        /// Order of output: the Game/End action is logged and queued, then the summary (confirmed
        /// only), then a Status message with Complete if confirmed or Finished otherwise.
        /// </summary>
        private void CreateAndAddMatchEndAction(DateTime timeActual, bool isConfirmed)
        {
            var liveStreamMessage = CreateBaseLiveStreamAction(Guid.NewGuid(), ActionType.Game, timeActual);
            liveStreamMessage.ActionSubtype = ActionSubtype.End;

            if (isConfirmed)
            {
                liveStreamMessage.Qualifiers = new List<Qualifier>
                {
                    new Qualifier(ActionQualifierName.Confirmed, null)
                };
            }

            LiveStreamActionLog.Add(liveStreamMessage);
            AddActionMessage(liveStreamMessage);

            if (isConfirmed)
            {
                PublishSummaryMessage();
            }

            var message = CreateBaseActionMessage(ActionType.Status, timeActual, TimeSpan.Zero);
            message.SubType = isConfirmed ? ActionSubtype.Complete : ActionSubtype.Finished;

            AddActionMessage(message);
        }

        public void InterruptGame(InterruptionType? interruptionType, DateTime timeActual)
        {
            // The subtype is Interrupted; a known type adds its qualifier, a null type none.
            var subtype = ActionSubtype.Interrupted;

            var message = CreateBaseActionMessage(ActionType.Status, timeActual, TimeSpan.Zero);
            message.SubType = subtype;

            var qualifiers = GetInterruptionQualifiers(interruptionType);

            message.Qualifiers = qualifiers;

            AddActionMessage(message);
        }

        public void SetScoreReliability(ScoreReliabilityType scoreReliabilityType, DateTime timeActual)
        {
            // Every value other than Incorrect maps to Reliable.
            var subtype = scoreReliabilityType == ScoreReliabilityType.Incorrect
                              ? ActionSubtype.Unreliable
                              : ActionSubtype.Reliable;

            var message = CreateBaseActionMessage(ActionType.CaptureStatus, timeActual, TimeSpan.Zero);
            message.SubType = subtype;
            // The Score qualifier marks this capture status as applying to the score.
            message.Qualifiers = new List<Qualifier>
                                 {
                                     new Qualifier(ActionQualifierName.Score, null)
                                 };

            AddActionMessage(message);
        }

        /// <summary>
        /// Returns an empty list for null or for any type not among the five cases, so the message
        /// gets empty qualifiers rather than null.
        /// </summary>
        private List<Qualifier> GetInterruptionQualifiers(InterruptionType? interruptionType)
        {
            var qualifiers = new List<Qualifier>();
            if (interruptionType != null)
            {
                switch (interruptionType.Value)
                {
                    case InterruptionType.Equipment:
                        qualifiers.Add(new Qualifier(ActionQualifierName.Equipment, null));
                        break;
                    case InterruptionType.Venue:
                        qualifiers.Add(new Qualifier(ActionQualifierName.Venue, null));
                        break;
                    case InterruptionType.Weather:
                        qualifiers.Add(new Qualifier(ActionQualifierName.Weather, null));
                        break;
                    case InterruptionType.Spectator:
                        qualifiers.Add(new Qualifier(ActionQualifierName.Spectator, null));
                        break;
                    case InterruptionType.Medical:
                        qualifiers.Add(new Qualifier(ActionQualifierName.Medical, null));
                        break;
                }
            }

            return qualifiers;
        }

        private void HandleIrregularMatchEnd(ReasonOfEnding reason, DateTime timeActual)
        {
            // With no ended set results there is nothing to replay; the error is logged and the
            // match end then goes out with the current scores.
            if ((Context.EndedGamesets == null) || (!Context.EndedGamesets.Any()))
            {
                Logger.Error("No finished gamesets found in the scoreboard while handling irregular match end.");

                return;
            }

            // If the game never started, a Game/Start is emitted now with the same timestamp, so
            // the feed carries a start before the end.
            if (!Context.GameStartTime.HasValue)
            {
                Logger.Notice("Game is not started, and is being ended irregurarly. Sending game start messages.");

                StartGame(timeActual);
            }

            // Replays sets from the current one onward in ascending order; for example, with
            // current set 2 and ended sets 1 to 3, sets 2 and 3 are replayed.
            foreach (var endedGamesetResult in Context.EndedGamesets.Where(x => x.GamesetNumber >= Context.CurrentGamesetNumber)
                                                      .OrderBy(x => x.GamesetNumber))
            {
                Logger.Info($"Handling irregular end of gameset {endedGamesetResult.GamesetNumber}({endedGamesetResult.TeamOneScore}:{endedGamesetResult.TeamTwoScore})");

                HandleIrregularGamesetResult(endedGamesetResult, reason, timeActual);
            }
        }

        private void HandleIrregularGamesetResult(GamesetScoreResult gamesetResult, ReasonOfEnding reason, DateTime timeActual)
        {
            var gamesetNumber = gamesetResult.GamesetNumber;

            // A set later than the current one is initialized first; the current set is not
            // initialized again.
            if (gamesetNumber > Context.CurrentGamesetNumber)
            {
                _gamesetPhaseHandler.InitializeGameset(gamesetNumber, timeActual);
            }

            // A set still in the Initialized state is started, so its end and confirm follow a
            // start.
            if (Context.CurrentGamesetState == GamesetState.Initialized)
            {
                _gamesetPhaseHandler.StartGameset(timeActual);
            }

            // The match score counts wins over sets up to and including this one; for example,
            // winners TeamOne, TeamTwo, TeamOne for sets 1 to 3 give 2:1 after set 3.
            var endedGamesets = Context.EndedGamesets.Where(x => x.GamesetNumber <= gamesetNumber).ToList();
            Context.TeamOneScore = endedGamesets.Count(x => x.WinnerTeamId == TeamId.TeamOne);
            Context.TeamTwoScore = endedGamesets.Count(x => x.WinnerTeamId == TeamId.TeamTwo);

            Context.TeamOneSetScore = gamesetResult.TeamOneScore;
            Context.TeamTwoSetScore = gamesetResult.TeamTwoScore;

            // The set clock is the time since the last Period/Start in the log, clamped to zero if
            // negative.
            var lastGamePeriodStart = LiveStreamActionLog.GetLastAction(ActionType.Period, ActionSubtype.Start);
            var gamesetClock = timeActual - lastGamePeriodStart.TimeActualUtc;
            gamesetClock = gamesetClock > TimeSpan.Zero ? gamesetClock : TimeSpan.Zero;

            // The lose message names the team opposite the winner and carries the ending reason.
            _gamesetPhaseHandler.AddTeamLoseMessage(reason, gamesetResult.WinnerTeamId.GetOppositeTeam(), timeActual, gamesetClock);

            // One Period action is shared by both the end and the confirm calls that follow.
            var period = CreateBaseLiveStreamAction(Guid.NewGuid(), ActionType.Period, timeActual);
            period.GamesetClock = gamesetClock;

            _gamesetPhaseHandler.EndGameset(period, timeActual, gamesetClock);
            _gamesetPhaseHandler.ConfirmGameset(period, timeActual, gamesetClock);
        }

        /// <summary>
        /// Duration is measured from game start to game end, falling back to the last logged
        /// action's time when no end time is set. Rounding is away from zero, so 90.5 minutes
        /// becomes 91. A non-positive span leaves 0 and logs a warning only when an end time was
        /// set; without a start time the duration stays 0.
        /// </summary>
        private void PublishSummaryMessage()
        {
            var durationInMinutes = 0;
            if (Context.GameStartTime != null)
            {
                var gameEndTime = Context.GameEndTime ?? LiveStreamActionLog.Last().TimeActualUtc;
                if ((gameEndTime - Context.GameStartTime.Value) is TimeSpan period && period > TimeSpan.Zero)
                {
                    durationInMinutes = (int)Math.Round(period.TotalMinutes, MidpointRounding.AwayFromZero);
                }
                else if (Context.GameEndTime != null)
                {
                    Logger.Warn($"Could not calculate correct match duration. Match duration calculated: {durationInMinutes}");
                }
            }

            // A missing spectator count becomes 0, missing times become default DateTime, and both
            // duration fields carry the same value.
            var sumamryMessage = new SummaryMessage
                                 {
                                     Attendance = Context.SpectatorCount ?? 0,
                                     GameStartTimeUtc = Context.GameStartTime ?? default(DateTime),
                                     GameEndTimeUtc = Context.GameEndTime ?? default(DateTime),
                                     DurationInMinutes = durationInMinutes,
                                     DurationActualInMinutes = durationInMinutes
                                 };

            AddSequenceMessage(sumamryMessage);
        }
    }
}
