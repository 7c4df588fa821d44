/*
 * Turns each volleyball domain event into zero or more remote-feed messages. CreateMessages picks,
 * at run time, the Create overload matching the event's concrete type. Each overload reads the
 * current state of the related game action from the action log or setup carried by
 * ISharedActionValue, so messages show that action as it stands now rather than only what the
 * event carried. Shared builders such as CreatePoint, CreateCourtState, CreateSubstitution and
 * CreateCancel are reused across events, and many events add a court-state snapshot after their
 * main message. Team sides come from value.GetTeam, and player ids are mapped through the setup to
 * QuadeTraId values. The results are lazy sequences, so the lookups run only when the caller
 * enumerates them.
 */
using QuadeTra.eScoresheet.Volleyball.Domain.Events;
using QuadeTra.eScoresheet.Volleyball.Domain.Events.Common.ScoreReliability;
using QuadeTra.eScoresheet.Volleyball.Domain.Events.Extensions;
using QuadeTra.eScoresheet.Volleyball.Domain.Events.GameActions.Challenge;
using QuadeTra.eScoresheet.Volleyball.Domain.Events.GameActions.CoinToss;
using QuadeTra.eScoresheet.Volleyball.Domain.Events.GameActions.Common;
using QuadeTra.eScoresheet.Volleyball.Domain.Events.GameActions.CourtSwitch;
using QuadeTra.eScoresheet.Volleyball.Domain.Events.GameActions.Gameset;
using QuadeTra.eScoresheet.Volleyball.Domain.Events.GameActions.Match;
using QuadeTra.eScoresheet.Volleyball.Domain.Events.GameActions.MedicalAssistance;
using QuadeTra.eScoresheet.Volleyball.Domain.Events.GameActions.Point;
using QuadeTra.eScoresheet.Volleyball.Domain.Events.GameActions.Protest;
using QuadeTra.eScoresheet.Volleyball.Domain.Events.GameActions.Sanction;
using QuadeTra.eScoresheet.Volleyball.Domain.Events.GameActions.Serve;
using QuadeTra.eScoresheet.Volleyball.Domain.Events.GameActions.StartingLineups;
using QuadeTra.eScoresheet.Volleyball.Domain.Events.GameActions.Substitution;
using QuadeTra.eScoresheet.Volleyball.Domain.Events.GameActions.Timeout;
using QuadeTra.eScoresheet.Volleyball.Domain.Shared;
using QuadeTra.eScoresheet.Volleyball.Domain.Shared.Common;
using QuadeTra.eScoresheet.Volleyball.Domain.Shared.GameActions;
using QuadeTra.eScoresheet.Volleyball.Domain.Shared.GameActions.Challenge;
using QuadeTra.eScoresheet.Volleyball.Domain.Shared.GameActions.CoinToss;
using QuadeTra.eScoresheet.Volleyball.Domain.Shared.GameActions.Protest;
using QuadeTra.eScoresheet.Volleyball.Domain.Shared.GameSetup;
using QuadeTra.eScoresheet.Volleyball.SharedAggregators.ActionLogs.Actions;
using QuadeTra.eScoresheet.Volleyball.SharedAggregators.ActionLogs.Actions.Interfaces;
using QuadeTra.eScoresheet.Volleyball.SharedAggregators.ActionLogs.Models;
using QuadeTra.eScoresheet.Volleyball.SharedAggregators.ActionLogs.Value;
using QuadeTra.eScoresheet.Volleyball.RemoteDataPublisher.Contracts;
using QuadeTra.eScoresheet.Volleyball.RemoteDataPublisher.Extensions;
using QuadeTra.LiveStats.RemoteData.Contracts;
using QuadeTra.LiveStats.Synchronization.Time;
using ChallengeAction = QuadeTra.eScoresheet.Volleyball.SharedAggregators.ActionLogs.Actions.ChallengeAction;
using CoinTossAction = QuadeTra.eScoresheet.Volleyball.SharedAggregators.ActionLogs.Actions.CoinTossAction;
using PointAction = QuadeTra.eScoresheet.Volleyball.SharedAggregators.ActionLogs.Actions.PointAction;
using ProtestAction = QuadeTra.eScoresheet.Volleyball.SharedAggregators.ActionLogs.Actions.ProtestAction;
using SanctionAction = QuadeTra.eScoresheet.Volleyball.SharedAggregators.ActionLogs.Actions.SanctionAction;
using ServeAction = QuadeTra.eScoresheet.Volleyball.SharedAggregators.ActionLogs.Actions.ServeAction;
using SubstitutionAction = QuadeTra.eScoresheet.Volleyball.SharedAggregators.ActionLogs.Actions.SubstitutionAction;
using ChallengeOutcome = QuadeTra.eScoresheet.Volleyball.RemoteDataPublisher.Contracts.ChallengeOutcome;
using ChallengePointOutcome = QuadeTra.eScoresheet.Volleyball.RemoteDataPublisher.Contracts.ChallengePointOutcome;
using CoinTossChoice = QuadeTra.eScoresheet.Volleyball.RemoteDataPublisher.Contracts.CoinTossChoice;
using Player = QuadeTra.eScoresheet.Volleyball.RemoteDataPublisher.Contracts.Player;
using PlayerCourtPosition = QuadeTra.eScoresheet.Volleyball.RemoteDataPublisher.Contracts.PlayerCourtPosition;
using PlayerRole = QuadeTra.eScoresheet.Volleyball.RemoteDataPublisher.Contracts.PlayerRole;
using PointOutcome = QuadeTra.eScoresheet.Volleyball.RemoteDataPublisher.Contracts.PointOutcome;
using PointReason = QuadeTra.eScoresheet.Volleyball.RemoteDataPublisher.Contracts.PointReason;
using Reasons = QuadeTra.eScoresheet.Volleyball.RemoteDataPublisher.Contracts.Reasons;
using SanctionType = QuadeTra.eScoresheet.Volleyball.RemoteDataPublisher.Contracts.SanctionType;
using SetEndType = QuadeTra.eScoresheet.Volleyball.RemoteDataPublisher.Contracts.SetEndType;
using SubstitutionType = QuadeTra.eScoresheet.Volleyball.RemoteDataPublisher.Contracts.SubstitutionType;
using TimeOutType = QuadeTra.eScoresheet.Volleyball.RemoteDataPublisher.Contracts.TimeOutType;

namespace QuadeTra.eScoresheet.Volleyball.RemoteDataPublisher.Translators;

/// <summary>
/// Declares no fields; everything a message needs comes from the event and the value argument
/// passed to CreateMessages.
/// </summary>
public sealed class MessageTranslator : IMessageTranslator
{
    /// <summary>
    /// Casting the event to dynamic defers overload resolution to run time, so the Create overload
    /// whose parameter type best matches the event's actual type is chosen. To support a new event
    /// type, add a private Create overload taking that exact type. Event types with no such
    /// overload fall through to the VolleyballEvent overload below.
    /// </summary>
    public IEnumerable<IMessage> CreateMessages(VolleyballEvent @event, ISharedActionValue value) =>
        Create((dynamic)@event, value);

    /// <summary>
    /// Catch-all for events that have no specific overload: publishes nothing. Because it takes the
    /// base type, the runtime binder picks it only when no more specific Create applies.
    /// </summary>
    private IEnumerable<IMessage> Create(VolleyballEvent _, ISharedActionValue __)
    {
        return Array.Empty<IMessage>();
    }

    /// <summary>
    /// A re-enabled point sends the point again followed by a court snapshot, and a re-enabled
    /// serve sends the serve. Any other re-enabled action, or an id missing from the log, produces
    /// no messages.
    /// </summary>
    private static IEnumerable<IMessage> Create(ActionEnabledEvent @event, ISharedActionValue value)
    {
        // Only whether the point exists matters here; CreatePoint looks the point up again by the
        // same id.
        if (value.ActionLog.TryGetPointById(@event.AggregateId, out _))
        {
            yield return CreatePoint(@event, value);
            yield return CreateCourtState(@event, value);
        }
        else
        {
            // The result of the lookup is ignored: when the id is not a rally action, action stays
            // null and the ServeAction type test below fails.
            value.ActionLog.TryGetRallyAction<IRallyAction>(@event.AggregateId, out var action);
            if (action is ServeAction)
            {
                yield return CreateServe(@event, value);
            }
        }
    }

    /// <summary>
    /// Publishes a cancel for a disabled action, plus a court snapshot when that action is a point.
    /// When ShouldPublishCancel says no, nothing at all is sent, not even the snapshot.
    /// </summary>
    private static IEnumerable<IMessage> Create(ActionDisabledEvent @event, ISharedActionValue value)
    {
        if (!@event.ShouldPublishCancel(value))
        {
            yield break;
        }

        // The action is looked up only to take its Time for the cancel's timestamp. Game actions
        // are tried first, then rally actions, then points.
        value.ActionLog.TryGetGameAction(@event.AggregateId, out IGameAction? action);

        // The null checks keep an earlier match: a rally action is tried only when no game action
        // was found, and a point only when neither matched.
        if (action == null && value.ActionLog.TryGetRallyAction<IRallyAction>(@event.AggregateId, out var rallyAction))
        {
            action = rallyAction;
        }
        else if (action == null && value.ActionLog.TryGetPointById(@event.AggregateId, out var pointAction))
        {
            action = pointAction;
        }

        // Sent even when all three lookups miss; CreateCancel then falls back to the event's own
        // UTC time for the timestamp.
        yield return CreateCancel(@event, action);

        // A point that is still present in the log after being disabled also gets a fresh court
        // snapshot.
        if (value.ActionLog.TryGetPointById(@event.AggregateId, out _))
        {
            yield return CreateCourtState(@event, value);
        }
    }

    /// <summary>
    /// Confirmation re-sends the action's message with its current IsConfirmed value. The message
    /// kind depends on the kind of action found in the log, and some kinds also add a court
    /// snapshot.
    /// </summary>
    private static IEnumerable<IMessage> Create(GameActionConfirmedEvent @event, ISharedActionValue value)
    {
        // Points are handled first and return early, so a confirmed point sends only the point
        // message and no court snapshot.
        if (value.ActionLog.TryGetPointById(@event.AggregateId, out _))
        {
            yield return CreatePoint(@event, value);
            yield break;
        }

        // When the id is not in the log, action is null, no switch case matches, and the sequence
        // ends empty.
        value.ActionLog.TryGetGameAction<IGameAction>(@event.AggregateId, out var action);

        switch (action)
        {
            case SanctionAction:
                yield return CreateSanction(@event, value);
                break;
            case ChallengeAction:
                yield return CreateChallenge(@event, value);
                break;
            // A substitution action can hold several player swaps; each item becomes its own
            // message, identified by the item's id.
            case SubstitutionAction substitutionAction:
            {
                foreach (var substitution in substitutionAction.Substitutions)
                {
                    yield return CreateSubstitution(@event, value, substitutionAction, substitution);
                }

                break;
            }
            // Player swaps caused by injuries are sent first, then the medical timeout itself.
            case MedicalTimeoutAction medicalTimeoutAction:
            {
                foreach (var injury in medicalTimeoutAction.Injuries)
                {
                    // An injury whose outgoing and incoming player are the same involves no swap,
                    // so it gets no substitution message. The cancel path for medical assistance
                    // applies the same skip rule.
                    if (injury.PlayerOutId == injury.PlayerInId)
                    {
                        continue;
                    }
                    
                    yield return CreateMedicalTimeoutSubstitution(@event, value, medicalTimeoutAction, injury);
                }

                yield return CreateMedicalTimeOut(@event, value, medicalTimeoutAction);
                break;
            }
            case ProtestAction:
                yield return CreateProtest(@event, value);
                break;
            // A coin toss and a lineup both affect serve and court sides, so each is followed by a
            // court snapshot.
            case CoinTossAction:
                yield return CreateCoinToss(@event, value);
                yield return CreateCourtState(@event, value);
                break;
            case TimeoutAction:
                yield return CreateTimeOut(@event, value);
                break;
            case LineupAction:
                yield return CreateLineUp(@event, value);
                yield return CreateCourtState(@event, value);
                break;
            // A recovery interruption is published as a medical timeout, just like medical
            // assistance.
            case RecoveryInterruptionAction recoveryInterruptionAction:
                yield return CreateMedicalTimeOut(@event, value, recoveryInterruptionAction);
                break;
        }
    }

    /// <summary>
    /// Deleting an action sends a cancel when ShouldPublishCancel allows it. Deleting a point also
    /// sends a court snapshot, whether or not the cancel was sent.
    /// </summary>
    private static IEnumerable<IMessage> Create(GameActionCancelledAndDeletedEvent @event, ISharedActionValue value)
    {
        if (@event.ShouldPublishCancel(value))
        {
            // The action has already left the live log, so it is read from the deleted actions. If
            // it is missing there, the cancel uses the event time.
            value.ActionLog.TryGetDeletedGameAction(@event.AggregateId, out IGameAction? action);
            yield return CreateCancel(@event, action);
        }

        var actionType = @event.ActionType;

        if (actionType is not ActionType.Point)
        {
            yield break;
        }

        yield return CreateCourtState(@event, value);
    }

    /// <summary>
    /// Cancels the action identified by the event's aggregate id. The timestamp is the action's
    /// Time when the action is known, otherwise the event's UTC time.
    /// </summary>
    private static IMessage CreateCancel(VolleyballEvent @event, IGameAction? gameAction)
    {
        return CreateCancel(@event.AggregateId, gameAction?.Time ?? @event.UtcEventTime, @event.GetCorrelationId());
    }

    /// <summary>
    /// Same as the overload above, but cancels a child item, such as one substitution inside an
    /// action, by passing that item's id instead of the aggregate id.
    /// </summary>
    private static IMessage CreateCancel(VolleyballEvent @event, IGameAction? gameAction, Guid aggregateId)
    {
        return CreateCancel(aggregateId, gameAction?.Time ?? @event.UtcEventTime, @event.GetCorrelationId());
    }

    /// <summary>
    /// Builds the cancel message from an id, a timestamp and a correlation id. The other two
    /// overloads end here.
    /// </summary>
    private static IMessage CreateCancel(Guid id, DateTime utcEventTime, Guid correlationId)
    {
        var message = new CancelGameAction
        {
            Id = id,
            CorrelationId = correlationId,
            UtcTimestamp = utcEventTime
        };

        return message;
    }

    /// <summary>
    /// A set start is always sent as confirmed and never as a golden set. A court snapshot follows
    /// it.
    /// </summary>
    private static IEnumerable<IMessage> Create(GamesetStartedEvent @event, ISharedActionValue value)
    {
        // The message is built from the start action stored in the log, and takes its id from
        // StartGamesetActionId rather than from the aggregate id.
        var gamesetStarted = value.GetGameAction<StartGamesetAction>(@event.StartGamesetActionId);

        yield return new SetStartAction
        {
            SetNumber = gamesetStarted.GamesetNumber,
            StartTime = gamesetStarted.GamesetStartTime,
            IsConfirmed = true,
            IsGoldenSet = false,
            Id = @event.StartGamesetActionId,
            CorrelationId = @event.GetCorrelationId(),
            UtcTimestamp = @event.UtcEventTime
        };

        yield return CreateCourtState(@event, value);
    }

    /// <summary>
    /// A set end is first sent unconfirmed. GamesetConfirmedEvent later sends the same message with
    /// IsConfirmed true and the same id, EndGamesetActionId.
    /// </summary>
    private static IEnumerable<IMessage> Create(GamesetEndedEvent @event, ISharedActionValue value)
    {
        var endGamesetAction = value.GetGameAction<EndGamesetAction>(@event.EndGamesetActionId);
        // Translates the winner's team id into a home or away side, which GetSetEndType combines
        // with the ending reason.
        var team = value.GetTeam(endGamesetAction.WinnerTeamId);
        var endType = GetSetEndType(endGamesetAction, team);

        // The timestamp is the end action's Time, not the event time, so the ended and confirmed
        // messages carry the same timestamp.
        yield return new SetEndAction
        {
            SetNumber = endGamesetAction.GamesetNumber,
            EndType = endType,
            IsConfirmed = false,
            EndTime = endGamesetAction.GamesetEndTime,
            Id = @event.EndGamesetActionId,
            CorrelationId = @event.GetCorrelationId(),
            UtcTimestamp = endGamesetAction.Time
        };
    }

    /// <summary>
    /// Confirmed counterpart of the GamesetEndedEvent overload. Only IsConfirmed differs.
    /// </summary>
    private static IEnumerable<IMessage> Create(GamesetConfirmedEvent @event, ISharedActionValue value)
    {
        var endGamesetAction = value.GetGameAction<EndGamesetAction>(@event.EndGamesetActionId);
        var team = value.GetTeam(endGamesetAction.WinnerTeamId);
        var endType = GetSetEndType(endGamesetAction, team);

        yield return new SetEndAction
        {
            SetNumber = endGamesetAction.GamesetNumber,
            EndType = endType,
            IsConfirmed = true,
            EndTime = endGamesetAction.GamesetEndTime,
            Id = @event.EndGamesetActionId,
            CorrelationId = @event.GetCorrelationId(),
            UtcTimestamp = endGamesetAction.Time
        };
    }

    /// <summary>
    /// Maps the ending reason and the winner's side to the feed's set end type. Example: RegularEnd
    /// with a Home winner gives WinnerHome, Forfeit with an Away winner gives
    /// WinnerAwayByRetirementOrDefault. Any combination
    /// not listed, including a null team, gives null.
    /// </summary>
    private static SetEndType? GetSetEndType(EndGamesetAction endGamesetAction, Team team)
    {
        // The arms are tested from top to bottom. Interrupted gives Draw whichever team is passed,
        // because that arm has no team condition.
        return endGamesetAction switch
        {
            {
                Reason: ReasonOfEnding.RegularEnd
            } when team == Team.Home => SetEndType.WinnerHome,
            {
                Reason: ReasonOfEnding.RegularEnd
            } when team == Team.Away => SetEndType.WinnerAway,
            {
                Reason: ReasonOfEnding.Forfeit or ReasonOfEnding.IncompleteTeam
            } when team == Team.Home => SetEndType.WinnerHomeByRetirementOrDefault,
            {
                Reason: ReasonOfEnding.Forfeit or ReasonOfEnding.IncompleteTeam
            } when team == Team.Away => SetEndType.WinnerAwayByRetirementOrDefault,
            {
                Reason: ReasonOfEnding.Interrupted
            } => SetEndType.Draw,
            _ => null
        };
    }

    /// <summary>
    /// A newly set lineup sends only the lineup, with no court snapshot.
    /// </summary>
    private static IEnumerable<IMessage> Create(StartingLineupsSetEvent @event, ISharedActionValue value)
    {
        yield return CreateLineUp(@event, value);
    }

    /// <summary>
    /// An edited lineup can change who is on court and who serves, so a court snapshot follows the
    /// lineup.
    /// </summary>
    private static IEnumerable<IMessage> Create(StartingLineupsEditedEvent @event, ISharedActionValue value)
    {
        yield return CreateLineUp(@event, value);
        yield return CreateCourtState(@event, value);
    }

    /// <summary>
    /// Builds the lineup message from the lineup action in the log, listing home players and away
    /// players.
    /// </summary>
    private static IMessage CreateLineUp(VolleyballEvent @event, ISharedActionValue value)
    {
        var lineupAction = value.GetGameAction<LineupAction>(@event.AggregateId);
        // Team one counts as home only when its TeamAdvantage is Home; any other value puts team
        // one's lineup on the away side. For example, with team one away, TeamTwoLineup becomes
        // HomePlayers.
        var isTeamOneHome = value.Setup.TeamOneDetails.TeamAdvantage == TeamAdvantage.Home;

        var homeLineup = isTeamOneHome
            ? lineupAction.TeamOneLineup
            : lineupAction.TeamTwoLineup;

        var awayLineup = isTeamOneHome
            ? lineupAction.TeamTwoLineup
            : lineupAction.TeamOneLineup;

        // Gets a new random id on every call, so sending the same lineup twice produces two
        // messages with different ids.
        var message = new LineUpAction
        {
            Id = Guid.NewGuid(),
            HomePlayers = TranslatePlayers(homeLineup, value).ToArray(),
            AwayPlayers = TranslatePlayers(awayLineup, value).ToArray(),
            IsConfirmed = lineupAction.IsConfirmed,
            SetNumber = lineupAction.GamesetNumber,
            CorrelationId = @event.GetCorrelationId(),
            UtcTimestamp = @event.UtcEventTime
        };

        return message;
    }

    /// <summary>
    /// Yields one feed player per court position. Positions are skipped when the setup has no such
    /// player or the player has no QuadeTraId, so the arrays built from this can be shorter than
    /// the lineup. The sequence is lazy and the caller's ToArray forces it.
    /// </summary>
    private static IEnumerable<Player> TranslatePlayers(IEnumerable<Domain.Shared.PlayerCourtPosition> courtPositions, ISharedActionValue value)
    {
        foreach (var courtPosition in courtPositions)
        {
            var player = value.Setup.GetPlayer(courtPosition.PlayerId);
            var playerId = player?.Id.QuadeTraId;

            if (playerId == null)
            {
                continue;
            }

            // player is non-null here, because a null player would have made playerId null and the
            // loop would have continued above.
            yield return new Player
            {
                Id = playerId.Value,
                CourtPosition = TranslatePosition(courtPosition.Position),
                Roles = TranslateRole(player!)
            };
        }
    }

    /// <summary>
    /// Court positions 1 to 6 map to Zone1 to Zone6 in order. Any other number, such as 0 or 7,
    /// gives null instead of an error.
    /// </summary>
    private static PlayerCourtPosition? TranslatePosition(int position)
    {
        return position switch
        {
            1 => PlayerCourtPosition.Zone1,
            2 => PlayerCourtPosition.Zone2,
            3 => PlayerCourtPosition.Zone3,
            4 => PlayerCourtPosition.Zone4,
            5 => PlayerCourtPosition.Zone5,
            6 => PlayerCourtPosition.Zone6,
            _ => null
        };
    }

    /// <summary>
    /// Collects the player's feed roles. A captain who plays libero gets both Captain and Libero,
    /// in that order. A player who is neither gets an empty array rather than null.
    /// </summary>
    private static PlayerRole[] TranslateRole(Domain.Shared.GameSetup.Player player)
    {
        var listPlayerRole = new List<PlayerRole>();

        if (player.Captain)
        {
            listPlayerRole.Add(PlayerRole.Captain);
        }

        if (player.PlayingPosition == PlayingPosition.Libero)
        {
            listPlayerRole.Add(PlayerRole.Libero);
        }

        return listPlayerRole.ToArray();
    }

    /// <summary>
    /// Match start is always sent as confirmed, with the match start id carried on the event.
    /// </summary>
    private static IEnumerable<IMessage> Create(MatchStartedEvent @event, ISharedActionValue value)
    {
        // Uses the start time from the setup when one is set. Otherwise it uses the synchronized
        // current UTC time, read when the sequence is enumerated.
        var now = value.Setup.GameStartTime ?? SynchronizedDateTime.GetUtcNow();

        yield return new MatchStartAction
        {
            StartTime = now,
            IsConfirmed = true,
            Id = @event.MatchStartId,
            CorrelationId = @event.GetCorrelationId(),
            UtcTimestamp = @event.UtcEventTime
        };
    }

    /// <summary>
    /// A match end is first sent unconfirmed. MatchConfirmedEvent sends the same message again with
    /// IsConfirmed true and the same MatchEndId.
    /// </summary>
    private static IEnumerable<IMessage> Create(MatchEndedEvent @event, ISharedActionValue value)
    {
        var action = value.GetGameAction<EndMatchAction>(@event.AggregateId);

        // The winner's team id becomes a home or away side, and the ending reason plus that side
        // decide the end outcome.
        var team = value.GetTeam(action.Winner);
        var outCome = GetMatchEndOutcome(action, team);

        // The timestamp is the end action's Time, not the event time, so the ended and confirmed
        // messages carry the same timestamp.
        var message = new MatchEndAction()
        {
            SetNumber = action.GamesetNumber,
            EndTime = action.MatchEndTime,
            EndOutcome = outCome,
            IsConfirmed = false,
            Id = @event.MatchEndId,
            CorrelationId = @event.GetCorrelationId(),
            UtcTimestamp = action.Time
        };
        yield return message;
    }

    /// <summary>
    /// Confirmed counterpart of the MatchEndedEvent overload. Only IsConfirmed differs.
    /// </summary>
    private static IEnumerable<IMessage> Create(MatchConfirmedEvent @event, ISharedActionValue value)
    {
        var action = value.GetGameAction<EndMatchAction>(@event.AggregateId);

        var team = value.GetTeam(action.Winner);
        var outCome = GetMatchEndOutcome(action, team);

        var message = new MatchEndAction()
        {
            SetNumber = action.GamesetNumber,
            EndTime = action.MatchEndTime,
            EndOutcome = outCome,
            IsConfirmed = true,
            Id = @event.MatchEndId,
            CorrelationId = @event.GetCorrelationId(),
            UtcTimestamp = action.Time
        };
        yield return message;
    }

    /// <summary>
    /// Example: RegularEnd with a Home winner gives WinnerHome, Forfeit with an Away winner
    /// gives WinnerAwayByRetirementOrDefault. Interrupted gives Abandoned; any case without a
    /// matching side, such as a null team, gives NoWinnerDueToRetirementOrDefault.
    /// </summary>
    private static MatchEndOutcome GetMatchEndOutcome(
        EndMatchAction endMatchAction,
        Team? team) =>
        endMatchAction switch
        {
            {
                Reason: ReasonOfEnding.RegularEnd
            } when team == Team.Home => MatchEndOutcome.WinnerHome,
            {
                Reason: ReasonOfEnding.RegularEnd
            } when team == Team.Away => MatchEndOutcome.WinnerAway,
            {
                Reason: ReasonOfEnding.Forfeit or ReasonOfEnding.IncompleteTeam
            } when team == Team.Home => MatchEndOutcome.WinnerHomeByRetirementOrDefault,
            {
                Reason: ReasonOfEnding.Forfeit or ReasonOfEnding.IncompleteTeam
            } when team == Team.Away => MatchEndOutcome.WinnerAwayByRetirementOrDefault,
            {
                Reason: ReasonOfEnding.Interrupted
            } => MatchEndOutcome.Abandoned,
            _ => MatchEndOutcome.NoWinnerDueToRetirementOrDefault
        };

    /// <summary>
    /// Cancels each substitution that the medical assistance caused, then the assistance itself.
    /// Each child cancel uses the substitution's id, and the last cancel uses the aggregate id.
    /// </summary>
    private static IEnumerable<IMessage> Create(MedicalAssistanceCancelledAndDeletedEvent @event, ISharedActionValue value)
    {
        // Read from the deleted actions only for the timestamp. When it is missing, every cancel
        // below uses the event time.
        value.ActionLog.TryGetDeletedGameAction(@event.AggregateId, out IGameAction? deletedGameAction);

        foreach (var substitution in @event.Substitutions)
        {
            // Uses the same rule as the confirmation path: an item with identical in and out
            // players was never sent as a substitution, so it gets no cancel.
            if (substitution.PlayerOutId == substitution.PlayerInId)
            {
                continue;
            }

            yield return CreateCancel(@event, deletedGameAction, substitution.Id);
        }

        yield return CreateCancel(@event, deletedGameAction);
    }

    /// <summary>
    /// Adding, or confirming the players of, medical assistance or a recovery interruption all
    /// re-send the same medical timeout message. Its IsConfirmed comes from the stored action.
    /// </summary>
    private static IEnumerable<IMessage> Create(MedicalAssistanceAddedEvent @event, ISharedActionValue value)
    {
        var recoveryInterruptionAction = value.GetGameAction<MedicalAssistanceAction>(@event.AggregateId);

        yield return CreateMedicalTimeOut(@event, value, recoveryInterruptionAction);
    }

    private static IEnumerable<IMessage> Create(MedicalTimeoutPlayersConfirmedEvent @event, ISharedActionValue value)
    {
        var recoveryInterruptionAction = value.GetGameAction<MedicalAssistanceAction>(@event.AggregateId);

        yield return CreateMedicalTimeOut(@event, value, recoveryInterruptionAction);
    }

    private static IEnumerable<IMessage> Create(RecoveryInterruptionPlayersConfirmedEvent @event, ISharedActionValue value)
    {
        var recoveryInterruptionAction = value.GetGameAction<MedicalAssistanceAction>(@event.AggregateId);

        yield return CreateMedicalTimeOut(@event, value, recoveryInterruptionAction);
    }

    /// <summary>
    /// Builds a regular substitution for one injury swap. Set number, confirmation and timestamp
    /// come from the enclosing medical timeout, and the id comes from the substitution item.
    /// Players the setup cannot resolve are sent as null ids rather than skipped.
    /// </summary>
    private static Contracts.SubstitutionAction CreateMedicalTimeoutSubstitution(
        VolleyballEvent @event,
        ISharedActionValue value,
        MedicalTimeoutAction medicalTimeoutAction,
        Domain.Shared.GameActions.Substitution.SubstitutionItem substitution)
    {
        var team = value.GetTeam(substitution.TeamId);
        var playerIn = value.Setup.GetPlayer(substitution.PlayerInId);
        var playerOut = value.Setup.GetPlayer(substitution.PlayerOutId);

        var message = new Contracts.SubstitutionAction
        {
            Team = team,
            PlayerOutId = playerOut?.Id.QuadeTraId,
            PlayerInId = playerIn?.Id.QuadeTraId,
            SubstitutionType = SubstitutionType.Regular,
            SetNumber = medicalTimeoutAction.GamesetNumber,
            IsConfirmed = medicalTimeoutAction.IsConfirmed,
            Id = substitution.Id,
            CorrelationId = @event.GetCorrelationId(),
            UtcTimestamp = medicalTimeoutAction.Time
        };

        return message;
    }

    /// <summary>
    /// Sends medical assistance of any kind as a Medical timeout. The action's id is the message
    /// id, and its Time is both the start time and the timestamp. insertBeforeActionId defaults to
    /// null.
    /// </summary>
    private static TimeOutAction CreateMedicalTimeOut(
        VolleyballEvent @event,
        ISharedActionValue value,
        MedicalAssistanceAction medicalAssistanceAction,
        Guid? insertBeforeActionId = null)
    {
        var message = new TimeOutAction
        {
            Id = medicalAssistanceAction.Id,
            Team = value.GetTeam(medicalAssistanceAction.TeamId),
            SetNumber = medicalAssistanceAction.GamesetNumber,
            CorrelationId = @event.GetCorrelationId(),
            UtcTimestamp = medicalAssistanceAction.Time,
            IsConfirmed = medicalAssistanceAction.IsConfirmed,
            InsertBeforeActionId = insertBeforeActionId,
            TimeOutType = TimeOutType.Medical,
            StartTime = medicalAssistanceAction.Time,
            EndTime = medicalAssistanceAction.EndTime
        };

        return message;
    }

    /// <summary>
    /// A new point is always sent. A court snapshot follows only when serve moves to the other
    /// team.
    /// </summary>
    private static IEnumerable<IMessage> Create(PointAddedEvent @event, ISharedActionValue value)
    {
        yield return CreatePoint(@event, value);

        // A point with neither a rally nor a creating action has no previous serve to compare
        // with, so no snapshot is sent.
        if (@event.RallyId == null && @event.CreatedByActionId == null)
        {
            yield break;
        }

        // The rally id is preferred over the creating action's id. The null-forgiving operator
        // holds because the check above returns when both are null.
        var scoringAction = value.ActionLog.GetGameAction<IScoreChangingGameAction>(
            @event.RallyId ?? @event.CreatedByActionId!.Value);

        // The court state just before the scoring action records which team was serving when the
        // point was won.
        var previousCourtState = value.ActionLog.GetPreviousGameAction(scoringAction.Id)
            ?.CourtState;

        // For example, if team one served and team two wins, serve changes and a snapshot is sent;
        // if team one wins, nothing more is sent. When no previous court state exists, the null
        // compared with the winner also sends a snapshot.
        if (previousCourtState?.ServingTeamId != @event.WinnerTeamId)
        {
            yield return CreateCourtState(@event, value);
        }
    }

    /// <summary>
    /// An inserted or edited point can change the serve sequence from that point on, so both always
    /// send the point and a court snapshot.
    /// </summary>
    private static IEnumerable<IMessage> Create(PointInsertedEvent @event, ISharedActionValue value)
    {
        yield return CreatePoint(@event, value);
        yield return CreateCourtState(@event, value);
    }

    private static IEnumerable<IMessage> Create(PointEditedEvent @event, ISharedActionValue value)
    {
        yield return CreatePoint(@event, value);
        yield return CreateCourtState(@event, value);
    }

    /// <summary>
    /// A reversed point is sent as a cancel followed by the point rebuilt from the log, then a
    /// court snapshot. The cancel and the point share the aggregate id.
    /// </summary>
    private static IEnumerable<IMessage> Create(PointReversedByActionEvent @event, ISharedActionValue value)
    {
        // The point is looked up only for the cancel's timestamp. CreatePoint, however, needs the
        // point to be in the log.
        value.ActionLog.TryGetPointById(@event.AggregateId, out var pointAction);

        yield return CreateCancel(@event, pointAction);
        yield return CreatePoint(@event, value);
        yield return CreateCourtState(@event, value);
    }

    /// <summary>
    /// Same sequence as PointReversedByActionEvent: cancel, rebuilt point, court snapshot.
    /// </summary>
    private static IEnumerable<IMessage> Create(PointReverseDeletedEvent @event, ISharedActionValue value)
    {
        value.ActionLog.TryGetPointById(@event.AggregateId, out var pointAction);
        yield return CreateCancel(@event, pointAction);
        yield return CreatePoint(@event, value);
        yield return CreateCourtState(@event, value);
    }

    /// <summary>
    /// Builds the point message. The point must exist in the log under the event's aggregate id,
    /// because GetPointAction returns null otherwise and the property reads below would fail.
    /// </summary>
    private static IMessage CreatePoint(VolleyballEvent @event, ISharedActionValue value)
    {
        var actionLog =value.ActionLog;

        var pointAction = GetPointAction(@event.AggregateId, value);
        // The action that created the point, such as a challenge, protest or sanction, supplies
        // both the reason and the default linked action.
        var gameActionRefId = pointAction.CreatedByActionId != null
            ? actionLog.GetGameAction<GameAction>(pointAction.CreatedByActionId!.Value)
            : null;

        var reason = GetPointReasonFromGameAction(gameActionRefId);

        // LastOrDefault on an empty collection gives a default entry, and the check below reads
        // its key as "not modified". Only the last entry in enumeration order is used.
        var modifyAction = pointAction.ModifiedByActions.LastOrDefault().Key;

        if (modifyAction == Guid.Empty)
        {
            // With no modifier, the link goes to the creating action, or else to the serve of the
            // point's rally, or else to Guid.Empty. For example, an ordinary rally point links to
            // its serve.
            modifyAction = gameActionRefId?.Id ?? (pointAction.RallyId != null
                ? actionLog.GetGameAction<RallyAction>(pointAction.RallyId.Value).Serve?.Id ?? Guid.Empty
                : Guid.Empty);
        }
        else
        {
            // A modified point takes its reason from the modifying action. For example, a rally
            // point later changed by a challenge is sent with reason Challenge.
            reason = GetPointReasonFromGameAction(actionLog.GetGameAction<GameAction>(modifyAction));
        }

        var message = new Contracts.PointAction
        {
            Id = pointAction.Id,
            Reason = reason,
            SetNumber = pointAction.GamesetNumber,
            WinnerTeam = value.GetTeam(pointAction.AwardedTo),
            LinkedActionId = modifyAction,
            IsConfirmed = pointAction.IsConfirmed,
            CorrelationId = @event.GetCorrelationId(),
            UtcTimestamp = pointAction.Time
        };

        return message;
    }

    /// <summary>
    /// Challenge, protest and sanction actions keep their own reasons. Any other action type, or
    /// null, counts as Rally.
    /// </summary>
    private static PointReason GetPointReasonFromGameAction(GameAction? gameAction) =>
        gameAction switch
        {
            ChallengeAction => PointReason.Challenge,
            ProtestAction => PointReason.Protest,
            SanctionAction => PointReason.Sanction,
            _ => PointReason.Rally
        };

    /// <summary>
    /// Returns the point with that id. When the id is not a point the result is null despite the
    /// non-nullable return type, so callers must pass a point id.
    /// </summary>
    private static PointAction GetPointAction(Guid actionId, ISharedActionValue value)
    {
        value.ActionLog.TryGetPointById(actionId, out var pointAction);
        return pointAction!;
    }

    /// <summary>
    /// A protest with no calling team yet is not published. The ProtestCallerSetEvent that follows
    /// sends it, and the later protest events re-send the whole protest.
    /// </summary>
    private static IEnumerable<IMessage> Create(ProtestAddedEvent @event, ISharedActionValue value)
    {
        if (ProtestDoesNotHaveCaller(@event, value))
        {
            yield break;
        }

        yield return CreateProtest(@event, value);
    }

    private static IEnumerable<IMessage> Create(ProtestCallerSetEvent @event, ISharedActionValue value)
    {
        yield return CreateProtest(@event, value);
    }

    private static IEnumerable<IMessage> Create(ProtestOutcomeSetEvent @event, ISharedActionValue value)
    {
        yield return CreateProtest(@event, value);
    }

    private static IEnumerable<IMessage> Create(ProtestEditedEvent @event, ISharedActionValue value)
    {
        yield return CreateProtest(@event, value);
    }

    /// <summary>
    /// Builds the protest message from the stored protest action, which carries its own id, set
    /// number and time.
    /// </summary>
    private static IMessage CreateProtest(VolleyballEvent @event, ISharedActionValue value)
    {
        var protestAction = value.GetGameAction<ProtestAction>(@event.AggregateId);

        var message = new Contracts.ProtestAction
        {
            Id = protestAction.Id,
            SetNumber = protestAction.GamesetNumber,
            Team = value.GetTeam(protestAction.ProtestCallerTeamId).GetValueOrDefault(),
            PointOutcome = TranslateProtestPointOutcome(protestAction.ProtestOutcome),
            IsConfirmed = protestAction.IsConfirmed,
            CorrelationId = @event.GetCorrelationId(),
            UtcTimestamp = protestAction.Time
        };

        return message;
    }

    /// <summary>
    /// Each protest outcome maps to the point outcome of the same name; null or any other
    /// value gives null.
    /// </summary>
    private static PointOutcome? TranslateProtestPointOutcome(ProtestOutcome? protestOutcome)
    {
        return protestOutcome switch
        {
            ProtestOutcome.ReverseDecision => PointOutcome.ReverseDecision,
            ProtestOutcome.Resume => PointOutcome.Resume,
            ProtestOutcome.ReplayRally => PointOutcome.ReplayRally,
            _ => null
        };
    }

    /// <summary>
    /// True when the stored protest has no calling team id.
    /// </summary>
    private static bool ProtestDoesNotHaveCaller(VolleyballEvent @event, ISharedActionValue value)
    {
        return !value
            .GetGameAction<ProtestAction>(@event.AggregateId)
            .ProtestCallerTeamId.HasValue;
    }

    /// <summary>
    /// Every reliability change gets a new random id, so repeated changes are separate messages.
    /// </summary>
    private static IEnumerable<IMessage> Create(ScoreReliabilityChangedEvent @event, ISharedActionValue value)
    {
        var message = new ReliabilityMessage
        {
            Id = Guid.NewGuid(),
            Reasons = TranslateReliabilityReasons(@event.ScoreReliabilityType),
            CorrelationId = @event.GetCorrelationId(),
            UtcTimestamp = @event.UtcEventTime
        };

        yield return message;
    }

    /// <summary>
    /// Correct and Incorrect each fill exactly one of the two lists and leave the other empty. Any
    /// other reliability type gives null.
    /// </summary>
    private static Reasons? TranslateReliabilityReasons(ScoreReliabilityType eventScoreReliabilityType)
    {
        return eventScoreReliabilityType switch
        {
            ScoreReliabilityType.Correct => new Reasons
            {
                Reliable = new[] { "Unreliable score" },
                Unreliable = Array.Empty<string>()
            },
            ScoreReliabilityType.Incorrect => new Reasons
            {
                Reliable = Array.Empty<string>(),
                Unreliable = new[] { "Unreliable score" }
            },
            _ => null
        };
    }

    /// <summary>
    /// A challenge with no caller is not published when it is added. If another challenge event
    /// arrives before a caller is set, TranslateCaller reports it as the Referee.
    /// </summary>
    private static IEnumerable<IMessage> Create(ChallengeAddedEvent @event, ISharedActionValue value)
    {
        if (IsChallengeCallerNotSet(@event, value))
        {
            yield break;
        }

        yield return CreateChallenge(@event, value);
    }

    private static IEnumerable<IMessage> Create(ChallengeCallerSetEvent @event, ISharedActionValue value)
    {
        yield return CreateChallenge(@event, value);
    }

    private static IEnumerable<IMessage> Create(ChallengeEditedEvent @event, ISharedActionValue value)
    {
        yield return CreateChallenge(@event, value);
    }

    private static IEnumerable<IMessage> Create(ChallengeOutcomeSetEvent @event, ISharedActionValue value)
    {
        yield return CreateChallenge(@event, value);
    }

    private static IEnumerable<IMessage> Create(ChallengePointOutcomeSetEvent @event, ISharedActionValue value)
    {
        yield return CreateChallenge(@event, value);
    }

    private static IEnumerable<IMessage> Create(ChallengeReasonSetEvent @event, ISharedActionValue value)
    {
        yield return CreateChallenge(@event, value);
    }

    /// <summary>
    /// Builds the challenge message. The id is the event's aggregate id, and the team-one-home flag
    /// decides how team-relative callers and point outcomes become home or away.
    /// </summary>
    private static IMessage CreateChallenge(VolleyballEvent @event, ISharedActionValue value)
    {
        var challengeAction = value.ActionLog.GetGameAction<ChallengeAction>(@event.AggregateId);

        // Team one counts as home only when GetTeam maps it to Home; a null or Away mapping makes
        // the flag false.
        var isTeamOneHome = value.GetTeam(TeamId.TeamOne) == Team.Home;

        var message = new Contracts.ChallengeAction
        {
            Id = @event.AggregateId,
            Requestor = TranslateCaller(challengeAction.Caller, isTeamOneHome),
            Reason = challengeAction.Reason?.ToString(),
            Outcome = TranslateOutcome(challengeAction.Outcome),
            PointOutcome = TranslateChallengePointOutcome(challengeAction.PointOutcome, isTeamOneHome),
            SetNumber = challengeAction.GamesetNumber,
            IsConfirmed = challengeAction.IsConfirmed,
            CorrelationId = @event.GetCorrelationId(),
            UtcTimestamp = challengeAction.Time,
        };

        return message;
    }

    /// <summary>
    /// Each domain challenge outcome maps to the feed outcome of the same name. Null or any other
    /// value gives null.
    /// </summary>
    private static ChallengeOutcome? TranslateOutcome(Domain.Shared.GameActions.Challenge.ChallengeOutcome? challengeOutcome)
    {
        return challengeOutcome switch
        {
            Domain.Shared.GameActions.Challenge.ChallengeOutcome.Successful => 
                ChallengeOutcome.Successful,
            Domain.Shared.GameActions.Challenge.ChallengeOutcome.Unsuccessful => 
                ChallengeOutcome.Unsuccessful,
            Domain.Shared.GameActions.Challenge.ChallengeOutcome.PictureUnavailable => 
                ChallengeOutcome.PictureUnavailable,
            _ => null
        };
    }

    /// <summary>
    /// TeamOne goes to the home side when team one is home, TeamTwo to the other side. Example:
    /// with team one away, TeamOne gives PointAway and TeamTwo gives PointHome.
    /// </summary>
    private static ChallengePointOutcome? TranslateChallengePointOutcome(Domain.Shared.GameActions.Challenge.ChallengePointOutcome? challengePointOutcome, bool isTeamOneHome)
    {
        // Resume and ReverseDecision keep their names, ReplayPoint is sent as ReplayRally, and
        // null or any other value gives null.
        return challengePointOutcome switch
        {
            Domain.Shared.GameActions.Challenge.ChallengePointOutcome.Resume => 
                ChallengePointOutcome.Resume,
            Domain.Shared.GameActions.Challenge.ChallengePointOutcome.TeamOne => 
                isTeamOneHome ? ChallengePointOutcome.PointHome : ChallengePointOutcome.PointAway,
            Domain.Shared.GameActions.Challenge.ChallengePointOutcome.TeamTwo => 
                isTeamOneHome ? ChallengePointOutcome.PointAway : ChallengePointOutcome.PointHome,
            Domain.Shared.GameActions.Challenge.ChallengePointOutcome.ReverseDecision => 
                ChallengePointOutcome.ReverseDecision,
            Domain.Shared.GameActions.Challenge.ChallengePointOutcome.ReplayPoint => 
                ChallengePointOutcome.ReplayRally,
            _ => null
        };
    }

    /// <summary>
    /// Maps a team-relative caller to a side. For example, with team one away, TeamOne gives Away
    /// and TeamTwo gives Home. A null caller, or any other value, is reported as Referee.
    /// </summary>
    private static ChallengeRequestor TranslateCaller(
        ChallengeCaller? challengeCaller, bool isTeamOneHome)
    {
        return challengeCaller switch
            {
                ChallengeCaller.TeamOne => isTeamOneHome ? ChallengeRequestor.Home : ChallengeRequestor.Away,
                ChallengeCaller.TeamTwo => isTeamOneHome ? ChallengeRequestor.Away : ChallengeRequestor.Home,
                _ => ChallengeRequestor.Referee
            };
    }

    private static bool IsChallengeCallerNotSet(VolleyballEvent @event, ISharedActionValue value)
    {
        return !value
            .ActionLog
            .GetGameAction<ChallengeAction>(@event.AggregateId)
            .Caller.HasValue;
    }

    /// <summary>
    /// A coin toss with no winner yet is not published when it is added. The edit, choice-set,
    /// winner-set and mid-game coin toss events send it without that check.
    /// </summary>
    private static IEnumerable<IMessage> Create(CoinTossAddedEvent @event, ISharedActionValue value)
    {
        if (IsCoinTossWinnerTeamNotSet(@event, value))
        {
            yield break;
        }

        yield return CreateCoinToss(@event, value);
    }

    private static IEnumerable<IMessage> Create(CoinTossEditedEvent @event, ISharedActionValue value)
    {
        yield return CreateCoinToss(@event, value);
    }

    private static IEnumerable<IMessage> Create(CoinTossTeamChoiceSetEvent @event, ISharedActionValue value)
    {
        yield return CreateCoinToss(@event, value);
    }

    private static IEnumerable<IMessage> Create(CoinTossWinnerSetEvent @event, ISharedActionValue value)
    {
        yield return CreateCoinToss(@event, value);
    }

    private static IEnumerable<IMessage> Create(MidGameCoinTossAddedEvent @event, ISharedActionValue value)
    {
        yield return CreateCoinToss(@event, value);
    }

    private static IEnumerable<IMessage> Create(FullMidGameCoinTossAddedEvent @event, ISharedActionValue value)
    {
        yield return CreateCoinToss(@event, value);
    }

    /// <summary>
    /// Builds the coin toss message, ordering the two teams' choices as winner and loser.
    /// </summary>
    private static IMessage CreateCoinToss(VolleyballEvent @event, ISharedActionValue value)
    {
        var coinToss = value.GetGameAction<CoinTossAction>(@event.AggregateId);

        // With no winner set, GetValueOrDefault sends the Team type's default value.
        var winnerTeam = value.GetTeam(coinToss.WinnerTeamId).GetValueOrDefault();

        // Team one's choice is the winner's choice only when WinnerTeamId is TeamOne. In every
        // other case, including a null winner, team two's choice is treated as the winner's. For
        // example, if team two wins choosing Serve and team one chose LeftSide, WinnerChoice is
        // Serve and LoserChoice is LeftSide.
        var winner = coinToss.WinnerTeamId == TeamId.TeamOne
            ? coinToss.TeamOneChoice
            : coinToss.TeamTwoChoice;

        var loser = coinToss.WinnerTeamId == TeamId.TeamOne
            ? coinToss.TeamTwoChoice
            : coinToss.TeamOneChoice;

        var message = new Contracts.CoinTossAction
        {
            Id = coinToss.Id,
            SetNumber = coinToss.GamesetNumber,
            IsConfirmed = coinToss.IsConfirmed,
            WinnerTeam = winnerTeam,
            WinnerChoice = TranslateTeamChoice(winner),
            LoserChoice = TranslateTeamChoice(loser),
            UtcTimestamp = coinToss.Time,
            CorrelationId = @event.GetCorrelationId()
        };

        return message;
    }

    /// <summary>
    /// Each coin toss option maps to the feed choice of the same name. Null or any other value
    /// gives null.
    /// </summary>
    private static CoinTossChoice? TranslateTeamChoice(CoinTossOption? choice)
    {
        return choice switch
        {
            CoinTossOption.Serve => CoinTossChoice.Serve,
            CoinTossOption.Receive => CoinTossChoice.Receive,
            CoinTossOption.LeftSide => CoinTossChoice.LeftSide,
            CoinTossOption.RightSide => CoinTossChoice.RightSide,
            _ => null
        };
    }

    /// <summary>
    /// True when the stored coin toss has no winner team id.
    /// </summary>
    private static bool IsCoinTossWinnerTeamNotSet(VolleyballEvent @event, ISharedActionValue value)
    {
        return !value
            .ActionLog
            .GetGameAction<CoinTossAction>(@event.AggregateId)
            .WinnerTeamId.HasValue;
    }

    /// <summary>
    /// A court switch changes only sides, so added and inserted switches send just a court
    /// snapshot.
    /// </summary>
    private static IEnumerable<IMessage> Create(CourtSwitchAddedEvent @event, ISharedActionValue value)
    {
        yield return CreateCourtState(@event, value);
    }

    private static IEnumerable<IMessage> Create(CourtSwitchInsertedEvent @event, ISharedActionValue value)
    {
        yield return CreateCourtState(@event, value);
    }
    
    /// <summary>
    /// Builds the court snapshot from the court state of the last action in the log, not from the
    /// action the event concerns. That is why callers send it after the main message. The log must
    /// hold at least one action.
    /// </summary>
    private static IMessage CreateCourtState(VolleyballEvent @event, ISharedActionValue value)
    {
        CourtState actionLogCourtState = value.ActionLog.Actions.Last.CourtState;

        // The serving player is taken from whichever team is serving: team one's server when
        // TeamOne serves, otherwise team two's, including when no serving team is set.
        long? servingPlayerId = actionLogCourtState.ServingTeamId == TeamId.TeamOne
            ? actionLogCourtState.TeamOneServingPlayerId : actionLogCourtState.TeamTwoServingPlayerId;

        // Every snapshot has the same fixed Id, so snapshots are not tied to any one action. The
        // timestamp is the event's time.
        var message = new CourtStateMessage
        {
            Id = Guid.Empty,
            ServingTeam = value.GetTeam(actionLogCourtState.ServingTeamId).GetValueOrDefault(),
            ServingPlayerId =  value.Setup.GetPlayer(servingPlayerId)?.Id.QuadeTraId,
            TeamOnLeft = value.GetTeam(actionLogCourtState.TeamOnLeft),
            SetNumber = actionLogCourtState.GamesetNumber,
            CorrelationId = @event.GetCorrelationId(),
            UtcTimestamp = @event.UtcEventTime
        };

        return message;
    }
    
    /// <summary>
    /// Adding a substitution publishes nothing by itself. Its items go out through the
    /// player-substituted events, the edit and insert events, and confirmation.
    /// </summary>
    private static IEnumerable<IMessage> Create(SubstitutionAddedEvent @event, ISharedActionValue value)
    {
        yield break;
    }

    /// <summary>
    /// A player going out publishes the matching item and a court snapshot. When the item id is not
    /// in the action, nothing at all is sent.
    /// </summary>
    private static IEnumerable<IMessage> Create(PlayerSubstitutedOutEvent @event, ISharedActionValue value)
    {
        var substitutedAction = value.GetGameAction<SubstitutionAction>(@event.AggregateId);
        var substitution = substitutedAction.Substitutions.FirstOrDefault(x => x.Id == @event.SubstitutionItemId);

        if (substitution != null)
        {
            yield return CreateSubstitution(@event, value, substitutedAction, substitution);
            yield return CreateCourtState(@event, value);
        }
    }
    
    /// <summary>
    /// A player coming in publishes the matching item. When the item is no longer in the action, a
    /// cancel for that item id is sent instead. A court snapshot follows either way.
    /// </summary>
    private static IEnumerable<IMessage> Create(PlayerSubstitutedInEvent @event, ISharedActionValue value)
    {
        var substitutedAction = value.GetGameAction<SubstitutionAction>(@event.AggregateId);
        var substitution = substitutedAction.Substitutions.FirstOrDefault(x => x.Id == @event.SubstitutionItemId);

        if (substitution == null)
        {
            yield return CreateCancel(@event, substitutedAction, @event.SubstitutionItemId);
        }
        else
        {
            yield return CreateSubstitution(@event, value, substitutedAction, substitution);
        }

        yield return CreateCourtState(@event, value);
    }

    /// <summary>
    /// Applies an edit item by item: cancels for deleted items, updates for edited items, and
    /// inserts for added items, followed by a court snapshot. The cancels come first so the feed
    /// drops removed swaps before receiving the rest.
    /// </summary>
    private static IEnumerable<IMessage> Create(SubstitutionEditedEvent @event, ISharedActionValue value)
    {
        var substitutionAction = value.GetGameAction<SubstitutionAction>(@event.AggregateId);
        var insertBeforeActionId = value.GetInsertBeforeActionId(@event.AggregateId);

        foreach (var substitution in @event.DeletedSubstitutionItems)
        {
            // Built directly rather than through CreateCancel, so these cancels use the event time
            // rather than the action's time.
            var message = new CancelGameAction
            {
                Id = substitution.Id,
                CorrelationId = @event.GetCorrelationId(),
                UtcTimestamp = @event.UtcEventTime
            };

            yield return message;
        }

        // Edited items are sent without a position, while added items below carry the
        // insert-before id so they are placed in the action sequence.
        foreach (var substitution in @event.EditedSubstitutionItems)
        {
            yield return CreateSubstitution(@event, value, substitutionAction, substitution);
        }

        foreach (var substitution in @event.AddedSubstitutionItems)
        {
            yield return CreateSubstitution(@event, value, substitutionAction, substitution, insertBeforeActionId);
        }

        yield return CreateCourtState(@event, value);
    }

    /// <summary>
    /// Every item of an inserted substitution carries the same insert-before id, and a court
    /// snapshot follows the items.
    /// </summary>
    private static IEnumerable<IMessage> Create(SubstitutionInsertedEvent @event, ISharedActionValue value)
    {
        var substitutionAction = value.GetGameAction<SubstitutionAction>(@event.AggregateId);
        var insertBeforeActionId = value.GetInsertBeforeActionId(@event.AggregateId);

        foreach (var substitution in @event.SubstitutionItems)
        {
            yield return CreateSubstitution(@event, value, substitutionAction, substitution, insertBeforeActionId);
        }

        yield return CreateCourtState(@event, value);
    }
    
    /// <summary>
    /// Cancels each item of a deleted substitution by the item's id, and sends no cancel for the
    /// enclosing action. The timestamp comes from the deleted action when it is still available
    /// there.
    /// </summary>
    private static IEnumerable<IMessage> Create(SubstitutionCancelledAndDeletedEvent @event, ISharedActionValue value)
    {
        value.ActionLog.TryGetDeletedGameAction(@event.AggregateId, out IGameAction? action);

        foreach (var substitution in @event.SubstitutionItems)
        {
            yield return CreateCancel(@event, action,  substitution.Id);
        }
        
        yield return CreateCourtState(@event, value);
    }

    /// <summary>
    /// Builds a regular substitution message for one item. Set number, confirmation and timestamp
    /// come from the parent action, and the id comes from the item. Players the setup cannot
    /// resolve are sent as null ids.
    /// </summary>
    private static Contracts.SubstitutionAction CreateSubstitution(
        VolleyballEvent @event, 
        ISharedActionValue value,
        SubstitutionAction substitutionAction, 
        Domain.Shared.GameActions.Substitution.SubstitutionItem substitution,
        Guid? insertBeforeActionId = null)
    {
        var team = value.GetTeam(substitution.TeamId);
        var playerIn = value.Setup.GetPlayer(substitution.PlayerInId);
        var playerOut = value.Setup.GetPlayer(substitution.PlayerOutId);

        var message = new Contracts.SubstitutionAction
        {
            Team = team,
            PlayerInId = playerIn?.Id.QuadeTraId,
            PlayerOutId = playerOut?.Id.QuadeTraId,
            SubstitutionType = SubstitutionType.Regular,
            SetNumber = substitutionAction.GamesetNumber,
            IsConfirmed = substitutionAction.IsConfirmed,
            InsertBeforeActionId = insertBeforeActionId,
            Id = substitution.Id,
            CorrelationId = @event.GetCorrelationId(),
            UtcTimestamp = substitutionAction.Time
        };

        return message;
    }

    /// <summary>
    /// Added and edited timeouts are sent without a position; inserted ones carry the id of the
    /// action they precede.
    /// </summary>
    private static IEnumerable<IMessage> Create(TimeoutAddedEvent @event, ISharedActionValue value)
    {
        yield return CreateTimeOut(@event, value);
    }

    private static IEnumerable<IMessage> Create(TimeoutInsertedEvent @event, ISharedActionValue value)
    {
        var insertBeforeActionId = value.GetInsertBeforeActionId(@event.AggregateId);

        yield return CreateTimeOut(@event, value, insertBeforeActionId);
    }

    private static IEnumerable<IMessage> Create(TimeoutEditedEvent @event, ISharedActionValue value)
    {
        yield return CreateTimeOut(@event, value);
    }

    /// <summary>
    /// Builds the timeout message from the stored action. The action's Time is both the start time
    /// and the timestamp, and the type is mapped by TranslateTimeOutType.
    /// </summary>
    private static IMessage CreateTimeOut(VolleyballEvent @event, ISharedActionValue value, Guid? insertBeforeActionId = null)
    {
        var timeOutAction = value.GetGameAction<TimeoutAction>(@event.AggregateId);

        var message = new TimeOutAction
        {
            Id = timeOutAction.Id,
            SetNumber = timeOutAction.GamesetNumber,
            CorrelationId = @event.GetCorrelationId(),
            UtcTimestamp = timeOutAction.Time,
            IsConfirmed = timeOutAction.IsConfirmed,
            InsertBeforeActionId = insertBeforeActionId,
            Team = value.GetTeam(timeOutAction.TeamId),
            TimeOutType = TranslateTimeOutType(timeOutAction.TimeoutType),
            StartTime = timeOutAction.Time,
            EndTime = timeOutAction.EndTime
        };

        return message;
    }
    
    /// <summary>
    /// Team is sent as Facultative and Media as Technical; a null type gives null.
    /// </summary>
    private static TimeOutType? TranslateTimeOutType(Domain.Shared.GameActions.Timeout.TimeoutType? timeOutType)
    {
        return timeOutType switch
        {
            Domain.Shared.GameActions.Timeout.TimeoutType.Team => 
                TimeOutType.Facultative,
            Domain.Shared.GameActions.Timeout.TimeoutType.Medical => 
                TimeOutType.Medical,
            Domain.Shared.GameActions.Timeout.TimeoutType.Technical => 
                TimeOutType.Technical,
            Domain.Shared.GameActions.Timeout.TimeoutType.Media => 
                TimeOutType.Technical,
            _ => null
        };
    }

    /// <summary>
    /// Each change to a sanction re-sends the whole sanction as it now stands in the log. Only
    /// insertion adds a position.
    /// </summary>
    private static IEnumerable<IMessage> Create(SanctionAddedEvent @event, ISharedActionValue value)
    {
        yield return CreateSanction(@event, value);
    }

    private static IEnumerable<IMessage> Create(SanctionOutcomeSetEvent @event, ISharedActionValue value)
    {
        yield return CreateSanction(@event, value);
    }

    private static IEnumerable<IMessage> Create(SanctionTypeSetEvent @event, ISharedActionValue value)
    {
        yield return CreateSanction(@event, value);
    }

    private static IEnumerable<IMessage> Create(SanctionReceiverSetEvent @event, ISharedActionValue value)
    {
        yield return CreateSanction(@event, value);
    }

    private static IEnumerable<IMessage> Create(SanctionEditedEvent @event, ISharedActionValue value)
    {
        yield return CreateSanction(@event, value);
    }

    private static IEnumerable<IMessage> Create(SanctionInsertedEvent @event, ISharedActionValue value)
    {
        Guid? insertBeforeActionId = value.GetInsertBeforeActionId(@event.AggregateId);

        yield return CreateSanction(@event, value, insertBeforeActionId);
    }

    /// <summary>
    /// Returns the helper's lazy sequence directly. Setting the substituted-in player sends the
    /// swap unconfirmed, while insert, edit and confirm below pass true.
    /// </summary>
    private static IEnumerable<IMessage> Create(SanctionSubstitutedInPlayerSetEvent @event, ISharedActionValue value)
    {
        return CreateSanctionSubstitution(@event, value);
    }

    private static IEnumerable<IMessage> Create(SanctionSubstitutionInsertedEvent @event, ISharedActionValue value)
    {
        var insertBeforeActionId = value.GetInsertBeforeActionId(@event.AggregateId);

        return CreateSanctionSubstitution(@event, value, true, insertBeforeActionId);
    }

    private static IEnumerable<IMessage> Create(SanctionSubstitutionEditedEvent @event, ISharedActionValue value)
    {
        return CreateSanctionSubstitution(@event, value, true);
    }

    private static IEnumerable<IMessage> Create(SanctionSubstitutionConfirmedEvent @event, ISharedActionValue value)
    {
        return CreateSanctionSubstitution(@event, value, true);
    }

    /// <summary>
    /// Cancels only the substitution linked to the sanction, using the sanction's SubstitutionId,
    /// which is also the id CreateSanctionSubstitution sends. The sanction itself is not cancelled.
    /// </summary>
    private static IEnumerable<IMessage> Create(SanctionSubstitutionDeletedEvent @event, ISharedActionValue value)
    {
        value.ActionLog.TryGetGameAction(@event.AggregateId, out IGameAction? sanctionAction);

        yield return CreateCancel(@event, sanctionAction, @event.SubstitutionId);
    }

    /// <summary>
    /// The switch with a single var pattern only binds the looked-up action to a name for use in
    /// the object initializer. The message id is the event's aggregate id.
    /// </summary>
    private static IMessage CreateSanction(VolleyballEvent @event, ISharedActionValue value, Guid? insertBeforeActionId = null)
    {
        var message = value.GetGameAction<SanctionAction>(@event.AggregateId) switch { var sanctionAction =>
            new Contracts.SanctionAction
            {
                Team = value.GetTeam(sanctionAction.SanctionedTeamId),
                PlayerId = value.Setup.GetPlayer(sanctionAction.SanctionedPlayerId)?.Id.QuadeTraId,
                SanctionType = GetSanctionType(sanctionAction),
                SetNumber = sanctionAction.GamesetNumber,
                IsConfirmed = sanctionAction.IsConfirmed,
                InsertBeforeActionId = insertBeforeActionId,
                Id = @event.AggregateId,
                CorrelationId = @event.GetCorrelationId(),
                UtcTimestamp = sanctionAction.Time
            }};

        return message;
    }

    /// <summary>
    /// An improper request is sent as such whatever the outcome; a Delay warning or penalty is a
    /// delay warning or delay sanction; otherwise the outcome gives the type.
    /// </summary>
    private static SanctionType? GetSanctionType(SanctionAction sanctionAction)
    {
        // The ImproperRequest arm is tested before any outcome. For example, Delay with Warning
        // gives DelayWarning, Delay with Expulsion gives Expulsion, and a null outcome on any
        // other type gives null.
        return sanctionAction.SanctionOutcome switch
        {
            _ when sanctionAction.SanctionType is Domain.Shared.GameActions.Sanction.SanctionType.ImproperRequest =>
                SanctionType.ImproperRequest,
            Domain.Shared.GameActions.Sanction.SanctionOutcome.Warning => 
                sanctionAction.SanctionType is Domain.Shared.GameActions.Sanction.SanctionType.Delay ? SanctionType.DelayWarning : SanctionType.Warning,
            Domain.Shared.GameActions.Sanction.SanctionOutcome.Penalty =>
                sanctionAction.SanctionType is Domain.Shared.GameActions.Sanction.SanctionType.Delay ? SanctionType.DelaySanction : SanctionType.Penalty,
            Domain.Shared.GameActions.Sanction.SanctionOutcome.Expulsion => 
                SanctionType.Expulsion,
            Domain.Shared.GameActions.Sanction.SanctionOutcome.Disqualification => 
                SanctionType.Disqualification,
            _ => null
        };
    }

    /// <summary>
    /// Publishes the swap linked to a sanction: the sanctioned player goes out and
    /// SubstitutedInPlayerId comes in. LinkedActionId points at the sanction, and the message id is
    /// the sanction's SubstitutionId. Confirmation comes from the parameter, not from the sanction.
    /// </summary>
    private static IEnumerable<IMessage> CreateSanctionSubstitution(
        VolleyballEvent @event,
        ISharedActionValue value,
        bool isConfirmed = false,
        Guid? insertBeforeActionId = null)
    {
        var sanctionAction = value.GetGameAction<SanctionAction>(@event.AggregateId);
        var team = value.GetTeam(sanctionAction.SanctionedTeamId);
        var playerOut = value.Setup.GetPlayer(sanctionAction.SanctionedPlayerId);
        var playerIn = value.Setup.GetPlayer(sanctionAction.SubstitutedInPlayerId);

        var message = new Contracts.SubstitutionAction
        {
            Team = team,
            PlayerOutId = playerOut?.Id.QuadeTraId,
            PlayerInId = playerIn?.Id.QuadeTraId,
            SubstitutionType = SubstitutionType.Regular,
            SetNumber = sanctionAction.GamesetNumber,
            IsConfirmed = isConfirmed,
            LinkedActionId = sanctionAction.Id,
            InsertBeforeActionId = insertBeforeActionId,
            Id = sanctionAction.SubstitutionId,
            CorrelationId = @event.GetCorrelationId(),
            UtcTimestamp = sanctionAction.Time
        };

        yield return message;
    }

    /// <summary>
    /// An edited serve and a new serve both send the serve message rebuilt from the log.
    /// </summary>
    private static IEnumerable<IMessage> Create(ServeEditedEvent @event, ISharedActionValue value)
    {
        yield return CreateServe(@event, value);
    }

    private static IEnumerable<IMessage> Create(BallServedEvent @event, ISharedActionValue value)
    {
        yield return CreateServe(@event, value);
    }

    /// <summary>
    /// Builds the serve message. The serving team comes from the rally that holds the serve. The
    /// message is always marked confirmed.
    /// </summary>
    private static IMessage CreateServe(VolleyballEvent @event, ISharedActionValue value)
    {
        var serveAction = GetServeAction(@event.AggregateId, value);
        var rallyAction = value.ActionLog.GetGameAction<RallyAction>(serveAction.RallyId);

        var team = value.GetTeam(rallyAction.ServingTeam);
        var player = value.Setup.GetPlayer(serveAction.ServerId);

        var message = new Contracts.ServeAction
        {
            Id = serveAction.Id,
            Team = team,
            SetNumber = serveAction.GamesetNumber,
            UtcTimestamp = serveAction.Time,
            CorrelationId = @event.GetCorrelationId(),
            IsConfirmed = true,
            PlayerId = player?.Id.QuadeTraId
        };

        return message;
    }

    /// <summary>
    /// Searches every rally in the log for the one whose serve has this id, which is linear in the
    /// log's size. First throws when no rally matches, so the id must belong to a logged serve.
    /// </summary>
    private static ServeAction GetServeAction(Guid actionId, ISharedActionValue value)
    {
        return value
            .ActionLog
            .Actions
            .OfType<RallyAction>()
            .First(a => a.Serve?.Id == actionId)
            .Serve!;
    }
}
