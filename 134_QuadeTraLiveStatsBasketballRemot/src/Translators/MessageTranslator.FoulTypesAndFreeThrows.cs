/*
 * Turns free-throw actions from the live-stats feed into outgoing FreeThrowEvent messages, and
 * maps foul subtypes and awarded free-throw counts for foul translation. Each Create overload
 * looks the free throw up in the game's action log by GameActionId and passes it to the shared
 * MapFreeThrow. That method first yields the updates for the foul that caused the throw, then one
 * or more free-throw events. Whether a throw is reported as completed depends on its edit or
 * delete metadata and on whether its set already holds the last throw. Inserted free throws also
 * get an InsertedBeforeEventId.
 */
using MatchState.Platform.Ingestion.Contracts.Basketball;
using MatchState.Platform.Ingestion.Contracts.Basketball.Common;
using MatchState.Platform.Ingestion.Contracts.Basketball.FreeThrows;
using MatchState.Platform.Ingestion.Contracts.Basketball.Fouls;
using MatchState.Platform.Ingestion.Contracts.Basketball.Rebounds;
using MatchState.Platform.Ingestion.Contracts.Basketball.Timeouts;
using Microsoft.Extensions.Options;
using QuadeTra.LiveStats.Basketball.DataContracts;
using QuadeTra.LiveStats.Basketball.DataContracts.Events;
using QuadeTra.LiveStats.Basketball.DataContracts.Events.Shots;
using QuadeTra.LiveStats.Basketball.RemoteDataPublisher.Extensions;
using QuadeTra.LiveStats.Basketball.Rulesets;
using QuadeTra.LiveStats.Basketball.SharedAggregators;
using QuadeTra.LiveStats.Basketball.SharedAggregators.ActionLogs;
using QuadeTra.LiveStats.Basketball.SharedAggregators.ActionLogs.Models.Common;
using QuadeTra.LiveStats.Basketball.SharedAggregators.ActionLogs.Models.Common.ActionBase;
using QuadeTra.LiveStats.Basketball.SharedAggregators.ActionLogs.Models.Foul;
using QuadeTra.LiveStats.Basketball.SharedAggregators.ActionLogs.Extensions;
using QuadeTra.LiveStats.Basketball.SharedAggregators.ActionLogs.Models.Shot;

namespace QuadeTra.LiveStats.Basketball.RemoteDataPublisher.Translators;

public sealed partial class MessageTranslator : IMessageTranslator
{
    /// <summary>
    /// None maps to null, meaning no category. Subtypes not listed here map to Unknown. The
    /// technical family (class A/B, double, administrative, delay and bench/coach technicals) maps to
    /// Technical; flagrant 2 and fighting fouls map to Disqualifying.
    /// </summary>
    private static FoulType? MapFoulType(ActionSubtypeDto type)
    {
        return type switch
        {
            ActionSubtypeDto.None => null,

            //Foul Types
            ActionSubtypeDto.BenchTechnical => FoulType.Technical,
            ActionSubtypeDto.CoachTechnical => FoulType.Technical,
            ActionSubtypeDto.Technical => FoulType.Technical,
            ActionSubtypeDto.TechnicalLifting => FoulType.Technical,
            ActionSubtypeDto.BenchTechnicalCategory1 => FoulType.Technical,
            ActionSubtypeDto.CoachTechnicalCategory1 => FoulType.Technical,
            ActionSubtypeDto.TechnicalCategory1 => FoulType.Technical,
            ActionSubtypeDto.TechnicalCategory2 => FoulType.Technical,
            ActionSubtypeDto.ClassATechnical => FoulType.Technical,
            ActionSubtypeDto.ClassACoachTechnical => FoulType.Technical,
            ActionSubtypeDto.ClassABenchTechnical => FoulType.Technical,
            ActionSubtypeDto.ClassBTechnical => FoulType.Technical,
            ActionSubtypeDto.ClassBCoachTechnical => FoulType.Technical,
            ActionSubtypeDto.ClassBBenchTechnical => FoulType.Technical,
            ActionSubtypeDto.AdministrativeTechnical => FoulType.Technical,
            ActionSubtypeDto.DoubleTechnical => FoulType.Technical,
            ActionSubtypeDto.DoubleCoachTechnical => FoulType.Technical,
            ActionSubtypeDto.DoubleBenchTechnical => FoulType.Technical,
            ActionSubtypeDto.ContactDeadBallTechnical => FoulType.Technical,
            ActionSubtypeDto.IndirectCoachTechnical => FoulType.Technical,
            ActionSubtypeDto.DirectCoachTechnical => FoulType.Technical,
            ActionSubtypeDto.PlayerTechnical => FoulType.Technical,
            ActionSubtypeDto.DelayHuddlesBenchTechnical => FoulType.Technical,
            ActionSubtypeDto.DelayCourtNotReadyBenchTechnical => FoulType.Technical,
            ActionSubtypeDto.DelayBoundaryPlaneBenchTechnical => FoulType.Technical,
            ActionSubtypeDto.DelayInterferingWithBallBenchTechnical => FoulType.Technical,
            ActionSubtypeDto.FakingBeingFouledBenchTechnical => FoulType.Technical,
            ActionSubtypeDto.ExcessiveTimeoutTechnical => FoulType.Technical,
            ActionSubtypeDto.TooManyPlayersParticipatingTechnical => FoulType.Technical,
            ActionSubtypeDto.Personal => FoulType.Personal,
            ActionSubtypeDto.Shooting => FoulType.Personal,
            ActionSubtypeDto.NonShooting => FoulType.Personal,
            ActionSubtypeDto.Offensive => FoulType.Personal,
            ActionSubtypeDto.LooseBall => FoulType.Personal,
            ActionSubtypeDto.DoublePersonal => FoulType.Personal,
            ActionSubtypeDto.TransparentFoul => FoulType.Personal,
            ActionSubtypeDto.Unsportsmanlike => FoulType.Unsportsmanlike,
            ActionSubtypeDto.UnsportsmanlikeShooting => FoulType.Unsportsmanlike,
            ActionSubtypeDto.Flagrant1 => FoulType.Unsportsmanlike,
            ActionSubtypeDto.Flagrant => FoulType.Unsportsmanlike,
            ActionSubtypeDto.FlagrantShooting => FoulType.Unsportsmanlike,
            ActionSubtypeDto.Disruptive => FoulType.Unsportsmanlike,
            ActionSubtypeDto.DisruptiveShooting => FoulType.Unsportsmanlike,
            ActionSubtypeDto.Intentional => FoulType.Intentional,
            ActionSubtypeDto.ThrowIn => FoulType.ThrowIn,

            //Disqualifications
            ActionSubtypeDto.Disqualifying => FoulType.Disqualifying,
            ActionSubtypeDto.DisqualifyingShooting => FoulType.Disqualifying,
            ActionSubtypeDto.CoachDisqualifying => FoulType.Disqualifying,
            ActionSubtypeDto.Flagrant2 => FoulType.Disqualifying,
            ActionSubtypeDto.Flagrant2Technical => FoulType.Disqualifying,
            ActionSubtypeDto.Fighting => FoulType.Disqualifying,
            ActionSubtypeDto.FightingActiveInvolvement => FoulType.Disqualifying,
            ActionSubtypeDto.FightingLeavingBenchArea => FoulType.Disqualifying,

            _ => FoulType.Unknown,
        };
    }

    /// <summary>
    /// A one-and-one award is not mapped directly; its count follows the outcome of the first shot,
    /// and every other award value is converted as is.
    /// </summary>
    private static int? MapAwardedFreeThrowsCount(FoulModel foul, ActionLogValue actionLogValue)
    {
        //MSD - bug 73115: public API count logic for and-1 situations is different than Engine's
        if (foul.AwardedFreeThrowsCount == AwardedFreeThrows.OneAndOne)
        {
            // Takes the first free throw the log returns whose CausedByFoulId is this foul; later
            // throws for the same foul are ignored.
            var freeThrow = actionLogValue
                .GetGameActions<FreeThrowModel>(freeThrow => freeThrow.CausedByFoulId == foul.Id)
                .FirstOrDefault();
            // Returns 2 when that throw was made, since the second shot is then earned. Returns 1
            // when it was missed or no throw has been logged yet.
            return freeThrow is not null && freeThrow.Succeeded ? 2 : 1;
        }

        return foul.AwardedFreeThrowsCount.ToNullableInteger();
    }

    /// <summary>
    /// Registered, edited and result-updated events all go through the same MapFreeThrow path; only
    /// inserted events add the insertion target.
    /// </summary>
    private IEnumerable<BasketballEvent> Create(FreeThrowRegisteredEventDto @event, RemoteDataValue value, GameValue gameValue)
    {
        return MapFreeThrow(@event, value, gameValue);
    }

    private IEnumerable<BasketballEvent> Create(FreeThrowEditedEventDto @event, RemoteDataValue value, GameValue gameValue)
    {
        return MapFreeThrow(@event, value, gameValue);
    }

    private IEnumerable<BasketballEvent> Create(FreeThrowResultUpdatedEventDto @event, RemoteDataValue value, GameValue gameValue)
    {
        return MapFreeThrow(@event, value, gameValue);
    }

    private IEnumerable<BasketballEvent> Create(FreeThrowInsertedEventDto @event, RemoteDataValue value, GameValue gameValue)
    {
        return MapFreeThrowInserted(@event, value, gameValue);
    }

    private IEnumerable<BasketballEvent> MapFreeThrow(GameActionEventDto @event, RemoteDataValue value, GameValue gameValue)
    {
        // Only the GameActionId comes from the event; every emitted field is read from the model
        // stored in the action log.
        var freeThrow = gameValue.ActionLog.GetGameActionOrThrow<FreeThrowModel>(@event.GameActionId);
        return MapFreeThrow(freeThrow, value, gameValue);
    }

    private IEnumerable<BasketballEvent> MapFreeThrowInserted(FreeThrowInsertedEventDto @event, RemoteDataValue value, GameValue gameValue)
    {
        var freeThrow = gameValue.ActionLog.GetGameActionOrThrow<FreeThrowModel>(@event.GameActionId);

        foreach (var result in MapFreeThrow(freeThrow, value, gameValue))
        {
            // The target is resolved again for every yielded result, so the foul updates and all
            // free-throw events get the same InsertedBeforeEventId. It stays null when no
            // supported target action is found.
            result.InsertedBeforeEventId = InsertionTargetResolver
                .ResolveSupportedInsertionTargetAction(@event, gameValue.ActionLog)
                ?.ResolveUefId();
            yield return result;
        }
    }

    /// <summary>
    /// The foul updates always come first. After them, the free-throw events are chosen by one of
    /// three cases. For example, with a two-shot set, registering the first shot yields only that
    /// shot with isCompleted false. Registering the second shot yields both shots with isCompleted
    /// true.
    /// </summary>
    private IEnumerable<BasketballEvent> MapFreeThrow(FreeThrowModel freeThrow, RemoteDataValue value, GameValue gameValue)
    {
        //Every time the free throw is updated we need to update the foul that caused it
        foreach (var bEvent in MapOneAndOneFoulUpdate(freeThrow, value, gameValue))
        {
            yield return bEvent;
        }

        //We should not update the set for past free throws as soon as a new shot is processed
        if (freeThrow.Metadata.EditedUtc.HasValue || freeThrow.Metadata.DeletedUtc.HasValue)
        {
            yield return MapFreeThrow(freeThrow, gameValue.ActionLog, true);
            yield break;
        }

        // SetId groups the throws awarded together; the result includes the current throw, because
        // it is already in the log.
        var thrownFreeThrows = gameValue.ActionLog.GetGameActions<FreeThrowModel>(x => x.SetId == freeThrow.SetId);

        if (!ContainsLastFreeThrow(thrownFreeThrows))
        {
            // The set is still open, so only the current throw is sent, marked as not completed.
            yield return MapFreeThrow(freeThrow, gameValue.ActionLog, false);
            yield break;
        }

        //we should generate event for mapping also all previous free throws
        foreach (var throwItem in thrownFreeThrows)
        {
            // Once the set is finished, every throw in it is sent again with isCompleted true,
            // including throws first sent as not completed.
            yield return MapFreeThrow(throwItem, gameValue.ActionLog, true);
        }
    }

    private static FreeThrowEvent MapFreeThrow(FreeThrowModel freeThrow, ActionLogValue actionLogValue, bool isCompleted)
    {
        // The competitor is resolved once and reused: Competitor holds it directly, and
        // Competitors wraps it.
        var actionCompetitor = MapActionCompetitor(freeThrow, actionLogValue);

        var message = new FreeThrowEvent
        {
            Id = freeThrow.ResolveUefId(),
            EventType = MapEventType<FreeThrowEvent>(),
            StartGameClock = freeThrow.InGameTime.PeriodTime.Time,
            EndGameClock = freeThrow.InGameTime.PeriodTime.Time,
            Attributes = new()
            {
                Points = freeThrow.Points,
                IsSuccessful = freeThrow.Succeeded,
                AttemptSequence = freeThrow.SequenceNumber,
                FoulId = freeThrow.CausedByFoulId?.ToString(),
                IsCompleted = isCompleted,
                HasAssister = isCompleted ? freeThrow.NoAssist.HasValue && !freeThrow.NoAssist.Value : !freeThrow.NoAssist,
                Qualifiers = MapQualifiers(freeThrow)
            },
            Competitor = actionCompetitor,
            Competitors = actionCompetitor is null ? [] : [actionCompetitor],
            Participants = MapFreeThrowParticipants(freeThrow, actionLogValue),
            Period = MapPeriod(freeThrow.InGameTime.Period),
            Audit = MapAuditFields(freeThrow.Metadata)
        };

        return message;
    }

    /// <summary>
    /// Flags are added in a fixed order: second chance, fast break, from turnover. A throw with
    /// none of them gets an empty array.
    /// </summary>
    private static FreeThrowQualifier[] MapQualifiers(FreeThrowModel freeThrow)
    {
        var qualifiers = new List<FreeThrowQualifier>();

        if (freeThrow.SecondChancePoints)
        {
            qualifiers.Add(FreeThrowQualifier.SecondChance);
        }

        if (freeThrow.IsFastBreak)
        {
            qualifiers.Add(FreeThrowQualifier.FastBreak);
        }

        if (freeThrow.PointsFromTurnover)
        {
            qualifiers.Add(FreeThrowQualifier.FromTurnover);
        }

        return qualifiers.ToArray();
    }
}
