/*
 * Keeps foul entries in a per-fixture action log up to date as foul events arrive from the
 * dispatcher. Each handler fetches or creates the log for the event's fixture. It then does one of
 * three things: adds a new FoulModel, looks up an existing foul by id and changes it, or attaches
 * a child turnover or fouled-on action placed straight after its foul. Allocation, type,
 * free-throw award, turnover, fouled-on and double-foul events all expect their foul to be in the
 * log already. Edits to a foul are pushed on to its enabled children by copying the shared
 * attributes.
 */
namespace QuadeTra.LiveStats.Basketball.SharedAggregators.ActionLogs.Aggregators
{
    using Common.Team;
    using DataContracts;
    using DataContracts.Events.Fouls;
    using DataContracts.Events.Turnovers;
    using Models.Foul;
    using Models.Shot;
    using System;
    using Utils;
    using Core = DataContracts;

    internal class FoulActionLogAggregator
    {
        /// <summary>
        /// Shared owner of the event dispatcher and of the per-fixture logs that all handlers read
        /// and write.
        /// </summary>
        private readonly ActionLogAggregator aggregator;

        public FoulActionLogAggregator(ActionLogAggregator aggregator)
        {
            this.aggregator = aggregator;
        }

        public void RegisterEvents()
        {
            var dispatcher = aggregator.EventDispatcher;
            // Each registration sends one DTO type to the HandleEvent overload whose parameter
            // matches it; the overload is picked at compile time.
            dispatcher.Register<FoulRegisteredEventDto>(this, HandleEvent);
            dispatcher.Register<FoulAllocatedEventDto>(this, HandleEvent);
            dispatcher.Register<FoulTypeAssignedEventDto>(this, HandleEvent);
            dispatcher.Register<OffensiveFoulTurnoverRegisteredEventDto>(this, HandleEvent);
            dispatcher.Register<FoulAwardedWithFreeThrowsEventDto>(this, HandleEvent);
            dispatcher.Register<FoulInsertedEventDto>(this, HandleEvent);
            dispatcher.Register<FoulEditedEventDto>(this, HandleEvent);
            dispatcher.Register<FoulOnRegisteredEventDto>(this, HandleEvent);
            dispatcher.Register<FoulOnEditedEventDto>(this, HandleEvent);
            dispatcher.Register<FoulDoubleRegisteredEventDto>(this, HandleEvent);
            return;
        }

        private void HandleEvent(FoulRegisteredEventDto @event)
        {
            // Every handler starts this way, so the first event seen for a fixture creates its
            // log.
            var log = aggregator.GetOrCreateActionLogValue(@event.FixtureId);
            // A registered foul has no player yet; the player is set later by
            // FoulAllocatedEventDto.
            var foul = new FoulModel(@event.GameActionId, @event.GameTime.Translate(), @event.TeamId, @event.Location.Translate())
            {
                Subtype = @event.FoulType
            };

            log.AddGameAction(foul);
        }

        private void HandleEvent(FoulAllocatedEventDto @event)
        {
            var log = aggregator.GetOrCreateActionLogValue(@event.FixtureId);
            var foul = log.GetGameAction<FoulModel>(@event.GameActionId);
            // The player is looked up under the team already stored on the foul, not under a team
            // carried by the event.
            foul.Player = log.GetPlayer(foul.TeamId, @event.PlayerId);
            return;
        }
        private void HandleEvent(FoulTypeAssignedEventDto @event)
        {
            var log = aggregator.GetOrCreateActionLogValue(@event.FixtureId);
            var foul = log.GetGameAction<FoulModel>(@event.GameActionId);
            foul.Subtype = @event.FoulType;
            return;
        }

        private void HandleEvent(OffensiveFoulTurnoverRegisteredEventDto @event)
        {
            var log = aggregator.GetOrCreateActionLogValue(@event.FixtureId);
            // FoulId names the existing foul, while GameActionId is the id of the new turnover
            // action.
            var foul = log.GetGameAction<FoulModel>(@event.FoulId);
            var offensiveFoulTurnover = new OffensiveFoulTurnoverModel(@event.GameActionId, foul);
            foul.OffensiveFoulTurnover = offensiveFoulTurnover;
            // The turnover is placed right after its foul, and the foul keeps a reference to it.
            log.AddAfter(foul.Id, offensiveFoulTurnover);

            return;
        }

        private void HandleEvent(FoulAwardedWithFreeThrowsEventDto @event)
        {
            var log = aggregator.GetOrCreateActionLogValue(@event.FixtureId);
            var foul = log.GetGameAction<FoulModel>(@event.GameActionId);
            // Turns the raw count and threshold into the awarded kind; counts above three throw.
            foul.AwardedFreeThrowsCount = GetAwardedFreeThrows(@event.FreeThrowCount, @event.MissedAttemptThreshold);
        }

        private void HandleEvent(FoulInsertedEventDto @event)
        {
            var log = aggregator.GetOrCreateActionLogValue(@event.FixtureId);
            var foul = new FoulModel(@event.GameActionId, @event.GameTime.Translate(), @event.TeamId, @event.Location.Translate())
            {
                Player = log.GetPlayer(@event.TeamId, @event.PlayerId),
                Subtype = @event.FoulType,
                AwardedFreeThrowsCount = GetAwardedFreeThrows(@event.AwardedFreeThrowCount, @event.MissedAttemptThreshold)
            };

            // Goes into the log next to the action named by Position, using its Order, instead of
            // being appended at the end.
            log.InsertGameAction(foul, @event.Position.GameActionId, @event.Position.Order);
        }

        private void HandleEvent(FoulEditedEventDto @event)
        {
            var log = aggregator.GetOrCreateActionLogValue(@event.FixtureId);
            var foul = log.GetGameAction<FoulModel>(@event.GameActionId);

            // Must be worked out before TeamId is overwritten on the next line; in the reverse
            // order it would always be false.
            foul.IsTeamChanged = !(foul.TeamId == @event.TeamId);
            foul.TeamId = @event.TeamId;
            foul.Subtype = @event.FoulType;
            foul.InGameTime = @event.GameTime.Translate();
            foul.Player = log.GetPlayer(@event.TeamId, @event.PlayerId);
            foul.FieldLocation = @event.Location.Translate();

            // Only an enabled child whose ParentId is this foul is updated; when there is none,
            // the null-conditional skips the copy.
            log.GetGameAction<OffensiveFoulTurnoverModel>(x => x.ParentId == foul.Id && !x.IsDisabled)?.CopyCommonAttributes(foul, false, true);

            log.GetGameAction<FoulOnModel>(x => x.ParentId == foul.Id && !x.IsDisabled)?.CopyCommonAttributes(foul, isFoulsOnCopied: true, copyFouls: false);
        }

        private void HandleEvent(FoulOnRegisteredEventDto @event)
        {
            var log = aggregator.GetOrCreateActionLogValue(@event.FixtureId);
            var foulModel = log.GetGameAction<FoulModel>(@event.FoulId);
            // The fouled player is looked up on the team opposite the fouling team.
            var opponent = log.GetPlayer(foulModel.TeamId.Opponent(), @event.PlayerId);
            var foulOn = new FoulOnModel(@event.GameActionId, foulModel, opponent);
            foulModel.FoulOn = foulOn;
            log.AddAfter(foulModel.Id, foulOn);
        }

        private void HandleEvent(FoulOnEditedEventDto @event)
        {
            var log = aggregator.GetOrCreateActionLogValue(@event.FixtureId);
            var model = log.GetGameAction<FoulOnModel>(@event.GameActionId);
            // Fetches the parent foul again so the fouled-on entry can resync its shared
            // attributes from it.
            var foul = log.GetGameAction<FoulModel>(model.ParentId);
            model.CopyCommonAttributes(foul, isFoulsOnCopied: true, copyFouls: false);
            // Player is set after the copy, so the event's player is the value that stays.
            model.Player = log.GetPlayer(model.TeamId, @event.PlayerId);
        }

        private void HandleEvent(FoulDoubleRegisteredEventDto @event)
        {
            var log = aggregator.GetOrCreateActionLogValue(@event.FixtureId);
            var firstFoul = log.GetGameAction<FoulModel>(@event.FirstFoulId);
            // The second foul takes copies of the first foul's time and location, with location
            // allowed to be null. It belongs to the opposing team and is appended at the end of
            // the log, not placed after the first foul.
            var secondFoul = new FoulModel(@event.GameActionId, firstFoul.InGameTime.Copy(), firstFoul.TeamId.Opponent(), firstFoul.FieldLocation?.Copy())
            {
                Subtype = firstFoul.Subtype,
                Player = log.GetPlayer(firstFoul.TeamId.Opponent(), @event.PersonId)
            };
           
            log.AddGameAction(secondFoul);
        }

        /// <summary>
        /// Maps a free-throw count to its kind. For example, count 2 with threshold 1 gives
        /// OneAndOne, count 2 with threshold 2 gives Two, and count 4 throws
        /// ArgumentOutOfRangeException.
        /// </summary>
        private static AwardedFreeThrows GetAwardedFreeThrows(int freeThrowCount, int missedAttemptThreshold)
        {
            switch (freeThrowCount)
            {
                case 0:
                    return AwardedFreeThrows.None;
                case 1:
                    return AwardedFreeThrows.One;
                case 2:
                    return missedAttemptThreshold == 1 ? AwardedFreeThrows.OneAndOne : AwardedFreeThrows.Two;
                case 3:
                    return AwardedFreeThrows.Three;
                default:
                    throw new ArgumentOutOfRangeException(nameof(freeThrowCount), $"Unsupported number of free throws encountered: {freeThrowCount}.");
            }
        }
    }

}
