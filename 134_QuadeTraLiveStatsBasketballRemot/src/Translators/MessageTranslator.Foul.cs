using System.Collections.Generic;
using System.Linq;
using QuadeTra.LiveStats.Basketball.Aggregators.Common.FoulTracking;
using QuadeTra.LiveStats.Basketball.DataContracts;
using QuadeTra.LiveStats.Basketball.DataContracts.Events;
using QuadeTra.LiveStats.Basketball.DataContracts.Events.Fouls;
using QuadeTra.LiveStats.Basketball.RemoteDataPublisher.Extensions;
using QuadeTra.LiveStats.Basketball.SharedAggregators;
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
        private IEnumerable<BasketballEvent> Create(FoulTypeAssignedEventDto @event, RemoteDataValue value, GameValue gameValue)
        {
            return MapFoul(@event, value, gameValue);
        }

        private IEnumerable<BasketballEvent> Create(FoulInsertedEventDto @event, RemoteDataValue value, GameValue gameValue)
        {
            return MapFoulInserted(@event, value, gameValue);
        }

        private IEnumerable<BasketballEvent> Create(FoulOnEditedEventDto @event, RemoteDataValue value, GameValue gameValue)
        {
            return MapFoulOn(@event, value, gameValue);
        }

        private IEnumerable<BasketballEvent> Create(FoulOnRegisteredEventDto @event, RemoteDataValue value, GameValue gameValue)
        {
            return MapFoulOn(@event, value, gameValue);
        }

        private IEnumerable<BasketballEvent> Create(NoFoulOnRegisteredEventDto @event, RemoteDataValue value, GameValue gameValue)
        {
            return MapFoul(@event, value, gameValue);
        }

        private IEnumerable<BasketballEvent> MapFoul(GameActionEventDto @event, RemoteDataValue remoteDataValue, GameValue gameValue)
        {
            var foul = gameValue.ActionLog.GetGameActionOrThrow<FoulModel>(@event.GameActionId);

            return MapFoul(foul, remoteDataValue, gameValue);
        }

        /// <summary>
        /// Maps an inserted foul as usual, then links every resulting event to the event it was
        /// inserted before.
        /// </summary>
        private IEnumerable<BasketballEvent> MapFoulInserted(FoulInsertedEventDto @event, RemoteDataValue remoteDataValue, GameValue gameValue)
        {
            var insertedFoul = gameValue.ActionLog.GetGameActionOrThrow<FoulModel>(@event.GameActionId);

            // MapFoul is lazy, so this loop runs only while the caller keeps enumerating.
            foreach (var item in MapFoul(insertedFoul, remoteDataValue, gameValue))
            {
                // The insertion target is resolved again for each yielded item, so the foul event
                // and any ejection event after it both point to the same following event. A null
                // target leaves InsertedBeforeEventId null.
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
        /// A foul-on action is a child of a foul. It is mapped through its parent, so the output is
        /// the parent foul's events.
        /// </summary>
        private IEnumerable<BasketballEvent> MapFoulOn(FoulOnModel foulOn, RemoteDataValue remoteDataValue, GameValue gameValue)
        {
            var foul = gameValue.ActionLog.GetGameActionOrThrow<FoulModel>(foulOn.ParentId);

            return MapFoul(foul, remoteDataValue, gameValue);
        }

        /// <summary>
        /// Yields the foul event first and then, if one applies, an ejection event. Callers that
        /// only read the first item get just the foul.
        /// </summary>
        private IEnumerable<BasketballEvent> MapFoul(FoulModel foul, RemoteDataValue value, GameValue gameValue)
        {
            // Competitors is empty when no competitor can be resolved, and never holds a null
            // entry.
            var competitor = MapActionCompetitor(foul, gameValue.ActionLog);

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

            // The ejection is built after the foul event has been yielded, so it is only computed
            // if the caller asks for the next item.
            var ejection = MapEjection(foul, value, gameValue);
            if (ejection is not null)
            {
                yield return ejection;
            }
        }

        /// <summary>
        /// The fouling player goes first as the offensive participant, then the fouled player as
        /// the defensive one. Either is skipped if it is absent or can't be mapped.
        /// </summary>
        private static Participant[] MapFoulParticipants(FoulModel foul, SharedAggregators.ActionLogs.ActionLogValue actionLogValue)
        {
            var participants = new List<Participant>();

            if (foul.Player is not null)
            {
                var playerParticipant = MapActionParticipant(foul, actionLogValue, ParticipantType.Off);
                if (playerParticipant is not null)
                {
                    participants.Add(playerParticipant);
                }
            }

            // When NoFoulOn is set, FoulOn is not read at all.
            if (foul.NoFoulOn is false)
            {
                var foulOnParticipant = MapActionParticipant(foul.FoulOn, actionLogValue, ParticipantType.Def);
                if (foulOnParticipant is not null)
                {
                    participants.Add(foulOnParticipant);
                }
            }

            return [.. participants];
        }

        /// <summary>
        /// Each switch below checks the subtype on its own, so one subtype can pick up several
        /// qualifiers. For example, OneAndOneBonus adds both FreeThrows and ShootingFoul. The order
        /// of the switches fixes the order of the qualifiers in the output.
        /// </summary>
        private FoulQualifier[] MapQualifiers(FoulModel foul, GameValue gameValue)
        {
            var qualifiers = new List<FoulQualifier>();

            // Compensated depends only on the flag, not the subtype, so it can be combined with
            // any of the subtype qualifiers below.
            if (foul.IsCompensated)
            {
                qualifiers.Add(FoulQualifier.Compensated);
            }

            switch (foul.Subtype)
            {
                case ActionSubtypeDto.Holding:
                case ActionSubtypeDto.Tripping:
                case ActionSubtypeDto.Opt2TechOnTripping:
                case ActionSubtypeDto.HoldingOnFreeThrow:
                    qualifiers.Add(FoulQualifier.Blocking);
                    break;
            }

            switch (foul.Subtype)
            {
                case ActionSubtypeDto.LooseBallOffensive:
                case ActionSubtypeDto.OffensiveFreeThrowInterference:
                case ActionSubtypeDto.Opt2TechOnOffensiveFreeThrowInterference:
                    qualifiers.Add(FoulQualifier.Offensive);
                    break;

                case ActionSubtypeDto.LooseBallDefensive:
                case ActionSubtypeDto.DefensiveFreeThrowInterference:
                case ActionSubtypeDto.Opt2TechOnDefensiveFreeThrowInterference:
                    qualifiers.Add(FoulQualifier.Defensive);
                    break;
            }

            switch (foul.Subtype)
            {
                case ActionSubtypeDto.Flagrant0:
                case ActionSubtypeDto.Flagrant1:
                case ActionSubtypeDto.Flagrant2:
                case ActionSubtypeDto.Technical:
                case ActionSubtypeDto.Opt2TechOnTripping:
                case ActionSubtypeDto.Opt2TechOnIllegalScreen:
                case ActionSubtypeDto.Opt2TechOnOffensiveFreeThrowInterference:
                case ActionSubtypeDto.Opt2TechOnDefensiveFreeThrowInterference:
                    qualifiers.Add(FoulQualifier.Personal);
                    break;
            }

            switch (foul.Subtype)
            {
                case ActionSubtypeDto.OffendedOnDirectAction:
                case ActionSubtypeDto.OffendedOnDirectFreeThrows:
                case ActionSubtypeDto.OffensiveFreeThrowInterference:
                case ActionSubtypeDto.DefensiveFreeThrowInterference:
                case ActionSubtypeDto.HoldingOnFreeThrow:
                case ActionSubtypeDto.OneAndOneBonus:
                case ActionSubtypeDto.ShootingFoulOnLayup:
                case ActionSubtypeDto.ShootingFoulOnTwoPointers:
                case ActionSubtypeDto.ShootingFoulThreePointers:
                case ActionSubtypeDto.ShootingFoulOnTip:
                case ActionSubtypeDto.TeamCola3A:
                case ActionSubtypeDto.BeyondTB:
                    qualifiers.Add(FoulQualifier.FreeThrows);
                    break;
            }

            switch (foul.Subtype)
            {
                case ActionSubtypeDto.DefensiveThreeSeconds:
                    qualifiers.Add(FoulQualifier.DefensiveThreeSeconds);
                    break;

                case ActionSubtypeDto.TeamColaFoul:
                case ActionSubtypeDto.TeamCola1A:
                case ActionSubtypeDto.TeamCola2A:
                case ActionSubtypeDto.DOUBLETeam2W:
                case ActionSubtypeDto.DOUBLETeamEntireGame:
                    qualifiers.Add(FoulQualifier.TeamControl);
                    break;

                case ActionSubtypeDto.IllegalScreen:
                    qualifiers.Add(FoulQualifier.IllegalScreen);
                    break;

                case ActionSubtypeDto.IllegalTimeoutContact:
                    qualifiers.Add(FoulQualifier.IllegalTimeoutContact);
                    break;
            }

            switch (foul.Subtype)
            {
                case ActionSubtypeDto.ShootingFoulOnGoodShot:
                    qualifiers.Add(FoulQualifier.ShootingFoulGoodShot);
                    break;

                case ActionSubtypeDto.ShootingFoulOnPlayer:
                    qualifiers.Add(FoulQualifier.ShootingFoulOnShooter);
                    break;

                case ActionSubtypeDto.ShootingFoulOnPostGune:
                    qualifiers.Add(FoulQualifier.ShootingFoulPostGune);
                    break;

                case ActionSubtypeDto.OneAndOneBonus:
                case ActionSubtypeDto.ShootingFoulOnLayup:
                case ActionSubtypeDto.ShootingFoulOnTwoPointers:
                case ActionSubtypeDto.ShootingFoulThreePointers:
                    qualifiers.Add(FoulQualifier.ShootingFoul);
                    break;
            }

            switch (foul.Subtype)
            {
                case ActionSubtypeDto.OffendedOnDirectAction:
                case ActionSubtypeDto.Flagrant0:
                case ActionSubtypeDto.OffendedOnDirectFreeThrows:
                case ActionSubtypeDto.Flagrant1:
                case ActionSubtypeDto.OffendedOnDirectTeam:
                    qualifiers.Add(FoulQualifier.OffendedOnDirect);
                    break;

                case ActionSubtypeDto.OffendedPromotion:
                    qualifiers.Add(FoulQualifier.OffendedOnDirectPromo);
                    break;

                case ActionSubtypeDto.DOUBLEInitial:
                case ActionSubtypeDto.DOUBLETeam2W:
                    qualifiers.Add(FoulQualifier.DoubleFoul);
                    break;

                case ActionSubtypeDto.DOUBLETeam3W:
                case ActionSubtypeDto.DOUBLETeamEntireGame:
                    qualifiers.Add(FoulQualifier.DoubleFoulTeam);
                    break;
            }

            // A foul with four free throws awarded gets ShotWith4 whatever its subtype.
            if (foul.AwardedFreeThrowsCount == AwardedFreeThrows.Four)
            {
                qualifiers.Add(FoulQualifier.ShotWith4);
            }

            // This check is added last, after all the subtype qualifiers. It queries the player's
            // whole foul history, so it costs more than the switches above.
            var gameDisqualificationQualifier = MapGameDisqualificationQualifier(foul, gameValue);
            if (gameDisqualificationQualifier is not null)
            {
                qualifiers.Add(gameDisqualificationQualifier.Value);
            }

            return [.. qualifiers];
        }

        /// <summary>
        /// Returns GameDisqualification only when this foul is the one that disqualifies its player
        /// for the game. In every other case it returns null.
        /// </summary>
        private FoulQualifier? MapGameDisqualificationQualifier(FoulModel foul, GameValue gameValue)
        {
            var playerId = foul.Player?.Id.LiveStatsId;

            // A foul with no player, or a player without a LiveStats id, can't be traced to a
            // person, so no disqualification qualifier is added.
            if (!playerId.HasValue)
            {
                return default;
            }

            // Passing inCurrentLocalState: false reads the player's fouls from the log as a whole
            // rather than the current local state. Each foul carries its segment key so the
            // tracker can group fouls by segment.
            var playerFouls = gameValue.ActionLog
                .GetGameActions<FoulModel>(x => x.Player?.Id.LiveStatsId == playerId, inCurrentLocalState: false)
                .Select(x => new Foul(x.Id, x.Subtype, playerId.Value, gameValue.ActionLog.GetSegmentKey(x.InGameTime.SegmentId)))
                .ToArray();

            var result = _foulTracker.FindDisqualificationResult(gameValue.FixtureId, playerId.Value, playerFouls);

            // The foul tracker looks at every foul by this player, so only the one foul it names
            // as the trigger gets the qualifier. Earlier and later fouls by the same player stay
            // unmarked, even after the player has been disqualified.
            if ((result.FoulId == foul.Id) && result.IsDisqualified && result.Notation.HasFlag(DisqualificationNotation.Game))
            {
                return FoulQualifier.GameDisqualification;
            }

            return default;
        }
    }
}
