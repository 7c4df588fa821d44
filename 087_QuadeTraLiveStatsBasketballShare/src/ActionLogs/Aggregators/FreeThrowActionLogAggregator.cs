/*
 * Adds and updates free-throw entries in the per-fixture action log from free-throw events.
 * Registered and inserted events build a FreeThrowModel from the event's fields. When the event
 * names a causing foul, they read that foul's awarded count at the moment the free throw is built,
 * so the foul must already be in the log. Registered throws are appended and inserted throws are
 * placed at the given position. Edits overwrite most fields, flag score changes and copy
 * attributes on to a linked assist, while result updates change only success.
 */
namespace QuadeTra.LiveStats.Basketball.SharedAggregators.ActionLogs.Aggregators
{
    using DataContracts.Events.Shots;
    using Models;
    using Models.Foul;
    using Utils;

    internal class FreeThrowActionLogAggregator
    {
        /// <summary>
        /// Supplies the dispatcher and the per-fixture logs.
        /// </summary>
        private readonly ActionLogAggregator aggregator;

        public FreeThrowActionLogAggregator(ActionLogAggregator aggregator)
        {
            this.aggregator = aggregator;
        }

        public void RegisterEvents()
        {
            var dispatcher = aggregator.EventDispatcher;
            dispatcher.Register<FreeThrowRegisteredEventDto>(this, HandleEvent);
            dispatcher.Register<FreeThrowInsertedEventDto>(this, HandleEvent);
            dispatcher.Register<FreeThrowEditedEventDto>(this, HandleEvent);
            dispatcher.Register<FreeThrowResultUpdatedEventDto>(this, HandleEvent);
        }

        private void HandleEvent(FreeThrowRegisteredEventDto @event)
        {
            var log = aggregator.GetOrCreateActionLogValue(@event.FixtureId);

            // With no FoulId there is no foul lookup, and AwardedFreeThrows stays null.
            var foulModel = @event.FoulId.HasValue ? log.GetGameAction<FoulModel>(@event.FoulId.Value) : null;

            // Sequence number and length come straight from the event, and no checks are made
            // against the foul's awarded count.
            var freeThrow = new FreeThrowModel
            {
                Id = @event.GameActionId,
                AwardedFreeThrows = foulModel?.AwardedFreeThrowsCount,
                CausedByFoulId = @event.FoulId,
                InGameTime = @event.GameTime.Translate(),
                SequenceNumber = @event.ShotSequenceNo,
                SequenceLength = @event.SequenceLength,
                TeamId = @event.TeamId,
                Player = log.GetPlayer(@event.TeamId, @event.PlayerId),
                Succeeded = @event.Succeeded,
                IsFastBreak = @event.IsFastBreak,
                SetId = @event.SetId,
                SecondChancePoints = @event.SecondChancePoints,
                PointsFromTurnover = @event.PointsFromTurnover
            };

            log.AddGameAction(freeThrow);
        }

        private void HandleEvent(FreeThrowInsertedEventDto @event)
        {
            var log = aggregator.GetOrCreateActionLogValue(@event.FixtureId);

            var foulModel = @event.FoulId.HasValue ? log.GetGameAction<FoulModel>(@event.FoulId.Value) : null;

            var freeThrow = new FreeThrowModel
            {
                Id = @event.GameActionId,
                CausedByFoulId = @event.FoulId,
                AwardedFreeThrows = foulModel?.AwardedFreeThrowsCount,
                InGameTime = @event.GameTime.Translate(),
                SequenceNumber = @event.ShotSequenceNo,
                SequenceLength = @event.SequenceLength,
                TeamId = @event.TeamId,
                Player = log.GetPlayer(@event.TeamId, @event.PlayerId),
                Succeeded = @event.Succeeded,
                IsFastBreak = @event.IsFastBreak,
                SetId = @event.SetId,
                SecondChancePoints = @event.SecondChancePoints,
                PointsFromTurnover = @event.PointsFromTurnover
            };

            // Placed relative to the action in Position, using its Order, rather than appended.
            log.InsertGameAction(freeThrow, @event.Position.GameActionId, @event.Position.Order);
        }

        private void HandleEvent(FreeThrowEditedEventDto @event)
        {
            var log = aggregator.GetOrCreateActionLogValue(@event.FixtureId);
            var freeThrow = log.GetGameAction<FreeThrowModel>(@event.GameActionId);
            // The edit can point to a different foul or to none, so the foul is looked up again
            // from the event.
            var fromFoul = @event.FoulId != null ? log.GetGameAction<FoulModel>(@event.FoulId.Value) : null;

            freeThrow.IsFastBreak = @event.IsFastBreak;
            // Null when the edited free throw no longer has a causing foul.
            freeThrow.AwardedFreeThrows = fromFoul?.AwardedFreeThrowsCount;
            // Checked before Succeeded and TeamId are overwritten below. For example, a made shot
            // edited to a miss, or a change of team, sets the flag.
            freeThrow.IsScoreChanged = !(freeThrow.Succeeded == @event.Succeeded) || !(freeThrow.TeamId == @event.TeamId);
            freeThrow.InGameTime = @event.GameTime.Translate();
            freeThrow.CausedByFoulId = @event.FoulId;
            freeThrow.Succeeded = @event.Succeeded;
            freeThrow.TeamId = @event.TeamId;
            freeThrow.Player = log.GetPlayer(@event.TeamId, @event.PlayerId);
            freeThrow.SequenceLength = @event.SequenceLength;
            // A null value in the event keeps the stored value, and the same holds for
            // PointsFromTurnover.
            freeThrow.SecondChancePoints = @event.SecondChancePoints ?? freeThrow.SecondChancePoints;
            freeThrow.PointsFromTurnover = @event.PointsFromTurnover ?? freeThrow.PointsFromTurnover;

            // A linked assist, if there is one, takes the edited shared attributes; without one
            // nothing happens.
            freeThrow.Assist?.CopyCommonAttributes(freeThrow, false, false);
        }

        private void HandleEvent(FreeThrowResultUpdatedEventDto @event)
        {
            var log = aggregator.GetOrCreateActionLogValue(@event.FixtureId);
            var freeThrow = log.GetGameAction<FreeThrowModel>(@event.GameActionId);

            // True only when the result flips; the team is not changed here.
            freeThrow.IsScoreChanged = !(freeThrow.Succeeded == @event.Succeeded);
            freeThrow.Succeeded = @event.Succeeded;
        }
    }

}
