/*
 * Turns foul-related game events into outgoing basketball events. Each Create overload finds the
 * affected FoulModel in the game's action log, either by the event's own action id or, for foul-on
 * events, through the foul-on action's parent. Every path ends in MapFoul, which yields one
 * FoulEvent and then an ejection when MapEjection returns one. For inserted fouls, each yielded
 * item is also tagged with the action it was inserted before. Qualifiers come from the foul's
 * subtype, its compensation flag and its free-throw award, plus a check of the player's whole foul
 * history through the foul tracker.
 */
using System.Collections.Generic;
using System.Linq;
using QuadeTra.LiveStats.Basketball.Aggregators.Common.FoulTracking;
using QuadeTra.LiveStats.Basketball.DataContracts;
using QuadeTra.LiveStats.Basketball.DataContracts.Events;
using QuadeTra.LiveStats.Basketball.DataContracts.Events.Fouls;
using QuadeTra.LiveStats.Basketball.RemoteDataPublisher.Extensions;
using QuadeTra.LiveStats.Basketball.SharedAggregators;
using QuadeTra.LiveStats.Basketball.SharedAggregators.ActionLogs.Extensions;
using QuadeTra.LiveStats.Basketball.SharedAggregators.ActionLogs.Models.Common.ActionBase;
using QuadeTra.LiveStats.Basketball.SharedAggregators.ActionLogs.Models.Foul;
using QuadeTra.LiveStats.Basketball.SharedAggregators.ActionLogs.Models.Shot;
using MatchState.Platform.Ingestion.Contracts.Basketball;
using MatchState.Platform.Ingestion.Contracts.Basketball.Common;
using MatchState.Platform.Ingestion.Contracts.Basketball.Ejections;
using MatchState.Platform.Ingestion.Contracts.Basketball.Fouls;

namespace QuadeTra.LiveStats.Basketball.RemoteDataPublisher.Translators
{
    public sealed partial class MessageTranslator : IMessageTranslator
    {
        /// <summary>
        /// The event carries the foul's own action id, so the foul is read from the log directly
        /// and translated in full.
        /// </summary>
        private IEnumerable<BasketballEvent> Create(FoulTypeAssignedEventDto @event, RemoteDataValue value, GameValue gameValue)
        {
            return MapFoul(@event, value, gameValue);
        }

        /// <summary>
        /// Same output as a plain foul, with the insertion position added to each item.
        /// </summary>
        private IEnumerable<BasketballEvent> Create(FoulInsertedEventDto @event, RemoteDataValue value, GameValue gameValue)
        {
            return MapFoulInserted(@event, value, gameValue);
        }

        /// <summary>
        /// Editing the fouled player changes the foul-on child action, so the parent foul is
        /// rebuilt and its whole FoulEvent is sent again.
        /// </summary>
        private IEnumerable<BasketballEvent> Create(FoulOnEditedEventDto @event, RemoteDataValue value, GameValue gameValue)
        {
            return MapFoulOn(@event, value, gameValue);
        }

        private IEnumerable<BasketballEvent> Create(FoulOnRegisteredEventDto @event, RemoteDataValue value, GameValue gameValue)
        {
            return MapFoulOn(@event, value, gameValue);
        }

        /// <summary>
        /// The foul is rebuilt after NoFoulOn is registered, so HasFoulOn and the FoulOn
        /// participant follow the new flag.
        /// </summary>
        private IEnumerable<BasketballEvent> Create(NoFoulOnRegisteredEventDto @event, RemoteDataValue value, GameValue gameValue)
        {
            return MapFoul(@event, value, gameValue);
        }

        /// <summary>
        /// This method returns instead of yielding, so the log lookup runs when it is called, not
        /// when the result is enumerated.
        /// </summary>
        private IEnumerable<BasketballEvent> MapFoul(GameActionEventDto @event, RemoteDataValue remoteDataValue, GameValue gameValue)
        {
            var foul = gameValue.ActionLog.GetGameActionOrThrow<FoulModel>(@event.GameActionId);

            return MapFoul(foul, remoteDataValue, gameValue);
        }

        /// <summary>
        /// This method yields, so the log lookup and insertion-target resolution run only when the
        /// caller enumerates the result.
        /// </summary>
        private IEnumerable<BasketballEvent> MapFoulInserted(FoulInsertedEventDto @event, RemoteDataValue remoteDataValue, GameValue gameValue)
        {
            var insertedFoul = gameValue.ActionLog.GetGameActionOrThrow<FoulModel>(@event.GameActionId);

            foreach (var item in MapFoul(insertedFoul, remoteDataValue, gameValue))
            {
                // This runs for each yielded item, so the FoulEvent and any ejection get the same
                // insertion target. When no supported target is found, InsertedBeforeEventId is
                // left null.
                var supportedInsertionTargetAction = InsertionTargetResolver.ResolveSupportedInsertionTargetAction(@event, gameValue.ActionLog);
                item.InsertedBeforeEventId = supportedInsertionTargetAction?.ResolveUefId();
                yield return item;
            }
        }

        private IEnumerable<BasketballEvent> MapFoulOn(GameActionEventDto @event, RemoteDataValue remoteDataValue, GameValue gameValue)
        {
            var foulOn = gameValue.ActionLog.GetGameActionOrThrow<FoulOnModel>(@event.GameActionId);

            return MapFoulOn(foulOn, remoteDataValue, gameValue);
        }

        /// <summary>
        /// A foul-on action is a child of the foul, and its ParentId points at the FoulModel that
        /// owns the full foul data.
        /// </summary>
        private IEnumerable<BasketballEvent> MapFoulOn(FoulOnModel foulOn, RemoteDataValue remoteDataValue, GameValue gameValue)
        {
            var foul = gameValue.ActionLog.GetGameActionOrThrow<FoulModel>(foulOn.ParentId);

            return MapFoul(foul, remoteDataValue, gameValue);
        }

        private IEnumerable<BasketballEvent> MapFoul(FoulModel foul, RemoteDataValue value, GameValue gameValue)
        {
            // The competitor can be null. Competitors then becomes an empty array rather than
            // null.
            var competitor = MapActionCompetitor(foul, gameValue.ActionLog);

            // Start and end clock are the same period time, so the foul has no duration.
            // IsCompleted turns true only once an awarded free-throw count is set on the foul.
            // Before that, the same foul is sent with IsCompleted false.
            yield return new FoulEvent
            {
                Id = foul.ResolveUefId(),
                EventType = MapEventType<FoulEvent>(),
                StartGameClock = foul.InGameTime.PeriodTime.Time,
                EndGameClock = foul.InGameTime.PeriodTime.Time,
                Attributes = new FoulAttributes
                {
                    Type = MapFoulType(foul.Subtype),
                    FreeThrowsAwarded = MapAwardedFreeThrowsCount(foul, gameValue.ActionLog),
                    IsCompleted = foul.AwardedFreeThrowsCount.HasValue,
                    HasFoulOn = !foul.NoFoulOn,
                    Qualifiers = MapQualifiers(foul, gameValue)
                },
                Competitor = competitor,
                Competitors = competitor == null
                    ? []
                    : [competitor],
                Participants = MapFoulParticipants(foul, gameValue.ActionLog),
                Period = MapPeriod(foul.InGameTime.Period),
                Audit = MapAuditFields(foul.Metadata)
            };

            // The ejection, if any, is yielded after the foul, so consumers see the foul before
            // the ejection it caused.
            var ejection = MapEjection(foul, value, gameValue);
            if (ejection is not null)
            {
                yield return ejection;
            }
        }

        /// <summary>
        /// The fouling player goes first as FoulBy, then the fouled player as FoulOn. Either is skipped if it is absent or can't be mapped.
        /// </summary>
        private static Participant[] MapFoulParticipants(FoulModel foul, SharedAggregators.ActionLogs.ActionLogValue actionLogValue)
        {
            // If both people are missing or cannot be mapped, the result is an empty array, not
            // null.
            var participants = new List<Participant>();

            if (foul.Player is not null)
            {
                var playerParticipant = MapActionParticipant(foul, actionLogValue, ParticipantType.FoulBy);
                if (playerParticipant is not null)
                {
                    participants.Add(playerParticipant);
                }
            }

            // The fouled player is tried whenever NoFoulOn is false, whether or not a FoulOn value
            // has been set yet.
            if (foul.NoFoulOn is false)
            {
                var foulOnParticipant = MapActionParticipant(foul.FoulOn, actionLogValue, ParticipantType.FoulOn);
                if (foulOnParticipant is not null)
                {
                    participants.Add(foulOnParticipant);
                }
            }

            return [.. participants];
        }

        /// <summary>
        /// Each switch below checks the subtype on its own, so one subtype can pick up several
        /// qualifiers. For example, ClassBCoachTechnical adds both ClassB and Coach. The order of
        /// the switches fixes the order of the qualifiers in the output.
        /// </summary>
        private FoulQualifier[] MapQualifiers(FoulModel foul, GameValue gameValue)
        {
            // Order of output: CancelledFreeThrows first, then the subtype groups, then OneAndOne,
            // and GameDisqualification last. A subtype that matches no case adds nothing from the
            // switches.
            var qualifiers = new List<FoulQualifier>();

            // A compensated foul cancels its free throws; this depends only on the flag, not the
            // subtype, so it can be combined with any of the subtype qualifiers below.
            if (foul.IsCompensated)
            {
                qualifiers.Add(FoulQualifier.CancelledFreeThrows);
            }

            // This group says whether the foul came on a shot. Compound subtypes such as
            // FlagrantShooting and DisruptiveShooting also match in the last group, so
            // FlagrantShooting yields Shooting and then Flagrant.
            switch (foul.Subtype)
            {
                case ActionSubtypeDto.Shooting:
                case ActionSubtypeDto.UnsportsmanlikeShooting:
                case ActionSubtypeDto.DisqualifyingShooting:
                case ActionSubtypeDto.FlagrantShooting:
                case ActionSubtypeDto.DisruptiveShooting:
                    qualifiers.Add(FoulQualifier.Shooting);
                    break;

                case ActionSubtypeDto.NonShooting:
                    qualifiers.Add(FoulQualifier.NonShooting);
                    break;

                case ActionSubtypeDto.Offensive:
                    qualifiers.Add(FoulQualifier.Offensive);
                    break;

                case ActionSubtypeDto.LooseBall:
                    qualifiers.Add(FoulQualifier.LooseBall);
                    break;
            }

            // This group covers technical class and double fouls. DoubleCoachTechnical, for
            // example, gets Double here and Coach in the next switch.
            switch (foul.Subtype)
            {
                case ActionSubtypeDto.ClassATechnical:
                case ActionSubtypeDto.ClassACoachTechnical:
                case ActionSubtypeDto.ClassABenchTechnical:
                    qualifiers.Add(FoulQualifier.ClassA);
                    break;

                case ActionSubtypeDto.ClassBTechnical:
                case ActionSubtypeDto.ClassBCoachTechnical:
                case ActionSubtypeDto.ClassBBenchTechnical:
                    qualifiers.Add(FoulQualifier.ClassB);
                    break;

                case ActionSubtypeDto.DoublePersonal:
                case ActionSubtypeDto.DoubleTechnical:
                case ActionSubtypeDto.DoubleCoachTechnical:
                case ActionSubtypeDto.DoubleBenchTechnical:
                    qualifiers.Add(FoulQualifier.Double);
                    break;
            }

            // This group says who committed a technical: the bench or the coach.
            // CoachTechnicalCategory1 gets Coach here and Category1 in the last switch.
            switch (foul.Subtype)
            {
                case ActionSubtypeDto.BenchTechnical:
                case ActionSubtypeDto.BenchTechnicalCategory1:
                case ActionSubtypeDto.ClassABenchTechnical:
                case ActionSubtypeDto.ClassBBenchTechnical:
                case ActionSubtypeDto.DoubleBenchTechnical:
                    qualifiers.Add(FoulQualifier.Bench);
                    break;

                case ActionSubtypeDto.CoachTechnical:
                case ActionSubtypeDto.CoachTechnicalCategory1:
                case ActionSubtypeDto.CoachDisqualifying:
                case ActionSubtypeDto.ClassACoachTechnical:
                case ActionSubtypeDto.ClassBCoachTechnical:
                case ActionSubtypeDto.DoubleCoachTechnical:
                case ActionSubtypeDto.DirectCoachTechnical:
                case ActionSubtypeDto.IndirectCoachTechnical:
                    qualifiers.Add(FoulQualifier.Coach);
                    break;
            }

            // This group covers the specific kind of technical. DirectCoachTechnical and
            // IndirectCoachTechnical already got Coach in the previous switch, so each ends up
            // with two qualifiers.
            switch (foul.Subtype)
            {
                case ActionSubtypeDto.DirectCoachTechnical:
                    qualifiers.Add(FoulQualifier.Direct);
                    break;

                case ActionSubtypeDto.IndirectCoachTechnical:
                    qualifiers.Add(FoulQualifier.Indirect);
                    break;

                case ActionSubtypeDto.AdministrativeTechnical:
                    qualifiers.Add(FoulQualifier.Administrative);
                    break;

                case ActionSubtypeDto.ContactDeadBallTechnical:
                    qualifiers.Add(FoulQualifier.ContactDeadBall);
                    break;

                case ActionSubtypeDto.TechnicalLifting:
                    qualifiers.Add(FoulQualifier.Lifting);
                    break;

                case ActionSubtypeDto.DelayHuddlesBenchTechnical:
                case ActionSubtypeDto.DelayCourtNotReadyBenchTechnical:
                case ActionSubtypeDto.DelayBoundaryPlaneBenchTechnical:
                case ActionSubtypeDto.DelayInterferingWithBallBenchTechnical:
                case ActionSubtypeDto.FakingBeingFouledBenchTechnical:
                case ActionSubtypeDto.ExcessiveTimeoutTechnical:
                case ActionSubtypeDto.TooManyPlayersParticipatingTechnical:
                    qualifiers.Add(FoulQualifier.Delay);
                    break;

                case ActionSubtypeDto.Fighting:
                case ActionSubtypeDto.FightingActiveInvolvement:
                case ActionSubtypeDto.FightingLeavingBenchArea:
                    qualifiers.Add(FoulQualifier.Fighting);
                    break;
            }

            // This group covers severity categories. Category1 is shared by player, bench and
            // coach technicals, while Category2 comes only from TechnicalCategory2.
            switch (foul.Subtype)
            {
                case ActionSubtypeDto.TechnicalCategory1:
                case ActionSubtypeDto.BenchTechnicalCategory1:
                case ActionSubtypeDto.CoachTechnicalCategory1:
                    qualifiers.Add(FoulQualifier.Category1);
                    break;

                case ActionSubtypeDto.TechnicalCategory2:
                    qualifiers.Add(FoulQualifier.Category2);
                    break;

                case ActionSubtypeDto.Flagrant:
                case ActionSubtypeDto.FlagrantShooting:
                case ActionSubtypeDto.Flagrant1:
                case ActionSubtypeDto.Flagrant2:
                case ActionSubtypeDto.Flagrant2Technical:
                    qualifiers.Add(FoulQualifier.Flagrant);
                    break;

                case ActionSubtypeDto.Disruptive:
                case ActionSubtypeDto.DisruptiveShooting:
                    qualifiers.Add(FoulQualifier.Disruptive);
                    break;
            }

            // A foul awarded as one-and-one gets OneAndOne whatever its subtype.
            if (foul.AwardedFreeThrowsCount == AwardedFreeThrows.OneAndOne)
            {
                qualifiers.Add(FoulQualifier.OneAndOne);
            }

            // Disqualification depends on the player's earlier fouls in the log, not on this foul
            // alone, so it is checked separately and added last.
            var gameDisqualificationQualifier = MapGameDisqualificationQualifier(foul, gameValue);
            if (gameDisqualificationQualifier is not null)
            {
                qualifiers.Add(gameDisqualificationQualifier.Value);
            }

            // Copies the list into an array. With no matches the array is empty, never null.
            return [.. qualifiers];
        }

        /// <summary>
        /// Returns GameDisqualification only when the foul tracker names this exact foul as the one
        /// that disqualified the player; otherwise it returns null.
        /// </summary>
        private FoulQualifier? MapGameDisqualificationQualifier(FoulModel foul, GameValue gameValue)
        {
            // playerId is nullable because Player may be null. A foul with no player, such as a
            // bench or coach technical with no player set, can never get this qualifier.
            var playerId = foul.Player?.Id.LiveStatsId;

            // Returning default from a nullable enum method yields null, which MapQualifiers reads
            // as no qualifier.
            if (!playerId.HasValue)
            {
                return default;
            }

            // The player's fouls are converted to the tracker's model as for the ejection check;
            // the period carries the game's period length so the tracker can place fouls in time.
            var playerFouls = gameValue.ActionLog
                .GetGameActions<FoulModel>(x => x.Player?.Id.LiveStatsId == playerId)
                .Select(x => new Foul
                {
                    FixtureId = gameValue.FixtureId,
                    Id = x.Id,
                    TeamId = x.TeamId,
                    PersonReference = PersonReference.FromPlayer(x.Player?.Id.LiveStatsId),
                    Type = x.Subtype,
                    Period = new(
                        x.InGameTime.Period.Number,
                        gameValue.GameSetup.GameRules.PeriodLength,
                        x.InGameTime.Period.IsOvertime),
                    IsCompensation = x.IsCompensated,
                    FreeThrowsAwarded = x.AwardedFreeThrowsCount.ToInteger()
                })
                .ToArray();

            // The tracker gets every foul by this player that is in the action log, so whether a
            // player is disqualified depends on the whole foul history, not on this foul by
            // itself.
            var result = _foulTracker.FindDisqualificationResult(gameValue.FixtureId, playerId.Value, playerFouls);

            // All three must hold. If a player's third foul caused the disqualification, the
            // tracker's FoulId points at that foul, so remapping their first or second foul adds
            // nothing. The notation must also carry the GameDisqualification flag; other notations
            // on a disqualifying foul do not qualify.
            if ((result.FoulId == foul.Id) && result.IsDisqualified && result.Notation.HasFlag(Rulesets.Rules.Actions.Fouls.FoulNotation.GameDisqualification))
            {
                return FoulQualifier.GameDisqualification;
            }

            return default;
        }
    }
}
