/*
 * Maintains the fighting-foul entries in each fixture's action log by handling dispatched events.
 * Two event types create the foul, either appended to the log or inserted at a given position. The
 * others edit an existing entry: the per-team fighter lists, each fighter's foul type, and both
 * teams' free-throw counts. Every handler looks up the fixture's log value through the shared
 * ActionLogAggregator and finishes by raising an added or updated notification on that same
 * aggregator. Nothing happens until RegisterEvents has wired the handlers into the aggregator's
 * dispatcher.
 */
using System.Linq;
using QuadeTra.LiveStats.Aggregation.Dispatchers;
using QuadeTra.LiveStats.Basketball.Aggregators.Common.Extensions;
using QuadeTra.LiveStats.Basketball.Aggregators.Common.FoulTracking;
using QuadeTra.LiveStats.Basketball.DataContracts;
using QuadeTra.LiveStats.Basketball.DataContracts.Events;
using QuadeTra.LiveStats.Basketball.DataContracts.Events.FightingFouls;
using QuadeTra.LiveStats.Basketball.Rulesets.Services;
using QuadeTra.LiveStats.Basketball.SharedAggregators.ActionLogs.Extensions;
using QuadeTra.LiveStats.Basketball.SharedAggregators.ActionLogs.Models.FightingFoul;
using QuadeTra.LiveStats.Basketball.SharedAggregators.ActionLogs.Models.Foul;

namespace QuadeTra.LiveStats.Basketball.SharedAggregators.ActionLogs.ActionAggregators
{
    public sealed class FightingFoulActionLogAggregator
    {
        /// <summary>
        /// Owns the per-fixture action log values, the event dispatcher and the notifications
        /// raised after each change.
        /// </summary>
        private readonly ActionLogAggregator _aggregator;
        /// <summary>
        /// Supplies the per-fixture ruleset, which gives the default foul type for newly added
        /// fight participants.
        /// </summary>
        private readonly IGameRulesetProvider _gameRulesetProvider;

        public FightingFoulActionLogAggregator(ActionLogAggregator aggregator, IGameRulesetProvider gameRulesetProvider)
        {
            _aggregator = aggregator;
            _gameRulesetProvider = gameRulesetProvider;
        }
        
        /// <summary>
        /// Each event type is registered with this instance as the subscriber. Events dispatched
        /// before this call do not reach the handlers.
        /// </summary>
        public void RegisterEvents()
        {
            Dispatcher d = _aggregator.EventDispatcher;
            d.Register<FightingFoulRegisteredEventDto>(this, ApplyEvent);
            d.Register<FightingFoulInsertedEventDto>(this, ApplyEvent);
            d.Register<FightParticipantAddedEventDto>(this, ApplyEvent);
            d.Register<FightParticipantRemovedEventDto>(this, ApplyEvent);
            d.Register<FightingTypeSetEventDto>(this, ApplyEvent);
            d.Register<FightingFreeThrowsAwardedEventDto>(this, ApplyEvent);
            d.Register<FoulAwardedToTeamMemberEventDto>(this, ApplyEvent);
            d.Register<TeamMemberFoulRemovedEventDto>(this, ApplyEvent);
        }

        #region Event Appliers

        /// <summary>
        /// Appends the new foul to the end of the fixture's log. The returned nextGameActionId and
        /// the false flag tell listeners where the action sits and that it was not an insertion.
        /// </summary>
        private void ApplyEvent(FightingFoulRegisteredEventDto @event)
        {
            FightingFoulModel foul = CreateFightingFoul(@event.GameActionId, @event.GameTime, Models.Common.Metadata.FromRegisteredEvent(@event));
            _aggregator
                .GetOrCreateActionLogValue(@event.FixtureId)
                .AddGameAction(foul, out int? nextGameActionId);

            _aggregator.RaiseActionAddedAfter(@event.FixtureId, @event.GetCorrelationId(), foul, @event.UtcEventTime, nextGameActionId, false);
        }
        
        /// <summary>
        /// Places the foul relative to the game action and order given in the event's Position,
        /// then raises the same notification as registration but with the flag set to true.
        /// </summary>
        private void ApplyEvent(FightingFoulInsertedEventDto @event)
        {
            FightingFoulModel foul = CreateFightingFoul(@event.GameActionId, @event.GameTime, Models.Common.Metadata.FromInsertedEvent(@event));
            _aggregator
                .GetOrCreateActionLogValue(@event.FixtureId)
                .InsertGameAction(foul, @event.Position.GameActionId, @event.Position.Order, out int? nextGameActionId);

            _aggregator.RaiseActionAddedAfter(@event.FixtureId, @event.GetCorrelationId(), foul, @event.UtcEventTime, nextGameActionId, true);
        }

        /// <summary>
        /// The game time is converted to the aggregator's in-game time format, and the metadata
        /// passed in records whether the foul was registered or inserted.
        /// </summary>
        private static FightingFoulModel CreateFightingFoul(int gameActionId, GameActionTimeInfoDto gameTime, Models.Common.Metadata metadata)
        {
            return new FightingFoulModel(gameActionId, gameTime.ToAggregatorInGameTime())
            {
                Metadata = metadata
            };
        }

        private void ApplyEvent(FightParticipantAddedEventDto @event)
        {
            var value = _aggregator.GetOrCreateActionLogValue(@event.FixtureId);
            var gameRuleset = _gameRulesetProvider.GetGameRuleset(@event.FixtureId);
            var fightingFoul = value.GetGameAction<FightingFoulModel>(@event.GameActionId);
            // A null lookup result ends the handler, so the event is dropped silently and no
            // update is raised.
            if (fightingFoul == null) return;
            fightingFoul
                .GetTeamFighters(@event.TeamId)
                .Add(new FightingPerson
                {
                    Person = value.GetPerson(@event.TeamId, @event.Role, @event.PersonId),
                    Role = @event.Role.ToAggregatorPersonRole(),
                    FoulId = @event.FoulId,
                    FoulType = gameRuleset.FightingFoul.DefaultFightingFoulType.Value.ToActionSubtype().ToAggregatorFoulSubtype()
                });
            // The team's list is re-sorted after every change to membership or foul type, so the
            // order it keeps holds across edits.
            fightingFoul.SortFighterList(@event.TeamId);
            // Of all the handlers, only this one refreshes the entry's UpdatedUtc.
            fightingFoul.Metadata.UpdatedUtc = @event.UtcEventTime;
            _aggregator.RaiseActionUpdated(@event.FixtureId, @event.GetCorrelationId(), fightingFoul, @event.UtcEventTime);
        }
        
        private void ApplyEvent(FightParticipantRemovedEventDto @event)
        {
            FightingFoulModel fightingFoul = _aggregator
                .GetOrCreateActionLogValue(@event.FixtureId)
                .GetGameAction<FightingFoulModel>(@event.GameActionId);
            
            if (fightingFoul == null) return;
            
            var fighters = fightingFoul.GetTeamFighters(@event.TeamId);
            // The fighter is matched by person alone. If that person appears more than once in the
            // team's list, only the first match is removed.
            var fighter = fighters.FirstOrDefault(x => x.PersonId == @event.PersonId);
            fighters.Remove(fighter);
            
            fightingFoul.SortFighterList(@event.TeamId);
            
            _aggregator.RaiseActionUpdated(@event.FixtureId, @event.GetCorrelationId(), fightingFoul, @event.UtcEventTime);
        }
        
        private void ApplyEvent(FightingTypeSetEventDto @event)
        {
            FightingFoulModel fightingFoul = _aggregator
                .GetOrCreateActionLogValue(@event.FixtureId)
                .GetGameAction<FightingFoulModel>(@event.GameActionId);
            
            if (fightingFoul == null) return;
            
            // First throws if no fighter on that team has this person id, so the participant must
            // already have been added.
            fightingFoul.GetTeamFighters(@event.TeamId).First(x => x.PersonId == @event.PersonId).FoulType = @event.FightingType.ToAggregatorFoulSubtype();
            
            fightingFoul.SortFighterList(@event.TeamId);
            
            _aggregator.RaiseActionUpdated(@event.FixtureId, @event.GetCorrelationId(), fightingFoul, @event.UtcEventTime);
        }

        private void ApplyEvent(FightingFreeThrowsAwardedEventDto @event)
        {
            var fightingFoul = _aggregator.GetOrCreateActionLogValue(@event.FixtureId).GetGameAction<FightingFoulModel>(@event.GameActionId);
            if (fightingFoul == null) return;
            
            // Both team counts are overwritten together from the event, so a later award replaces
            // the earlier values instead of adding to them.
            fightingFoul.Team1TotalFreeThrowsToBeShot = @event.Team1Count;
            fightingFoul.Team2TotalFreeThrowsToBeShot = @event.Team2Count;
            
            _aggregator.RaiseActionUpdated(@event.FixtureId, @event.GetCorrelationId(), fightingFoul, @event.UtcEventTime);
        }
        
        private void ApplyEvent(FoulAwardedToTeamMemberEventDto @event)
        {
            var value = _aggregator.GetOrCreateActionLogValue(@event.FixtureId);
            var fightingFoul = value.GetGameAction<FightingFoulModel>(@event.GameActionId);
            FoulModel foul = value.GetGameAction<FoulModel>(@event.FoulId);
            
            // Both the fighting foul and the separate foul named by FoulId must exist in the same
            // fixture log. Otherwise the event is ignored.
            if (fightingFoul == null || foul == null) return;
            
            // Unlike participants added directly, this fighter's foul type is copied from the
            // referenced foul's subtype, and the role is always TeamMember. The list is not
            // re-sorted after this add.
            fightingFoul
                .GetTeamFighters(@event.TeamId)
                .Add(new FightingPerson
                {
                    FoulId = @event.FoulId,
                    FoulType = foul.Subtype.ToAggregatorFoulSubtype(),
                    Role = PersonRole.TeamMember,
                    Person = value.GetPerson(@event.TeamId, PersonRoleDto.TeamMember, @event.MemberId)
                });
                
            _aggregator.RaiseActionUpdated(@event.FixtureId, @event.GetCorrelationId(), fightingFoul, @event.UtcEventTime);
        }
        
        private void ApplyEvent(TeamMemberFoulRemovedEventDto @event)
        {
            FightingFoulModel fightingFoul = _aggregator
                .GetOrCreateActionLogValue(@event.FixtureId)
                .GetGameAction<FightingFoulModel>(@event.GameActionId);
            
            if (fightingFoul == null) return;
            
            var fighters = fightingFoul.GetTeamFighters(@event.TeamId);
            // Both the foul id and the member id must match, so removing one foul leaves other
            // entries for the same member untouched.
            var fighter = fighters.FirstOrDefault(x => x.FoulId == @event.FoulId && x.PersonId == @event.MemberId);
            fighters.Remove(fighter);
            
            _aggregator.RaiseActionUpdated(@event.FixtureId, @event.GetCorrelationId(), fightingFoul, @event.UtcEventTime);
        }

        #endregion
    }
}
