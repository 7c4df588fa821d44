/*
 * Turns basketball action-log models (free throws, head coach challenges, jump balls and lineups)
 * into outgoing BasketballEvent records. Each Create overload takes an incoming event DTO with the
 * GameValue, finds the matching model in the action log or team data, and passes it to a Map
 * method. That method builds the event with competitor, participants, clock, period and audit
 * fields. Participants that map to null are dropped, so arrays are empty rather than holding
 * nulls. Several Map methods are iterators, so their lookups run only when the caller enumerates
 * the result.
 */
using MatchState.Platform.Ingestion.Contracts.Basketball;
using MatchState.Platform.Ingestion.Contracts.Basketball.Challenges;
using MatchState.Platform.Ingestion.Contracts.Basketball.Common;
using MatchState.Platform.Ingestion.Contracts.Basketball.JumpBalls;
using MatchState.Platform.Ingestion.Contracts.Basketball.Lineup;

using ChallengeReason = MatchState.Platform.Ingestion.Contracts.Basketball.Challenges.ChallengeReason;
using InitialJumpBallModel = QuadeTra.LiveStats.Basketball.SharedAggregators.ActionLogs.Models.InitialJumpBall.InitialJumpBallModel;
using System.Linq;

using QuadeTra.LiveStats.Basketball.DataContracts;
using QuadeTra.LiveStats.Basketball.DataContracts.Events;
using QuadeTra.LiveStats.Basketball.DataContracts.Events.GameSetup;
using QuadeTra.LiveStats.Basketball.DataContracts.Events.HeadCoachChallenge;
using QuadeTra.LiveStats.Basketball.DataContracts.Events.JumpBalls;
using QuadeTra.LiveStats.Basketball.RemoteDataPublisher.Extensions;
using QuadeTra.LiveStats.Basketball.SharedAggregators;
using QuadeTra.LiveStats.Basketball.SharedAggregators.ActionLogs;
using QuadeTra.LiveStats.Basketball.SharedAggregators.ActionLogs.Models.Common;
using QuadeTra.LiveStats.Basketball.SharedAggregators.ActionLogs.Models.Common.ActionBase;
using QuadeTra.LiveStats.Basketball.SharedAggregators.ActionLogs.Models.Common.Team;
using QuadeTra.LiveStats.Basketball.SharedAggregators.ActionLogs.Models.Foul;
using QuadeTra.LiveStats.Basketball.SharedAggregators.ActionLogs.Models.HeadCoachChallenge;
using QuadeTra.LiveStats.Basketball.SharedAggregators.ActionLogs.Models.Shot;
using QuadeTra.LiveStats.DataContracts.Events;

using HeadCoachChallengeModel = QuadeTra.LiveStats.Basketball.SharedAggregators.ActionLogs.Models.HeadCoachChallenge.HeadCoachChallengeModel;

namespace QuadeTra.LiveStats.Basketball.RemoteDataPublisher.Translators;

public sealed partial class MessageTranslator : IMessageTranslator
{
    /// <summary>
    /// The shooter comes first when mapped, so index 0 is the shooter whenever one resolves. An
    /// assister can only follow it.
    /// </summary>
    private static Participant[] MapFreeThrowParticipants(FreeThrowModel freeThrow, ActionLogValue value)
    {
        List<Participant> participants = [];

        var participant = MapActionParticipant(freeThrow, value, ParticipantType.Shooter);
        if (participant is not null)
        {
            participants.Add(participant);
        }

        // A missed free throw never carries an assister, so a miss yields at most the shooter.
        if (freeThrow.Succeeded)
        {
            // The assister is looked up only when NoAssist is explicitly false.
            if (freeThrow.NoAssist == false)
            {
                var assistParticipant = MapActionParticipant(freeThrow.Assist, value, ParticipantType.Assister);
                if (assistParticipant is not null)
                {
                    participants.Add(assistParticipant);
                }
            }
        }

        return participants.ToArray();
    }

    /// <summary>
    /// Re-emits the events of the foul that awarded this free throw, but only when that foul
    /// awarded two throws. Any other free throw produces an empty sequence.
    /// </summary>
    private IEnumerable<BasketballEvent>? MapOneAndOneFoulUpdate(
        FreeThrowModel freeThrow,
        RemoteDataValue value,
        GameValue gameValue)
    {
        // A free throw not linked to a foul ends the iterator with no events.
        if (!freeThrow.CausedByFoulId.HasValue)
        {
            yield break;
        }

        // GetGameAction can give null here. The null-conditional check below then compares null
        // with Two, which is false, so nothing is yielded.
        var foulModel = gameValue.ActionLog.GetGameAction<FoulModel>(freeThrow.CausedByFoulId.Value);

        if (foulModel?.AwardedFreeThrowsCount == AwardedFreeThrows.Two)
        {
            // The whole foul is mapped again from its current model, so its events reflect the log
            // as it stands now.
            foreach (var @event in MapFoul(foulModel, value, gameValue))
            {
                yield return @event;
            }
        }
    }

    /// <summary>
    /// True as soon as one item is the last throw of its set (1 of 1, 2 of 2 or 3 of 3); an empty
    /// list and any other subtype give false.
    /// </summary>
    private static bool ContainsLastFreeThrow(List<FreeThrowModel> freeThrows)
    {
        foreach (var freeThrow in freeThrows)
        {
            // For [Throw1Of2, Throw2Of2] the loop returns true on the second item. For [Throw1Of3,
            // Throw2Of3] it falls through to false.
            if (freeThrow.Subtype is FreeThrowSubtype.Throw1Of1
                                     or FreeThrowSubtype.Throw2Of2
                                     or FreeThrowSubtype.Throw3Of3)
            {
                return true;
            }
        }

        return false;
    }

    /// <summary>
    /// Registered, type-assigned, outcome-assigned, edited and period-time-set messages all rebuild
    /// the full challenge from the action log by GameActionId. Each message therefore yields the
    /// challenge's current state, not only the changed field.
    /// </summary>
    private static IEnumerable<BasketballEvent> Create(HeadCoachChallengeRegisteredEventDto @event, RemoteDataValue e, GameValue gameValue)
        => MapHeadCoachChallenge(@event, gameValue.ActionLog);

    private static IEnumerable<BasketballEvent> Create(HeadCoachChallengeTypeAssignedEventDto @event, RemoteDataValue e, GameValue gameValue)
        => MapHeadCoachChallenge(@event, gameValue.ActionLog);

    private static IEnumerable<BasketballEvent> Create(HeadCoachChallengeOutcomeAssignedEventDto @event, RemoteDataValue e, GameValue gameValue)
        => MapHeadCoachChallenge(@event, gameValue.ActionLog);

    /// <summary>
    /// Insertions go through a separate path that also stamps the event it is inserted before.
    /// </summary>
    private static IEnumerable<BasketballEvent> Create(HeadCoachChallengeInsertedEventDto @event, RemoteDataValue e, GameValue gameValue)
        => MapHeadCoachChallengeInserted(@event, gameValue.ActionLog);

    private static IEnumerable<BasketballEvent> Create(HeadCoachChallengeEditedEventDto @event, RemoteDataValue e, GameValue gameValue)
        => MapHeadCoachChallenge(@event, gameValue.ActionLog);

    private static IEnumerable<BasketballEvent> Create(HeadCoachChallengePeriodTimeSetEventDto @event, RemoteDataValue e, GameValue gameValue)
        => MapHeadCoachChallenge(@event, gameValue.ActionLog);

    /// <summary>
    /// The model lookup here runs when this method is called, not when its result is enumerated,
    /// because this overload is expression-bodied rather than an iterator.
    /// </summary>
    private static IEnumerable<BasketballEvent> MapHeadCoachChallenge(
        GameActionEventDto @event,
        ActionLogValue value)
        => MapHeadCoachChallenge(value.GetGameActionOrThrow<HeadCoachChallengeModel>(@event.GameActionId), value);

    private static IEnumerable<BasketballEvent> MapHeadCoachChallengeInserted(
        HeadCoachChallengeInsertedEventDto @event,
        ActionLogValue value)
    {
        // The challenge is fetched by the event's GameActionId, and its mapped events are then
        // tagged with the insertion target.
        var originalChallenge = value.GetGameActionOrThrow<HeadCoachChallengeModel>(@event.GameActionId);
        foreach (var challenge in MapHeadCoachChallenge(originalChallenge, value))
        {
            // When no supported target resolves, the null-conditional leaves InsertedBeforeEventId
            // null instead of failing.
            var targetAction =
                InsertionTargetResolver.ResolveSupportedInsertionTargetAction(@event, value);
            challenge.InsertedBeforeEventId = targetAction?.ResolveUefId();

            yield return challenge;
        }
    }

    private static IEnumerable<ChallengeEvent> MapHeadCoachChallenge(HeadCoachChallengeModel challenge, ActionLogValue value)
    {
        // MapCompetitor may give null. Competitors then becomes an empty array, while Competitor
        // itself stays null.
        var challengerCompetitor = MapCompetitor(challenge.TeamId, value);
        // A challenge with no recorded person gets no participant.
        var participant = MapActionParticipant(challenge, value, ParticipantType.Participant);

        // Start and end clocks are the same instant. IsCompleted is true exactly when an outcome
        // has been set, so a registered challenge without an outcome reads as open.
        var basicEvent = new ChallengeEvent
        {
            Id = challenge.Id.ToString(),
            EventType = MapEventType<ChallengeEvent>(),
            StartGameClock = challenge.InGameTime.PeriodTime.Time,
            EndGameClock = challenge.InGameTime.PeriodTime.Time,
            Attributes = new ChallengeAttributes
            {
                IsCompleted = challenge.Outcome != null,
                Outcome = MapChallengeOutcome(challenge.Outcome),
                Reason = MapChallengeReason(challenge.SubType),
            },
            Competitor = challengerCompetitor,
            Competitors = challengerCompetitor is null ? [] : [challengerCompetitor],
            Participants = participant is null ? [] : [participant],
            Period = MapPeriod(challenge.InGameTime.Period),
            Audit = MapAuditFields(challenge.Metadata),
        };

        yield return basicEvent;
    }

    /// <summary>
    /// A null outcome stays null, meaning not yet decided. Any value other than the two known ones
    /// becomes Unknown instead of throwing.
    /// </summary>
    private static ChallengeOutcome? MapChallengeOutcome(HeadCoachChallengeOutcome? outcome)
        => outcome switch
        {
            null => null,
            HeadCoachChallengeOutcome.Successful => ChallengeOutcome.Successful,
            HeadCoachChallengeOutcome.Unsuccessful => ChallengeOutcome.Unsuccessful,
            _ => ChallengeOutcome.Unknown,
        };
    /// <summary>
    /// Subtypes are narrowed to the outgoing reasons. For example, GoalTendingOrBasketInterference
    /// becomes GoalTending, null stays null, and unlisted values become Unknown.
    /// </summary>
    private static ChallengeReason? MapChallengeReason(HeadCoachChallengeSubType? subType)
        => subType switch
        {
            null => null,
            HeadCoachChallengeSubType.GameOrShotClock => ChallengeReason.Clock,
            HeadCoachChallengeSubType.TwoPoints => ChallengeReason.TwoPoints,
            HeadCoachChallengeSubType.ThreePoints => ChallengeReason.ThreePoints,
            HeadCoachChallengeSubType.FreeThrowShooter => ChallengeReason.FreeThrowShooter,
            HeadCoachChallengeSubType.OutOfBounds => ChallengeReason.OutOfBounds,
            HeadCoachChallengeSubType.Foul => ChallengeReason.Foul,
            HeadCoachChallengeSubType.GoalTendingOrBasketInterference => ChallengeReason.GoalTending,
            HeadCoachChallengeSubType.InvolvementInActOfViolence => ChallengeReason.Violence,
            _ => ChallengeReason.Unknown,
        };

    /// <summary>
    /// Recovered and edited jump-ball messages both rebuild the jump ball from the log by
    /// GameActionId.
    /// </summary>
    private static IEnumerable<BasketballEvent> Create(JumpBallRecoveredEventDto @event, RemoteDataValue e, GameValue actionLogValue) =>
        MapJumpBall(@event, actionLogValue.ActionLog);

    private static IEnumerable<BasketballEvent> Create(JumpBallEditedEventDto @event, RemoteDataValue e, GameValue actionLogValue) =>
        MapJumpBall(@event, actionLogValue.ActionLog);

    private static IEnumerable<BasketballEvent> MapJumpBall(GameActionEventDto @event, ActionLogValue value)
    {
        // The property pattern drops a null result. A jump ball with no winner yet therefore
        // yields an empty sequence.
        if (MapJumpBall(value.GetGameActionOrThrow<InitialJumpBallModel>(@event.GameActionId), value) is { } jumpBall)
        {
            yield return jumpBall;
        }
    }

    private static JumpBallEvent? MapJumpBall(InitialJumpBallModel jumpBall, ActionLogValue value)
    {
        // Without a Won side there is no event. The clock, period and audit below all come from
        // the winning side, not from the jump ball record itself.
        if (jumpBall.Won is not { } wonResult) return null;
        
        // The competitor is the team of the winning side.
        var competitor = MapActionCompetitor(wonResult, value);

        return new JumpBallEvent
        {
            Id = jumpBall.Id.ToString(),
            EventType = MapEventType<JumpBallEvent>(),
            StartGameClock = wonResult.InGameTime.PeriodTime.Time,
            EndGameClock = wonResult.InGameTime.PeriodTime.Time,
            Attributes = new JumpBallAttributes
            {
                IsCompleted = true,
            },
            Competitor = competitor,
            Competitors = competitor == null ? [] : [competitor],
            Participants = MapJumpBallParticipants(jumpBall, value),
            Period = MapPeriod(wonResult.InGameTime.Period),
            Audit = MapAuditFields(wonResult.Metadata),
        };
    }

    /// <summary>
    /// The winner is listed first and the loser second. A side is included only when it has a
    /// Player and maps to a participant, so the array holds zero to two entries.
    /// </summary>
    private static Participant[] MapJumpBallParticipants(InitialJumpBallModel jumpBall, ActionLogValue value)
    {
        List<Participant> participants = [];
        // The null-conditional covers both a missing side and a side recorded without a player.
        if (jumpBall.Won?.Player is not null)
        {
            var participant = MapActionParticipant(jumpBall.Won, value, ParticipantType.WonBy);
            if (participant != null) participants.Add(participant);
        }
        if (jumpBall.Lost?.Player is not null)
        {
            var participant = MapActionParticipant(jumpBall.Lost, value, ParticipantType.LostBy);
            if (participant != null) participants.Add(participant);
        }

        return [..participants];
    }

    /// <summary>
    /// Starting-five messages emit one lineup event for each team id in _bothTeams. A team-players
    /// update emits one event for its own team only.
    /// </summary>
    private static IEnumerable<BasketballEvent> Create(StartingFiveUpdatedEventDto @event, RemoteDataValue e, GameValue actionLogValue) =>
        MapLineup(@event, actionLogValue, _bothTeams);

    private static IEnumerable<BasketballEvent> Create(StartingFiveEditedEventDto @event, RemoteDataValue e, GameValue actionLogValue) =>
        MapLineup(@event, actionLogValue, _bothTeams);

    private static IEnumerable<BasketballEvent> Create(TeamPlayersUpdatedEventDtoV2 @event, RemoteDataValue e, GameValue actionLogValue) =>
        MapLineup(@event, actionLogValue, @event.TeamId);

    /// <summary>
    /// One LineupEvent is yielded per team id, in the order given. An empty array yields nothing.
    /// </summary>
    private static IEnumerable<BasketballEvent> MapLineup(
        EventDto @event,
        GameValue value,
        params TeamIdDto[] teamsIds)
    {
        foreach (var teamId in teamsIds)
        {
            // The team's Players list supplies the lineup to map.
            var playersAction = value.ActionLog.GetTeam(teamId);

            yield return MapLineup(@event, teamId, playersAction.Players, value);
        }
    }

    /// <summary>
    /// The Id is a fresh GUID on every call, so enumerating the sequence twice gives different ids
    /// for the same lineup. The clock and period come from the current game state, and the audit
    /// fields come from the incoming event rather than from an action.
    /// </summary>
    private static LineupEvent MapLineup(EventDto @event, TeamIdDto teamId, List<PlayerModel> players, GameValue value)
    {
        var competitor = MapCompetitor(teamId, value.ActionLog);
        var participants = MapLineupParticipants(players, value.ActionLog);

        return new LineupEvent
        {
            Id = Guid.NewGuid().ToString(),
            EventType = MapEventType<LineupEvent>(),
            StartGameClock = value.GameState.GameClock.RemainingTime,
            EndGameClock = value.GameState.GameClock.RemainingTime,
            Attributes = new LineupAttributes
            {
                IsCompleted = true,
            },
            Competitor = competitor,
            Competitors = competitor == null ? [] : [competitor],
            Participants = participants,
            Period = MapCurrentPeriod(value.GameState),
            Audit = MapAuditFields(Metadata.FromRegisteredEvent(@event))
        };
    }

    /// <summary>
    /// Players keep their input order, marked Starter or Bench from IsStarter. Players that map to
    /// null are skipped, so the result can be shorter than the input list.
    /// </summary>
    private static Participant[] MapLineupParticipants(List<PlayerModel> lineupPlayers, ActionLogValue value)
    {
        var participants = new List<Participant>(lineupPlayers.Count);

        foreach (var lineupPlayer in lineupPlayers)
        {
            var participant = MapActionParticipant(
                lineupPlayer,
                value,
                lineupPlayer.IsStarter ? ParticipantType.Starter : ParticipantType.Bench);

            if (participant is not null)
            {
                participants.Add(participant);
            }
        }

        return [.. participants];

    }
}
