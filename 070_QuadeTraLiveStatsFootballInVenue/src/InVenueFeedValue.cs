/*
 * Keeps the live in-venue feed for one fixture by turning domain calls (setup, phases, delays,
 * goals, assists, shots, saves, deletions, attack directions) into feed messages. Each public
 * mutator takes the shared lock, builds a new ActionMessage or looks one up by a
 * DomainToSequenceKey of game action id plus action type (or a first/second assist key), and
 * registers it in the MessageSequenceLog. Every register, insert or edit path first stamps the
 * team's pitch side and the cached score on the message. Edits and deletions re-register the
 * existing message with Edited or Deleted set and OriginalMessageId pointing at its previous
 * MessageId. Setup-style data lives either in per-type game state messages or in sequential
 * messages in the log. Each mutator returns the message types it touched, and readers poll with
 * the last sequence ids.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using QuadeTra.LiveStats.Aggregation;
using QuadeTra.LiveStats.Football.Aggregators.PlayersOnPitchCalculator;
using QuadeTra.LiveStats.Football.Aggregators.ScoreStats;
using QuadeTra.LiveStats.Football.Domain.Events;
using QuadeTra.LiveStats.Football.Domain.Events.Goals;
using QuadeTra.LiveStats.Football.Domain.Events.Setup.Models;
using QuadeTra.LiveStats.Football.Domain.Events.Shots;
using QuadeTra.LiveStats.Football.Domain.Events.Substitutions;
using QuadeTra.LiveStats.Football.InVenueFeed.DataContracts;
using QuadeTra.LiveStats.Football.InVenueFeed.DataContracts.Action;
using QuadeTra.LiveStats.Football.InVenueFeed.DataContracts.Officials;
using QuadeTra.LiveStats.Football.Shared.Statistics;
using QuadeTra.LiveStats.DataContracts.Events;
using QuadeTra.LiveStats.Utils.Extensions;
using Event = QuadeTra.LiveStats.DataContracts.Events.Event;
using MessageBase = QuadeTra.LiveStats.InVenueFeed.DataContracts.MessageBase;
using SetupMessage = QuadeTra.LiveStats.Football.InVenueFeed.DataContracts.Setup.SetupMessage;
using Player = QuadeTra.LiveStats.Football.InVenueFeed.DataContracts.Teams.Player;
using Team = QuadeTra.LiveStats.Football.InVenueFeed.DataContracts.Teams.Team;
using Phase = QuadeTra.LiveStats.Football.Domain.Events.Phases.Phase;
using PhaseType = QuadeTra.LiveStats.Football.Domain.Events.Phases.PhaseType;
using GameDelayReason = QuadeTra.LiveStats.Football.Domain.Events.Phases.GameDelayReason;
using GameInterruptReason = QuadeTra.LiveStats.Football.Domain.Events.Phases.GameInterruptReason;
using TeamDetail = QuadeTra.LiveStats.Football.InVenueFeed.DataContracts.Teams.TeamDetail;
using TeamOfficial = QuadeTra.LiveStats.Football.InVenueFeed.DataContracts.Teams.TeamOfficial;
using TeamsMessage = QuadeTra.LiveStats.Football.InVenueFeed.DataContracts.Teams.TeamsMessage;
using Official = QuadeTra.LiveStats.Football.InVenueFeed.DataContracts.Officials.Official;

namespace QuadeTra.LiveStats.Football.InVenueFeed
{
    /// <summary>
    /// Holds one fixture's feed state; all mutable fields below are read and written only under
    /// _sync, and the private helpers assume the caller already holds it.
    /// </summary>
    public sealed class InVenueFeedValue : AggregatedValueBase
    {
        /// <summary>
        /// Queried for the goalkeeper on the pitch when a save message is created or refreshed.
        /// </summary>
        private readonly IPlayersOnPitchCalculator _playersOnPitchCalculator;
        /// <summary>
        /// Read by UpdateScore(), which only the goal methods call; every other message carries the
        /// last cached score.
        /// </summary>
        private readonly ScoreCalculator _scoreCalculator;
        /// <summary>
        /// InterruptGame ignores any interruption shorter than this one-minute threshold.
        /// </summary>
        private readonly TimeSpan _minimumInterruptionTimeSpan = 1.Minutes();

        /// <summary>
        /// Appended in arrival order; GetDomainEvents pages through it by position, not by looking
        /// up SequenceNo.
        /// </summary>
        private readonly List<Event> _domainEvents = new List<Event>();
        /// <summary>
        /// At most one instance per concrete message type, created on first update and then changed
        /// in place.
        /// </summary>
        private readonly Dictionary<Type, GameStateMessage> _gameStateMessages = new Dictionary<Type, GameStateMessage>();
        /// <summary>
        /// Holds the sequence of feed messages and the mapping from domain keys to action messages
        /// used by every lookup, edit and delete.
        /// </summary>
        private readonly MessageSequenceLog _messageSequenceLog;
        /// <summary>
        /// Guards every field; public members lock it and the private helpers rely on being called
        /// inside that lock.
        /// </summary>
        private readonly object _sync = new object();

        /// <summary>
        /// Set by StartGame; FinalizeGame falls back to the default DateTime if it was never set.
        /// </summary>
        private DateTime? _gameStartTimeUtc;
        /// <summary>
        /// Set by FinishGame; FinalizeGame uses it to compute the match duration.
        /// </summary>
        private DateTime? _gameEndTimeUtc;

        /// <summary>
        /// Own sides are stamped onto each registered action message through GetTeamSide and only
        /// change through UpdateAttackDirection.
        /// </summary>
        private ActionSide _teamOneOwnSide;
        private ActionSide _teamTwoOwnSide;

        /// <summary>
        /// Cached copy of the calculator's score, written onto every registered message by
        /// UpdateScore(ActionMessage).
        /// </summary>
        private int _teamOneScore;
        private int _teamTwoScore;
        /// <summary>
        /// Set by ConfirmPhase; FinishGame and FinalizeGame place their end-of-game messages at
        /// this game time, so the default value is used if no phase was confirmed.
        /// </summary>
        private GameTime _lastPhaseEndGameTime;

        /// <summary>
        /// Set by a long-enough InterruptGame and cleared by CancelGameInterruption, so one
        /// interruption yields at most one InProgress status message.
        /// </summary>
        private bool _gameInterrupted;

        /// <summary>
        /// Sequence id of the newest message in the log, read under the lock so it matches what
        /// GetSequentialMessages would return.
        /// </summary>
        public int LastMessageSequenceId
        {
            get
            {
                lock (_sync)
                {
                    return _messageSequenceLog.LastSequenceId;
                }
            }
        }

        /// <summary>
        /// SequenceNo of the newest domain event, or 0 when the list is empty.
        /// </summary>
        public int LastEventSequenceId
        {
            get
            {
                lock (_sync)
                {
                    return _domainEvents.LastOrDefault()?.SequenceNo ?? 0;
                }
            }
        }

        public InVenueFeedValue(IPlayersOnPitchCalculator playersOnPitchCalculator, ScoreCalculator scoreCalculator)
        {
            _playersOnPitchCalculator = playersOnPitchCalculator;
            _scoreCalculator = scoreCalculator;
            _messageSequenceLog = new MessageSequenceLog();
        }

        #region messages

        /// <summary>
        /// Maps a feed message type to its stored game state message; types kept elsewhere return
        /// null, and values not listed, such as Action, Teams or Officials, reach the default
        /// branch and throw.
        /// </summary>
        public MessageBase GetLastGameStateMessage(MessageType messageType)
        {
            switch (messageType)
            {
                case MessageType.Status:
                    return GetLatestGameStateMessage<StatusMessage>();
                case MessageType.Setup:
                    return GetLatestGameStateMessage<SetupMessage>();
                case MessageType.MatchInformation:
                    return GetLatestGameStateMessage<MatchInformationMessage>();
                case MessageType.Summary:
                    return GetLatestGameStateMessage<SummaryMessage>();
                case MessageType.PlayByPlay:
                case MessageType.CompetitionStatistics:
                case MessageType.Standings:
                case MessageType.Schedule:
                case MessageType.BoxScore:
                    return null;
                default:
                    throw new ArgumentOutOfRangeException(nameof(messageType), messageType, null);
            }
        }

        /// <summary>
        /// Returns the log's copies of messages newer than lastMessageId, filtered to the requested
        /// types.
        /// </summary>
        public MessageBase[] GetSequentialMessages(int lastMessageId, ICollection<MessageType> messageTypes)
        {
            lock (_sync)
            {
                return _messageSequenceLog.CloneNewMessages(lastMessageId, messageTypes);
            }
        }

        /// <summary>
        /// Appends without any ordering or duplicate check, so callers must add events in sequence
        /// order.
        /// </summary>
        public void AddDomainEvent(Event @event)
        {
            lock (_sync)
            {
                _domainEvents.Add(@event);
            }
        }

        /// <summary>
        /// Treats lastSequenceId as a count of events to skip: with five stored events and
        /// lastSequenceId 3, the fourth and fifth are returned; 0 returns all of them.
        /// </summary>
        public Event[] GetDomainEvents(int lastSequenceId)
        {
            lock (_sync)
            {
                return _domainEvents.Skip(lastSequenceId).ToArray();
            }
        }

        #endregion messages

        #region setup

        /// <summary>
        /// Creates the setup message on first use and applies the rules to it in place.
        /// </summary>
        public MessageType[] UpdateSetup(Rules rules)
        {
            lock (_sync)
            {
                UpdateGameStateMessage<SetupMessage>(_ => _.Update(rules));

                return Wrap(MessageType.Setup);
            }
        }

        /// <summary>
        /// Starts from the last teams message in the log, or a new one, updates both teams, then
        /// registers the result as a new sequential message.
        /// </summary>
        public MessageType[] UpdateTeams(TeamDetails teamOne, TeamDetails teamTwo)
        {
            lock (_sync)
            {
                UpdateSequentialMessage<TeamsMessage>(message =>
                {
                    Update(message.GetTeamOne(), teamOne);
                    Update(message.GetTeamTwo(), teamTwo);
                });

                return Wrap(MessageType.Teams);
            }
        }

        /// <summary>
        /// Null player arrays become empty arrays, so consumers never see a null Players list.
        /// </summary>
        public MessageType[] UpdatePlayers(Player[] teamOnePlayers, Player[] teamTwoPlayers)
        {
            lock (_sync)
            {
                UpdateSequentialMessage<TeamsMessage>(message =>
                {
                    message.GetTeamOne().Players = teamOnePlayers ?? Array.Empty<Player>();
                    message.GetTeamTwo().Players = teamTwoPlayers ?? Array.Empty<Player>();
                });

                return Wrap(MessageType.Teams);
            }
        }

        /// <summary>
        /// A null officials list is stored as an empty array.
        /// </summary>
        public MessageType[] UpdateOfficials(Official[] officials)
        {
            lock (_sync)
            {
                UpdateSequentialMessage<OfficialsMessage>(message =>
                {
                    message.MatchOfficials = officials ?? Array.Empty<Official>();
                });

                return Wrap(MessageType.Officials);
            }
        }

        /// <summary>
        /// The empty update only makes sure a match information message exists, so
        /// GetLastGameStateMessage can return it; a missing attendance is stored as 0.
        /// </summary>
        public MessageType[] UpdateGameDetails(GameDetails gameDetails)
        {
            lock (_sync)
            {
                UpdateGameStateMessage<MatchInformationMessage>(_ => { });
                UpdateGameStateMessage<SummaryMessage>(_ => _.Attendance = gameDetails.Attendance ?? 0);

                return Wrap(MessageType.MatchInformation, MessageType.Summary);
            }
        }

        #endregion setup

        #region phase

        /// <summary>
        /// Uses a fixed game time of zero minutes in phase 1 with the default phase type, because
        /// the kick-off team is chosen before play starts.
        /// </summary>
        public MessageType[] UpdateKickOffTeam(DateTime utcEventTime, TeamId teamId)
        {
            lock (_sync)
            {
                var gameTime = new GameTime { Time = 0.Minutes(), Phase = new Phase { Number = 1, Type = default(PhaseType) } };

                var gameStatusActionMessage = CreateActionMessage(ActionType.KickOffTeam, ActionSubType.Won,
                    utcEventTime, teamId, gameTime);

                gameStatusActionMessage.AddQualifier(QualifierName.StartGame);

                RegisterActionMessage(gameStatusActionMessage);

                return Wrap(MessageType.Action);
            }
        }

        /// <summary>
        /// Emits a single Ready status at the same fixed pre-game time of zero minutes in phase 1.
        /// </summary>
        public MessageType[] StartPregame(DateTime utcEventTime)
        {
            lock (_sync)
            {
                var gameTime = new GameTime { Time = 0.Minutes(), Phase = new Phase { Number = 1, Type = default(PhaseType) } };

                var gameStatusActionMessage = CreateActionMessage(ActionType.Status, ActionSubType.Ready,
                    utcEventTime, TeamId.None, gameTime);

                RegisterActionMessage(gameStatusActionMessage);

                return Wrap(MessageType.Action);
            }
        }

        /// <summary>
        /// Records the start time, then registers the Game/Start action under gameActionId so
        /// EditGameStart can find it again, followed by an unkeyed InProgress status.
        /// </summary>
        public MessageType[] StartGame(DateTime utcEventTime, int gameActionId, GameTime gameTime)
        {
            lock (_sync)
            {
                _gameStartTimeUtc = utcEventTime;

                var gameActionMessage = CreateActionMessage(ActionType.Game, ActionSubType.Start, utcEventTime, null, gameTime);
                var gameStatusActionMessage = CreateActionMessage(ActionType.Status, ActionSubType.InProgress, utcEventTime, null, gameTime);

                gameActionMessage.GameActionId = gameActionId;

                RegisterActionMessage(gameActionMessage, gameActionId);
                RegisterActionMessage(gameStatusActionMessage);

                return Wrap(MessageType.Action);
            }
        }

        /// <summary>
        /// Does nothing when no Game action was registered for this id; otherwise it sets the team
        /// and re-registers the message as an edit.
        /// </summary>
        public MessageType[] EditGameStart(DateTime utcEventTime, int gameActionId, TeamId teamId)
        {
            lock (_sync)
            {

                var gameActionMessage = GetActionMessage(gameActionId, ActionType.Game);

                if (gameActionMessage == null)
                {
                    return NoMessageTypes;
                }

                gameActionMessage.TeamNumber = teamId.Translate();

                EditActionMessage(gameActionMessage, utcEventTime, gameActionId);

                return Wrap(MessageType.Action);
            }
        }

        /// <summary>
        /// Stores the end time for FinalizeGame and emits Game/End plus Finished status at the last
        /// confirmed phase end time.
        /// </summary>
        public MessageType[] FinishGame(DateTime utcEventTime)
        {
            lock (_sync)
            {
                // end game
                _gameEndTimeUtc = utcEventTime;

                var gameActionMessage = CreateActionMessage(ActionType.Game, ActionSubType.End, utcEventTime, TeamId.None, _lastPhaseEndGameTime);
                var gameStatusActionMessage = CreateActionMessage(ActionType.Status, ActionSubType.Finished, utcEventTime, TeamId.None, _lastPhaseEndGameTime);

                RegisterActionMessage(gameActionMessage);
                RegisterActionMessage(gameStatusActionMessage);

                return Wrap(MessageType.Action);
            }
        }

        /// <summary>
        /// Emits a second Game/End, this one marked Confirmed, with a Complete status, then fills
        /// the summary from the stored start and end times.
        /// </summary>
        public MessageType[] FinalizeGame(DateTime utcEventTime)
        {
            lock (_sync)
            {
                // end game
                var gameActionMessage = CreateActionMessage(ActionType.Game, ActionSubType.End, utcEventTime, TeamId.None, _lastPhaseEndGameTime);
                var gameStatusActionMessage = CreateActionMessage(ActionType.Status, ActionSubType.Complete, utcEventTime, TeamId.None, _lastPhaseEndGameTime);

                gameActionMessage.AddQualifier(QualifierName.Confirmed);

                RegisterActionMessage(gameActionMessage);
                RegisterActionMessage(gameStatusActionMessage);

                // GAME DONE!
                UpdateGameStateMessage<SummaryMessage>(summary =>
                {
                    // Either time falls back to DateTime's default value when StartGame or
                    // FinishGame was not called.
                    var gameStart = _gameStartTimeUtc.GetValueOrDefault();
                    var gameEnd = _gameEndTimeUtc.GetValueOrDefault();
                    // Minutes are rounded half away from zero; for example, a start at 15:00:00
                    // and an end at 16:52:30 gives 112.5, which becomes 113.
                    var gameLength = (int)Math.Round((gameEnd - gameStart).TotalMinutes, MidpointRounding.AwayFromZero);

                    summary.TimeActual = gameStart;
                    summary.TimeEndActual = gameEnd;
                    summary.DurationActual = gameLength;
                    summary.Duration = gameLength;
                });

                return Wrap(MessageType.Action, MessageType.Summary, MessageType.Status);
            }
        }

        /// <summary>
        /// Marks the coming phase as pending with a single PeriodStatus message.
        /// </summary>
        public MessageType[] SetupPhase(DateTime utcEventTime, GameTime gameTime)
        {
            lock (_sync)
            {
                var phaseStatusActionMessage = CreateActionMessage(ActionType.PeriodStatus, ActionSubType.Pending,
                    utcEventTime, TeamId.None, gameTime);

                RegisterActionMessage(phaseStatusActionMessage);

                return Wrap(MessageType.Action);
            }
        }

        /// <summary>
        /// Registers Period/Start and then PeriodStatus/Started; a Clock message follows only when
        /// the clock state is known, and null skips it.
        /// </summary>
        public MessageType[] StartPhase(DateTime utcEventTime, GameTime gameTime, bool? isClockRunning)
        {
            lock (_sync)
            {
                var phaseActionMessage = CreateActionMessage(ActionType.Period, ActionSubType.Start,
                    utcEventTime, null, gameTime);
                var phaseStatusActionMessage = CreateActionMessage(ActionType.PeriodStatus, ActionSubType.Started,
                    utcEventTime, TeamId.None, gameTime);

                RegisterActionMessage(phaseActionMessage);
                RegisterActionMessage(phaseStatusActionMessage);

                if (isClockRunning != null)
                {
                    var clockActionMessage = CreateActionMessage(ActionType.Clock,
                        isClockRunning.Value ? ActionSubType.Started : ActionSubType.Stopped,
                        utcEventTime, TeamId.None, gameTime);

                    RegisterActionMessage(clockActionMessage);
                }

                return Wrap(MessageType.Action);
            }
        }

        /// <summary>
        /// Order is Period/End, PeriodStatus/Ended, the optional Clock message, and last the
        /// PeriodBreak game status, even though that status is built before the clock message.
        /// </summary>
        public MessageType[] EndPhase(DateTime utcEventTime, GameTime gameTime, bool? isClockRunning)
        {
            lock (_sync)
            {
                var phaseActionMessage = CreateActionMessage(ActionType.Period, ActionSubType.End,
                    utcEventTime, TeamId.None, gameTime);

                var phaseStatusActionMessage = CreateActionMessage(ActionType.PeriodStatus, ActionSubType.Ended,
                    utcEventTime, TeamId.None, gameTime);

                var gameStatusActionMessage = CreateActionMessage(ActionType.Status, ActionSubType.PeriodBreak,
                    utcEventTime, TeamId.None, gameTime);

                RegisterActionMessage(phaseActionMessage);
                RegisterActionMessage(phaseStatusActionMessage);

                if (isClockRunning != null)
                {
                    var clockActionMessage = CreateActionMessage(ActionType.Clock,
                        isClockRunning.Value ? ActionSubType.Started : ActionSubType.Stopped,
                        utcEventTime, TeamId.None, gameTime);

                    RegisterActionMessage(clockActionMessage);
                }

                RegisterActionMessage(gameStatusActionMessage);

                return Wrap(MessageType.Action);
            }
        }

        /// <summary>
        /// Remembers this game time as the last phase end, which the game-end messages reuse, and
        /// emits a Period/End marked Confirmed with a Confirmed period status.
        /// </summary>
        public MessageType[] ConfirmPhase(DateTime utcEventTime, GameTime gameTime)
        {
            lock (_sync)
            {
                _lastPhaseEndGameTime = gameTime;

                var phaseActionMessage = CreateActionMessage(ActionType.Period, ActionSubType.End,
                    utcEventTime, TeamId.None, gameTime);

                var phaseStatusActionMessage = CreateActionMessage(ActionType.PeriodStatus, ActionSubType.Confirmed,
                    utcEventTime, TeamId.None, gameTime);

                phaseActionMessage.AddQualifier(QualifierName.Confirmed);

                RegisterActionMessage(phaseActionMessage);
                RegisterActionMessage(phaseStatusActionMessage);

                return Wrap(MessageType.Action);
            }
        }

        /// <summary>
        /// Delays before kick-off use the fixed pre-game time; the value is whole minutes
        /// truncated, so a delay of 90 seconds is sent as 1.
        /// </summary>
        public MessageType[] DelayGame(DateTime utcEventTime, TimeSpan delay, GameDelayReason gameDelayReason)
        {
            lock (_sync)
            {
                var gameTime = new GameTime { Time = 0.Minutes(), Phase = new Phase { Number = 1, Type = default(PhaseType) } };

                var gameStatusActionMessage = CreateActionMessage(ActionType.Status, ActionSubType.Delayed,
                    utcEventTime, TeamId.None, gameTime);

                gameStatusActionMessage.Value = ((int)delay.TotalMinutes).ToString();
                gameStatusActionMessage.AddQualifier(gameDelayReason.Translate());

                RegisterActionMessage(gameStatusActionMessage);

                return Wrap(MessageType.Action);
            }
        }

        /// <summary>
        /// Ends a delay by sending a Delayed status with value 0, followed by a Ready status, both
        /// at the fixed pre-game time.
        /// </summary>
        public MessageType[] CancelDelayGame(DateTime utcEventTime)
        {
            lock (_sync)
            {
                var delay = 0.Minutes();
                var gameTime = new GameTime { Time = delay, Phase = new Phase { Number = 1, Type = default(PhaseType) } };

                var gameStatusActionMessageDelay = CreateActionMessage(ActionType.Status, ActionSubType.Delayed,
                    utcEventTime, TeamId.None, gameTime);

                var gameStatusActionMessageReady = CreateActionMessage(ActionType.Status, ActionSubType.Ready,
                    utcEventTime, TeamId.None, gameTime);

                // end delay
                gameStatusActionMessageDelay.Value = ((int)delay.TotalMinutes).ToString();

                RegisterActionMessage(gameStatusActionMessageDelay);
                RegisterActionMessage(gameStatusActionMessageReady);

                return Wrap(MessageType.Action);
            }
        }

        /// <summary>
        /// An interruption under one minute returns no types and leaves the interrupted flag
        /// untouched; for example, 59 seconds is ignored and 60 seconds is accepted.
        /// </summary>
        public MessageType[] InterruptGame(DateTime utcEventTime, TimeSpan delay, GameInterruptReason gameInterruptReason, GameTime gameTime)
        {
            lock (_sync)
            {
                if (delay < _minimumInterruptionTimeSpan)
                {
                    return NoMessageTypes;
                }

                _gameInterrupted = true;

                var gameStatusActionMessageInterrupt = CreateActionMessage(ActionType.Status, ActionSubType.Interrupted,
                    utcEventTime, TeamId.None, gameTime);

                gameStatusActionMessageInterrupt.Value = ((int)delay.TotalMinutes).ToString();
                gameStatusActionMessageInterrupt.AddQualifier(gameInterruptReason.Translate());

                RegisterActionMessage(gameStatusActionMessageInterrupt);

                return Wrap(MessageType.Action);
            }
        }

        /// <summary>
        /// Takes the period and clock from the newest action message in the log, whatever its type,
        /// and returns nothing if there is none or if no interruption is open.
        /// </summary>
        public MessageType[] CancelInterruptedGame(DateTime utcEventTime)
        {
            lock (_sync)
            {
                var interruptActionMessage = _messageSequenceLog.GetLastMessage<ActionMessage>();

                if (interruptActionMessage == null)
                {
                    return NoMessageTypes;
                }

                var statusMessage = CancelGameInterruption(interruptActionMessage.PeriodType,
                    interruptActionMessage.Period, interruptActionMessage.Clock, utcEventTime);

                if (statusMessage == null)
                {
                    return NoMessageTypes;
                }

                RegisterActionMessage(statusMessage);

                return Wrap(MessageType.Action);
            }
        }

        /// <summary>
        /// Closes an open interruption exactly once: it clears the flag and returns an InProgress
        /// status for the caller to register, and returns null when nothing is open.
        /// </summary>
        private ActionMessage CancelGameInterruption(PeriodType periodType, int periodNumber, TimeSpan clock, DateTime utcEventTime)
        {
            if (!_gameInterrupted)
            {
                return null;
            }

            _gameInterrupted = false;

            return CreateActionMessage(ActionType.Status, ActionSubType.InProgress,
                utcEventTime, TeamId.None, periodNumber, periodType, clock);
        }

        #endregion phase

        #region event

        /// <summary>
        /// The message's team is the opponent of goalForTeam; any open interruption is closed
        /// first, and its InProgress status is registered before the goal so it precedes the goal
        /// in the log.
        /// </summary>
        public MessageType[] AddGoal(int gameActionId, GameTime gameTime, DateTime actualTimeUtc, TeamId goalForTeam)
        {
            lock (_sync)
            {
                var statusMessage = CancelGameInterruption(gameTime.Phase.Type.Translate(), gameTime.Phase.Number, gameTime.Time, actualTimeUtc);

                var scorerTeamId = goalForTeam.Opponent();
                var goalMessage = CreateActionMessage(ActionType.Goal, ActionSubType.Unspecified,
                    actualTimeUtc, scorerTeamId, gameTime);
                goalMessage.GameActionId = gameActionId;

                // Refreshes the cached score from the calculator before the goal is registered, so
                // the goal message carries whatever score the calculator reports at this point.
                UpdateScore();

                if (statusMessage != null)
                {
                    RegisterActionMessage(statusMessage);
                }
                RegisterActionMessage(goalMessage, gameActionId);

                return Wrap(MessageType.Action);
            }
        }

        /// <summary>
        /// Replaces the goal's location and re-registers it as an edit; an unknown game action id
        /// returns no types.
        /// </summary>
        public MessageType[] AssignGoalPitchLocation(int gameActionId, DateTime utcEventTime, Location goalLocation)
        {
            lock (_sync)
            {
                var goalMessage = GetActionMessage(gameActionId, ActionType.Goal);

                if (goalMessage == null)
                {
                    return NoMessageTypes;
                }

                goalMessage.AddLocation(goalLocation);

                EditActionMessage(goalMessage, utcEventTime, gameActionId);

                return Wrap(MessageType.Action);
            }
        }

        /// <summary>
        /// Changing the scoring team flips the own-goal flag, and keeping the same team keeps it.
        /// </summary>
        public MessageType[] AssignGoalScorer(int gameActionId, DateTime utcEventTime, TeamId scorerTeamId, int? scorerPlayerId)
        {
            lock (_sync)
            {
                var goalMessage = GetActionMessage(gameActionId, ActionType.Goal);

                if (goalMessage == null)
                {
                    return NoMessageTypes;
                }

                var translatedTeamId = scorerTeamId.Translate();

                // Example: a normal goal for team 1 reassigned to team 1 stays Unspecified;
                // reassigned to team 2, both sides compare false, so it becomes Own; an Own goal
                // for team 1 reassigned to team 2 becomes Unspecified.
                if ((goalMessage.TeamNumber == translatedTeamId) != (goalMessage.SubType == ActionSubType.Own))
                {
                    goalMessage.SubType = ActionSubType.Unspecified;
                }
                else
                {
                    goalMessage.SubType = ActionSubType.Own;
                }

                goalMessage.TeamNumber = translatedTeamId;
                goalMessage.Pno = scorerPlayerId;

                EditActionMessage(goalMessage, utcEventTime, gameActionId);

                return Wrap(MessageType.Action);
            }
        }

        /// <summary>
        /// Sets the goal-mouth qualifier from the net section and re-registers the goal as an edit.
        /// </summary>
        public MessageType[] AssignGoalNetSection(int gameActionId, DateTime utcEventTime, GoalNetSection section)
        {
            lock (_sync)
            {
                var goalMessage = GetActionMessage(gameActionId, ActionType.Goal);

                if (goalMessage == null)
                {
                    return NoMessageTypes;
                }

                goalMessage.AddQualifier(QualifierName.GoalMouth, section.Translate());

                EditActionMessage(goalMessage, utcEventTime, gameActionId);

                return Wrap(MessageType.Action);
            }
        }

        /// <summary>
        /// Sets the From qualifier from the body part and re-registers the goal as an edit.
        /// </summary>
        public MessageType[] AssignGoalScoringBodyPart(int gameActionId, DateTime utcEventTime, GoalScoringBodyPart scoringBodyPart)
        {
            lock (_sync)
            {
                var goalMessage = GetActionMessage(gameActionId, ActionType.Goal);

                if (goalMessage == null)
                {
                    return NoMessageTypes;
                }

                goalMessage.AddQualifier(QualifierName.From, scoringBodyPart.Translate());

                EditActionMessage(goalMessage, utcEventTime, gameActionId);

                return Wrap(MessageType.Action);
            }
        }

        /// <summary>
        /// First and second assists differ only in the key, so each goal can hold two separate
        /// assist messages.
        /// </summary>
        public MessageType[] AddFirstAssist(int gameActionId, TeamId teamId, int? playerId, DateTime utcEventTime)
        {
            var key = DomainToSequenceKey.CreateGoalFirstAssistKey(gameActionId);
            return AddAssist(gameActionId, teamId, playerId, utcEventTime, key);
        }

        public MessageType[] AddSecondAssist(int gameActionId, TeamId teamId, int? playerId, DateTime utcEventTime)
        {
            var key = DomainToSequenceKey.CreateGoalSecondAssistKey(gameActionId);
            return AddAssist(gameActionId, teamId, playerId, utcEventTime, key);
        }

        /// <summary>
        /// An existing assist under this key is edited; otherwise a new one is created as a child
        /// of the goal, unless the team is None or the goal is unknown.
        /// </summary>
        private MessageType[] AddAssist(int gameActionId, TeamId teamId, int? playerId, DateTime utcEventTime, DomainToSequenceKey key)
        {
            lock (_sync)
            {
                var assistMessage = GetActionMessage(key);

                if (assistMessage != null)
                {
                    assistMessage.Pno = playerId;
                    assistMessage.TeamNumber = teamId.Translate();
                    EditActionMessage(assistMessage, utcEventTime, gameActionId);
                }
                else
                {
                    if (teamId == TeamId.None)
                    {
                        // The params overload hands back the empty array it is given, so this
                        // returns no types, just like NoMessageTypes.
                        return Wrap(NoMessageTypes);
                    }

                    var goalMessage = GetActionMessage(gameActionId, ActionType.Goal);

                    if (goalMessage == null)
                    {
                        return NoMessageTypes;
                    }

                    assistMessage = CreateAssistActionMessage(goalMessage, teamId, playerId);
                    RegisterChildActionMessage(assistMessage, key);
                }

                return Wrap(MessageType.Action);
            }
        }

        /// <summary>
        /// The assist starts as a copy of the goal's time and period, with its qualifiers and
        /// coordinates cleared so only the team and player remain.
        /// </summary>
        private ActionMessage CreateAssistActionMessage(ActionMessage goalMessage, TeamId? teamId, int? playerId)
        {
            var assistMessage = CreateChildActionMessage(goalMessage, ActionType.Assist,
                ActionSubType.Unspecified, teamId);

            assistMessage.Pno = playerId;
            assistMessage.Qualifiers = Array.Empty<ActionQualifier>();
            assistMessage.X = null;
            assistMessage.Y = null;

            return assistMessage;
        }

        /// <summary>
        /// The kick-off goes to the team that conceded; a normal goal recorded for team 1 gives
        /// team 2 the kick-off, while an own goal recorded for team 1 flips back to team 1.
        /// </summary>
        public MessageType[] AddKickOffAfterGoal(int gameActionId, DateTime actualTime, GameTime gameTime)
        {
            lock (_sync)
            {
                var goalMessage = GetActionMessage(gameActionId, ActionType.Goal);

                if (goalMessage == null)
                {
                    return NoMessageTypes;
                }

                var kickOffTeam = goalMessage.TeamNumber.Translate().Opponent();

                if (goalMessage.SubType == ActionSubType.Own)
                {
                    kickOffTeam = kickOffTeam.Opponent();
                }

                var kickOffActionMessage = CreateKickOffAfterGoalMessage(goalMessage,
                    actualTime, gameTime, kickOffTeam);

                RegisterChildActionMessage(kickOffActionMessage, gameActionId);

                return Wrap(MessageType.Action);
            }
        }

        /// <summary>
        /// Places the kick-off on the centre spot at (50, 50) and links it to the goal through
        /// PreviousAction and the shared GameActionId.
        /// </summary>
        private ActionMessage CreateKickOffAfterGoalMessage(ActionMessage goalMessage, DateTime actualTime, GameTime gameTime, TeamId kickOffTeam)
        {
            var kickOffActionMessage = CreateActionMessage(ActionType.KickOff, ActionSubType.Unspecified,
                actualTime, kickOffTeam, gameTime);

            kickOffActionMessage.AddLocation(new Location(50, 50));
            kickOffActionMessage.PreviousAction = goalMessage.ActionNumber;
            kickOffActionMessage.GameActionId = goalMessage.GameActionId;

            return kickOffActionMessage;
        }

        /// <summary>
        /// Rewrites a registered goal from a full set of values, then brings its assists and
        /// kick-off into line with it; an unknown id returns no types.
        /// </summary>
        public MessageType[] EditGoal(int gameActionId, DateTime editTimeUtc, TimeSpan phaseTime,
            TeamId? goalForTeamId, TeamId? scorerTeamId, int? scorerPlayerId, Location pitchLocation,
            GoalNetSection? goalNetSection, GoalScoringBodyPart? scoringBodyPart,
            TeamId? assistedByTeamId, int? assistedByPlayerId,
            int? secondAssistPlayerId)
        {
            lock (_sync)
            {
                UpdateScore();

                var goalMessage = GetActionMessage(gameActionId, ActionType.Goal);

                if (goalMessage == null)
                {
                    return NoMessageTypes;
                }

                // Example: goalFor team 1 with scorer team 1 gives Own; goalFor team 1 with scorer
                // team 2 gives Unspecified.
                goalMessage.SubType = goalForTeamId == scorerTeamId
                    ? ActionSubType.Own
                    : ActionSubType.Unspecified;

                goalMessage.Clock = phaseTime;
                goalMessage.TeamNumber = scorerTeamId.Translate();
                goalMessage.Pno = scorerPlayerId;

                // Null section or body part leaves any qualifier already on the goal unchanged,
                // while the location is always overwritten.
                goalMessage.AddLocation(pitchLocation);

                if (goalNetSection != null)
                {
                    goalMessage.AddQualifier(QualifierName.GoalMouth, goalNetSection.Value.Translate());
                }

                if (scoringBodyPart != null)
                {
                    goalMessage.AddQualifier(QualifierName.From, scoringBodyPart.Value.Translate());
                }

                EditActionMessage(goalMessage, editTimeUtc, gameActionId);

                // Both assists use assistedByTeamId; only the player differs between the first and
                // the second.
                HandleGoalAssist(goalMessage, assistedByTeamId, assistedByPlayerId, editTimeUtc,
                    DomainToSequenceKey.CreateGoalFirstAssistKey(gameActionId));

                HandleGoalAssist(goalMessage, assistedByTeamId, secondAssistPlayerId, editTimeUtc,
                    DomainToSequenceKey.CreateGoalSecondAssistKey(gameActionId));

                HandleKickOffAfterGoal(gameActionId, goalMessage, scorerTeamId, editTimeUtc);

                return Wrap(MessageType.Action);
            }
        }

        /// <summary>
        /// Four cases: no message and no assist does nothing, no message with an assist creates
        /// one, an existing message with an assist is edited to the goal's clock and period, and an
        /// existing message without an assist is deleted.
        /// </summary>
        private void HandleGoalAssist(ActionMessage goalMessage, TeamId? assistedByTeamId, int? assistedByPlayerId,
            DateTime editTimeUtc, DomainToSequenceKey key)
        {
            // An assist needs both team and player; either one being null counts as no assist.
            var assisted = assistedByTeamId != null && assistedByPlayerId != null;
            var assistMessage = GetActionMessage(key);

            if (assistMessage == null)
            {
                if (!assisted)
                {
                    return;
                }

                var assistActionMessage = CreateAssistActionMessage(goalMessage, assistedByTeamId, assistedByPlayerId);
                RegisterChildActionMessage(assistActionMessage, key);
                return;
            }

            if (assisted)
            {
                assistMessage.TeamNumber = assistedByTeamId.Value.Translate();
                assistMessage.Pno = assistedByPlayerId;
                assistMessage.Clock = goalMessage.Clock;
                assistMessage.PeriodType = goalMessage.PeriodType;
                assistMessage.Period = goalMessage.Period;
                EditActionMessage(assistMessage, editTimeUtc, key);
            }
            else
            {
                DeleteActionMessage(assistMessage, editTimeUtc, key);
            }
        }

        /// <summary>
        /// Edits the existing kick-off to the new team and the goal's clock and period, or creates
        /// one at the goal's time when none exists; no kick-off is ever deleted here.
        /// </summary>
        private void HandleKickOffAfterGoal(int gameActionId, ActionMessage goalMessage, TeamId? scorerTeamId,
            DateTime editTimeUtc)
        {
            var kickOffActionMessage = GetActionMessage(gameActionId, ActionType.KickOff);
            // A null scorer team falls back to TeamId's default value before the opponent is
            // taken.
            var kickOffTeam = scorerTeamId.GetValueOrDefault().Opponent();

            // For an own goal the team is flipped back, as in AddKickOffAfterGoal.
            if (goalMessage.SubType == ActionSubType.Own)
            {
                kickOffTeam = kickOffTeam.Opponent();
            }

            if (kickOffActionMessage != null)
            {
                kickOffActionMessage.TeamNumber = kickOffTeam.Translate();
                kickOffActionMessage.Clock = goalMessage.Clock;
                kickOffActionMessage.PeriodType = goalMessage.PeriodType;
                kickOffActionMessage.Period = goalMessage.Period;
                EditActionMessage(kickOffActionMessage, editTimeUtc, gameActionId);
            }
            else
            {
                kickOffActionMessage = CreateKickOffAfterGoalMessage(goalMessage,
                    goalMessage.TimeActual, goalMessage.GetGameTime(), kickOffTeam);

                RegisterChildActionMessage(kickOffActionMessage, gameActionId);
            }
        }

        /// <summary>
        /// Adds a goal after the fact: the goal and its children get an Inserted timestamp instead
        /// of going through the normal register path, and a kick-off is inserted every time.
        /// </summary>
        public MessageType[] InsertGoal(int gameActionId, DateTime insertTimeUtc, GameTime gameTime, 
            TeamId? goalForTeamId, TeamId? scorerTeamId, int? scorerPlayerId, Location pitchLocation,
            GoalNetSection? goalNetSection, GoalScoringBodyPart? scoringBodyPart,
            TeamId? assistedByTeamId, int? assistedByPlayerId, int? secondAssistPlayerId)

        {
            lock (_sync)
            {
                UpdateScore();

                var scorerTeam = goalForTeamId?.Opponent();

                // Example: goalFor team 1 makes scorerTeam team 2, so a scorerTeamId of team 1
                // gives Own and team 2 gives Unspecified.
                var goalMessage = CreateActionMessage(ActionType.Goal,
                    scorerTeam != scorerTeamId ? ActionSubType.Own : ActionSubType.Unspecified,
                    insertTimeUtc, scorerTeamId, gameTime);

                goalMessage.AddLocation(pitchLocation);
                goalMessage.Pno = scorerPlayerId;
                goalMessage.GameActionId = gameActionId;

                if (goalNetSection != null)
                {
                    goalMessage.AddQualifier(QualifierName.GoalMouth, goalNetSection.Value.Translate());
                }

                if (scoringBodyPart != null)
                {
                    goalMessage.AddQualifier(QualifierName.From, scoringBodyPart.Value.Translate());
                }

                InsertActionMessage(goalMessage, insertTimeUtc, gameActionId);

                if (assistedByTeamId != null && assistedByPlayerId != null)
                {
                    var assistActionMessage = CreateAssistActionMessage(goalMessage, assistedByTeamId, assistedByPlayerId);
                    InsertChildActionMessage(assistActionMessage, insertTimeUtc,
                        DomainToSequenceKey.CreateGoalFirstAssistKey(gameActionId));
                }

                if (assistedByTeamId != null && secondAssistPlayerId != null)
                {
                    var assistActionMessage = CreateAssistActionMessage(goalMessage, assistedByTeamId, secondAssistPlayerId);
                    InsertChildActionMessage(assistActionMessage, insertTimeUtc,
                        DomainToSequenceKey.CreateGoalSecondAssistKey(gameActionId));
                }

                // For an own goal the team is flipped back, as in AddKickOffAfterGoal.
                var kickOffActionMessage = CreateKickOffAfterGoalMessage(goalMessage, insertTimeUtc,
                    gameTime, goalMessage.SubType == ActionSubType.Own ? scorerTeamId ?? TeamId.None : (scorerTeamId ?? TeamId.None).Opponent());

                InsertChildActionMessage(kickOffActionMessage, insertTimeUtc, gameActionId);

                return Wrap(MessageType.Action);
            }
        }

        #endregion event

        #region shot

        /// <summary>
        /// Like AddGoal but without a score refresh: any open interruption is closed first, then
        /// the shot is keyed under gameActionId so later calls can amend it.
        /// </summary>
        public MessageType[] AddShot(DateTime utcEventTime, int gameActionId, GameTime gameTime, TeamId teamId, Location location)
        {
            lock(_sync)
            {
                var statusMessage = CancelGameInterruption(gameTime.Phase.Type.Translate(), gameTime.Phase.Number, gameTime.Time, utcEventTime);

                var shotMessage = CreateActionMessage(ActionType.Shot, ActionSubType.Unspecified, utcEventTime, teamId, gameTime);

                shotMessage.AddLocation(location);
                shotMessage.GameActionId = gameActionId;

                if (statusMessage != null)
                {
                    RegisterActionMessage(statusMessage);
                }

                RegisterActionMessage(shotMessage, gameActionId);

                return Wrap(MessageType.Action);
            }
        }

        /// <summary>
        /// Sets the shooter on a registered shot; an unknown id returns no types.
        /// </summary>
        public MessageType[] AddShotPlayer(DateTime utcEventTime, int gameActionId, int playerId)
        {
            lock (_sync)
            {
                var shotMessage = GetActionMessage(gameActionId, ActionType.Shot);

                if (shotMessage == null)
                {
                    return NoMessageTypes;
                }

                shotMessage.Pno = playerId;

                EditActionMessage(shotMessage, utcEventTime, gameActionId);

                return Wrap(MessageType.Action);
            }
        }

        /// <summary>
        /// Applies the Success flag and Blocked qualifier through SetShotOutcome, then re-registers
        /// the shot as an edit.
        /// </summary>
        public MessageType[] AddShotOutcome(DateTime utcEventTime, int gameActionId, ShotOutcome shotOutcome)
        {
            lock(_sync)
            {
                var shotMessage = GetActionMessage(gameActionId, ActionType.Shot);

                if (shotMessage == null)
                {
                    return NoMessageTypes;
                }

                SetShotOutcome(shotMessage, shotOutcome);
                EditActionMessage(shotMessage, utcEventTime, gameActionId);

                return Wrap(MessageType.Action);
            }
        }

        /// <summary>
        /// Replaces the shot's location and re-registers it as an edit.
        /// </summary>
        public MessageType[] AddShotPitchLocation(DateTime utcEventTime, int gameActionId, Location location)
        {
            lock (_sync)
            {
                var shotMessage = GetActionMessage(gameActionId, ActionType.Shot);

                if (shotMessage == null)
                {
                    return NoMessageTypes;
                }

                shotMessage.AddLocation(location);
                EditActionMessage(shotMessage, utcEventTime, gameActionId);

                return Wrap(MessageType.Action);
            }
        }

        /// <summary>
        /// A null zone removes the goal-mouth qualifier instead of setting it.
        /// </summary>
        public MessageType[] AddShotOutcomeLocation(DateTime utcEventTime, int gameActionId, ShotOutcomeZone? shotOutcomeZone)
        {
            lock (_sync)
            {
                var shotMessage = GetActionMessage(gameActionId, ActionType.Shot);

                if (shotMessage == null)
                {
                    return NoMessageTypes;
                }

                if (shotOutcomeZone != null)
                {
                    shotMessage.AddQualifier(QualifierName.GoalMouth, shotOutcomeZone.Value.Translate());
                }
                else
                {
                    shotMessage.RemoveQualifier(QualifierName.GoalMouth);
                }

                EditActionMessage(shotMessage, utcEventTime, gameActionId);

                return Wrap(MessageType.Action);
            }
        }

        /// <summary>
        /// Returns Action only when HandleShotSave actually created, deleted or changed a save
        /// message.
        /// </summary>
        public MessageType[] AddShotSave(DateTime utcEventTime, int gameActionId, bool wasSaved)
        {
            lock (_sync)
            {
                var shotMessage = GetActionMessage(gameActionId, ActionType.Shot);

                if (shotMessage == null)
                {
                    return NoMessageTypes;
                }

                var success = HandleShotSave(shotMessage, gameActionId, utcEventTime, wasSaved);

                return success ? Wrap(MessageType.Action) : NoMessageTypes;
            }
        }

        /// <summary>
        /// Rewrites every shot field and then syncs the save; Action is returned even when the save
        /// did not change.
        /// </summary>
        public MessageType[] EditShot(DateTime utcEventTime, int gameActionId, TimeSpan phaseTime, TeamId teamId, int playerId, ShotOutcome shotOutcome,
            ShotOutcomeZone? shotOutcomeZone, Location location, bool? wasSaved)
        {
            lock(_sync)
            {
                var shotMessage = GetActionMessage(gameActionId, ActionType.Shot);
                if (shotMessage == null)
                    return NoMessageTypes;

                shotMessage.AddLocation(location);
                shotMessage.AddQualifier(QualifierName.GoalMouth, shotOutcomeZone?.Translate());

                shotMessage.Clock = phaseTime;
                shotMessage.Pno = playerId;
                shotMessage.TeamNumber = teamId.Translate();
                SetShotOutcome(shotMessage, shotOutcome);
                EditActionMessage(shotMessage, utcEventTime, gameActionId);

                HandleShotSave(shotMessage, gameActionId, utcEventTime, wasSaved);
                return Wrap(MessageType.Action);
            }
        }

        /// <summary>
        /// Creates and inserts a shot after the fact; a save child is inserted only when wasSaved
        /// is true, and false or null adds none.
        /// </summary>
        public MessageType[] InsertShot(DateTime utcEventTime, int gameActionId, GameTime gameTime, TeamId teamId, int playerId, ShotOutcome shotOutcome, ShotOutcomeZone? shotOutcomeZone, Location location, bool? wasSaved)
        {
            lock(_sync)
            {
                var shotMessage = CreateActionMessage(ActionType.Shot, ActionSubType.Unspecified, utcEventTime, teamId, gameTime);

                shotMessage.AddLocation(location);
                shotMessage.AddQualifier(QualifierName.GoalMouth, shotOutcomeZone?.Translate());

                shotMessage.Pno = playerId;
                shotMessage.GameActionId = gameActionId;
                SetShotOutcome(shotMessage, shotOutcome);

                InsertActionMessage(shotMessage, utcEventTime, gameActionId);

                if (wasSaved == true)
                {
                    var saveActionMessage = CreateShotSaveActionMessage(shotMessage, gameActionId);
                    InsertChildActionMessage(saveActionMessage, saveActionMessage.TimeActual, gameActionId);
                }

                return Wrap(MessageType.Action);
            }
        }

        /// <summary>
        /// Keeps the save child in step with the shot: it creates one when saved and missing,
        /// deletes it when present and not saved, and refreshes it when the clock, defending team
        /// or goalkeeper differ; otherwise it returns false.
        /// </summary>
        private bool HandleShotSave(ActionMessage shotMessage, int gameActionId, DateTime utcEventTime, bool? wasSaved)
        {
            var saveMessage = GetActionMessage(gameActionId, ActionType.Save);

            // create new save message
            if (saveMessage == null && wasSaved == true)
            {
                saveMessage = CreateShotSaveActionMessage(shotMessage, gameActionId);
                RegisterChildActionMessage(saveMessage, gameActionId);
                return true;
            }
            
            // delete save message
            if (saveMessage != null && wasSaved != true)
            {
                DeleteActionMessage(saveMessage, utcEventTime, gameActionId);
                return true;
            }

            // update save message
            var opponentTeamId = GetOpponentTeam(shotMessage.TeamNumber.Translate());

            // The goalkeeper is looked up as of this game action, so a keeper substitution can
            // change who is credited with the save.
            var goalKeeperId = _playersOnPitchCalculator.GetActiveGoalKeeper(FixtureId, opponentTeamId, gameActionId);

            if (saveMessage != null)
            {
                if (saveMessage.Clock != shotMessage.Clock
                               || saveMessage.TeamNumber != opponentTeamId.Translate()
                               || saveMessage.Pno != goalKeeperId)
                {
                    saveMessage.Clock = shotMessage.Clock;
                    saveMessage.TeamNumber = opponentTeamId.Translate();
                    saveMessage.Pno = goalKeeperId;
                    EditActionMessage(saveMessage, utcEventTime, gameActionId);
                    return true;
                }
            }

            return false;
        }

        /// <summary>
        /// The save is credited to the shooter's opponent and that team's active goalkeeper, with
        /// qualifiers and coordinates cleared.
        /// </summary>
        private ActionMessage CreateShotSaveActionMessage(ActionMessage shotMessage, int gameActionId)
        {
            var opponentTeamId = GetOpponentTeam(shotMessage.TeamNumber.Translate());

            var goalKeeperId = _playersOnPitchCalculator.GetActiveGoalKeeper(FixtureId, opponentTeamId, gameActionId);

            var saveActionMessage = CreateChildActionMessage(shotMessage, ActionType.Save,
                ActionSubType.Unspecified, opponentTeamId);

            saveActionMessage.Pno = goalKeeperId;
            saveActionMessage.Qualifiers = Array.Empty<ActionQualifier>();
            saveActionMessage.X = null;
            saveActionMessage.Y = null;

            return saveActionMessage;
        }

        /// <summary>
        /// OffTarget and Blocked are unsuccessful and OnTarget is successful; only Blocked carries
        /// the Blocked qualifier, and any other value throws.
        /// </summary>
        private void SetShotOutcome(ActionMessage message, ShotOutcome shotOutcome)
        {
            switch (shotOutcome)
            {
                case ShotOutcome.OffTarget:
                    message.Success = false;
                    message.RemoveQualifier(QualifierName.Blocked);
                    break;
                case ShotOutcome.OnTarget:
                    message.Success = true;
                    message.RemoveQualifier(QualifierName.Blocked);
                    break;
                case ShotOutcome.Blocked:
                    message.Success = false;
                    message.AddQualifier(QualifierName.Blocked);
                    break;
                default:
                    throw new ArgumentOutOfRangeException(nameof(shotOutcome), shotOutcome, null);
            }
        }

        #endregion shot

        #region misc

        /// <summary>
        /// Returns Action even when no message was found for the id.
        /// </summary>
        public MessageType[] DeleteAction(int gameActionId, DateTime utcEventTime)
        {
            lock (_sync)
            {
                // Every message mapped to this game action is deleted, including children such as
                // assists, saves and kick-offs. A child already deleted (a save taken back) is skipped.
                var messages = _messageSequenceLog.GetDomainIdMappings(gameActionId);

                foreach (var message in messages)
                {
                    var actionMessage = _messageSequenceLog.GetActionByDomainToSequenceKey(message);
                    if (actionMessage != null)
                    {
                        DeleteActionMessage(actionMessage, utcEventTime, gameActionId);
                    }
                }

                return Wrap(MessageType.Action);
            }
        }

        /// <summary>
        /// Only stores the new sides; messages already in the log keep their old side, and nothing
        /// is re-sent.
        /// </summary>
        public MessageType[] UpdateAttackDirection(AttackDirection teamOneAttackDirection,
                                                   AttackDirection teamTwoAttackDirection)
        {
            lock (_sync)
            {
                _teamOneOwnSide = teamOneAttackDirection.Translate();
                _teamTwoOwnSide = teamTwoAttackDirection.Translate();

                return NoMessageTypes;
            }
        }

        /// <summary>
        /// Stores the new sides and re-registers every action message with a team in the given
        /// phase as an edit, which re-stamps its Side.
        /// </summary>
        public MessageType[] UpdateAttackDirection(AttackDirection teamOneAttackDirection,
                                                   AttackDirection teamTwoAttackDirection,
                                                   Phase phase,
                                                   DateTime editTimeUtc)
        {
            lock (_sync)
            {
                _teamOneOwnSide = teamOneAttackDirection.Translate();
                _teamTwoOwnSide = teamTwoAttackDirection.Translate();

                var messages = _messageSequenceLog.GetActionMessagesWithTeam(phase.Type.Translate(), phase.Number);

                foreach (var message in messages)
                {
                    // Uses the overload that reuses each message's existing key, so assists and
                    // children stay under their own keys.
                    EditActionMessage(message, editTimeUtc);
                }

                return Wrap(MessageType.Action);
            }
        }

        #endregion misc

        /// <summary>
        /// Creates the message for a type once and then mutates that same instance, which is the
        /// one GetLastGameStateMessage hands out.
        /// </summary>
        private void UpdateGameStateMessage<T>(Action<T> update) where T : GameStateMessage, new()
        {
            T message;

            if (_gameStateMessages.TryGetValue(typeof(T), out var gameStateMessage))
            {
                message = (T)gameStateMessage;
            }
            else
            {
                message = new T();
                _gameStateMessages.Add(typeof(T), message);
            }

            update(message);
        }

        /// <summary>
        /// Finds the message registered for a game action and action type, or returns null.
        /// </summary>
        private ActionMessage GetActionMessage(int gameActionId, ActionType actionType)
        {
            return _messageSequenceLog.GetActionByDomainToSequenceKey(new DomainToSequenceKey(gameActionId, actionType));
        }

        private ActionMessage GetActionMessage(DomainToSequenceKey key)
        {
            return _messageSequenceLog.GetActionByDomainToSequenceKey(key);
        }

        /// <summary>
        /// Splits the game time into phase number, translated phase type and clock.
        /// </summary>
        private static ActionMessage CreateActionMessage(ActionType actionType, ActionSubType actionSubType, DateTime actualTimeUtc, TeamId? teamId, GameTime gameTime)
        {
            return CreateActionMessage(actionType, actionSubType, actualTimeUtc, teamId, gameTime.Phase.Number, gameTime.Phase.Type.Translate(), gameTime.Time);
        }

        /// <summary>
        /// New messages start as successful; a null team id goes through Translate like any other
        /// value.
        /// </summary>
        private static ActionMessage CreateActionMessage(ActionType actionType, ActionSubType actionSubType,
                                                   DateTime actualTimeUtc, TeamId? teamId,
                                                   int periodNumber, PeriodType periodType,
                                                   TimeSpan clock)
        {
            var statusActionMessage = new ActionMessage
            {
                ActionType = actionType,
                SubType = actionSubType,
                Success = true,
                TeamNumber = teamId.Translate(),
                Period = periodNumber,
                PeriodType = periodType,
                Clock = clock,
                TimeActual = actualTimeUtc
            };
            return statusActionMessage;
        }

        /// <summary>
        /// Clears the copied identity and edit marks so the child is not taken for the parent, and
        /// links it to the parent through PreviousAction.
        /// </summary>
        private ActionMessage CreateChildActionMessage(ActionMessage previousActionMessage, ActionType actionType, ActionSubType actionSubType, TeamId? teamId)
        {
            var actionMessage = (ActionMessage)previousActionMessage.Clone();

            actionMessage.ActionNumber = 0;
            actionMessage.MessageId = 0;
            actionMessage.OriginalMessageId = null;

            actionMessage.Inserted = null;
            actionMessage.Edited = null;
            actionMessage.Deleted = null;

            actionMessage.ActionType = actionType;
            actionMessage.SubType = actionSubType;
            actionMessage.TeamNumber = teamId.Translate();
            actionMessage.PreviousAction = previousActionMessage.ActionNumber;
            actionMessage.Success = true;

            return actionMessage;
        }

        /// <summary>
        /// Runs on register, insert and edit, but not on delete, so deleted messages keep the side
        /// and score they already carried.
        /// </summary>
        private void OnRegistering(ActionMessage message)
        {
            message.Side = GetTeamSide(message.TeamNumber);
            UpdateScore(message);
        }

        /// <summary>
        /// Registers without a domain key, so the message cannot later be found by
        /// GetActionMessage.
        /// </summary>
        private void RegisterActionMessage(ActionMessage message)
        {
            OnRegistering(message);
            _messageSequenceLog.RegisterActionMessage(message);
        }

        /// <summary>
        /// Keys the message by game action id and its own action type; a second message with the
        /// same pair goes under the same key.
        /// </summary>
        private void RegisterActionMessage(ActionMessage message, int gameActionId)
        {
            OnRegistering(message);

            var key = new DomainToSequenceKey(gameActionId, message.ActionType);
            _messageSequenceLog.RegisterActionMessage(message, key);
        }

        private void RegisterChildActionMessage(ActionMessage message, int gameActionId)
        {
            var key = new DomainToSequenceKey(gameActionId, message.ActionType);
            RegisterChildActionMessage(message, key);
        }

        /// <summary>
        /// Child messages such as assists, saves and kick-offs are registered through the log's
        /// child path under their own key.
        /// </summary>
        private void RegisterChildActionMessage(ActionMessage message, DomainToSequenceKey key)
        {
            OnRegistering(message);
            _messageSequenceLog.RegisterChildActionMessage(message, key);
        }

        /// <summary>
        /// Inserted messages get the normal side and score stamps plus an Inserted timestamp.
        /// </summary>
        private void OnInserting(ActionMessage message, DateTime actualTimeUtc)
        {
            OnRegistering(message);
            message.Inserted = actualTimeUtc;
        }

        private void InsertActionMessage(ActionMessage message, DateTime actualTimeUtc, int gameActionId)
        {
            OnInserting(message, actualTimeUtc);

            var key = DomainToSequenceKey.FromActionType(gameActionId, message.ActionType);
            _messageSequenceLog.RegisterActionMessage(message, key);
        }

        private void InsertChildActionMessage(ActionMessage message, DateTime actualTimeUtc, int gameActionId)
        {
            var key = DomainToSequenceKey.FromActionType(gameActionId, message.ActionType);
            InsertChildActionMessage(message, actualTimeUtc, key);
        }

        private void InsertChildActionMessage(ActionMessage message, DateTime actualTimeUtc, DomainToSequenceKey key)
        {
            OnInserting(message, actualTimeUtc);
            _messageSequenceLog.RegisterChildActionMessage(message, key);
        }

        /// <summary>
        /// OriginalMessageId takes the current MessageId before the message is re-registered, so
        /// the edit refers to the message it replaces.
        /// </summary>
        private void OnEditing(ActionMessage message, DateTime actualTimeUtc)
        {
            message.Edited = actualTimeUtc;
            message.OriginalMessageId = message.MessageId;
            OnRegistering(message);
        }

        private void EditActionMessage(ActionMessage message, DateTime actualTimeUtc)
        {
            // Messages without a GameActionId are edited under id 0. A message keeps the key that
            // already holds its action, so an assist stays under its first or second assist key.
            var gameActionId = message.GameActionId.GetValueOrDefault();
            EditActionMessage(message, actualTimeUtc, _messageSequenceLog.GetDomainToSequenceKey(gameActionId, message.ActionNumber)
                ?? new DomainToSequenceKey(gameActionId, message.ActionType));
        }

        /// <summary>
        /// Builds the key from the message's own action type, so a child such as a save or kick-off
        /// is edited under its own key.
        /// </summary>
        private void EditActionMessage(ActionMessage message, DateTime actualTimeUtc, int gameActionId)
        {
            var key = new DomainToSequenceKey(gameActionId, message.ActionType);
            EditActionMessage(message, actualTimeUtc, key);
        }

        private void EditActionMessage(ActionMessage message, DateTime actualTimeUtc, DomainToSequenceKey key)
        {
            OnEditing(message, actualTimeUtc);
            _messageSequenceLog.RegisterActionMessage(message, key);
        }

        /// <summary>
        /// Deletion re-registers the message with Deleted set and OriginalMessageId pointing at its
        /// last MessageId; side and score are not restamped.
        /// </summary>
        private void DeleteActionMessage(ActionMessage message, DateTime actualDateTime, int gameActionId)
        {
            var key = new DomainToSequenceKey(gameActionId, message.ActionType);
            DeleteActionMessage(message, actualDateTime, key);
        }

        private void DeleteActionMessage(ActionMessage message, DateTime actualDateTime, DomainToSequenceKey key)
        {
            message.Deleted = actualDateTime;
            message.OriginalMessageId = message.MessageId;

            _messageSequenceLog.RegisterActionMessage(message, key);
        }

        /// <summary>
        /// Scores are sent as strings of the cached values, so they change only after UpdateScore()
        /// runs.
        /// </summary>
        private void UpdateScore(ActionMessage message)
        {
            message.Score1 = _teamOneScore.ToString();
            message.Score2 = _teamTwoScore.ToString();
        }

        /// <summary>
        /// Pulls the in-game score for this fixture from the calculator into the cached fields.
        /// </summary>
        private void UpdateScore()
        {
            var stats = _scoreCalculator.GetInGameScore(FixtureId);
            _teamOneScore = stats.TeamOneStats;
            _teamTwoScore = stats.TeamTwoStats;
        }

        /// <summary>
        /// Team 1 and team 2 map to their stored own sides; null or any other number gives
        /// Unspecified.
        /// </summary>
        private ActionSide GetTeamSide(int? teamNumber)
        {
            switch (teamNumber)
            {
                case 1:
                    return _teamOneOwnSide;
                case 2:
                    return _teamTwoOwnSide;
                default:
                    return ActionSide.Unspecified;
            }
        }

        /// <summary>
        /// None maps to None and the two teams map to each other; any other value throws.
        /// </summary>
        private static TeamId GetOpponentTeam(TeamId team)
        {
            switch (team)
            {
                case TeamId.None:
                    return TeamId.None;
                case TeamId.TeamOne:
                    return TeamId.TeamTwo;
                case TeamId.TeamTwo:
                    return TeamId.TeamOne;
                default:
                    throw new ArgumentOutOfRangeException(nameof(team), team, null);
            }
        }

        /// <summary>
        /// Starts from the log's last message of this type, or a new one, applies the update and
        /// registers it again as a sequential message.
        /// </summary>
        private void UpdateSequentialMessage<TMessage>(Action<TMessage> update) where TMessage : SequentialMessage, new()
        {
            var message = _messageSequenceLog.GetLastMessage<TMessage>() ?? new TMessage();
            update(message);
            _messageSequenceLog.RegisterSequenceMessage(message);
        }

        /// <summary>
        /// A shared empty array meaning that no message types changed.
        /// </summary>
        internal static MessageType[] NoMessageTypes => Array.Empty<MessageType>();

        private static MessageType[] Wrap(MessageType messageType)
        {
            return new[] { messageType };
        }

        /// <summary>
        /// Returns the given array as-is, with no copy.
        /// </summary>
        private static MessageType[] Wrap(params MessageType[] messageTypes)
        {
            return messageTypes;
        }

        /// <summary>
        /// Returns null when no message of this type has been created yet.
        /// </summary>
        private MessageBase GetLatestGameStateMessage<T>() where T : GameStateMessage
        {
            lock (_sync)
            {
                _gameStateMessages.TryGetValue(typeof(T), out var message);
                return message;
            }
        }

        /// <summary>
        /// A null translated detail is replaced by an empty TeamDetail, and missing staff gives an
        /// empty team officials array.
        /// </summary>
        internal static void Update(Team team, QuadeTra.LiveStats.Football.Domain.Events.Setup.Models.TeamDetails teamDetails)
        {
            team.Detail = teamDetails.Translate() ?? new TeamDetail();
            team.TeamOfficials = teamDetails?.Staff?.Select(EventTranslator.Translate).ToArray() ?? Array.Empty<TeamOfficial>();
        }
    }
}
