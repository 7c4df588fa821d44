/*
 * Manages one scored point as an event-sourced aggregate. The static factories and the command
 * methods publish events, and the HandleEvent methods registered in the constructor apply those
 * events to state. Reversals and challenge winner changes are kept in one insertion-ordered
 * dictionary keyed by the causing action's id. AwardedTo works out the team that currently holds
 * the point from WinnerTeamId and those modifications.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using QuadeTra.eScoresheet.Volleyball.Domain.Events.GameActions.Common;
using QuadeTra.eScoresheet.Volleyball.Domain.Events.GameActions.Point;
using QuadeTra.eScoresheet.Volleyball.Domain.Shared;
using QuadeTra.eScoresheet.Volleyball.Domain.Shared.Extensions;
using QuadeTra.eScoresheet.Volleyball.Domain.Shared.GameActions;
using QuadeTra.eScoresheet.Volleyball.Domain.Shared.GameActions.Point;

namespace QuadeTra.eScoresheet.Volleyball.Domain.GameActions.Point
{
    public sealed class Point : DisableableGameActionAggregate
    {
        public override ActionType ActionType => ActionType.Point;
        public TeamId WinnerTeamId { get; set; }
        /// <summary>
        /// Computed on every read from the stored winner and the modification list, so it reflects
        /// removals as soon as they are handled.
        /// </summary>
        public TeamId AwardedTo => GetAwardedTo();

        public Guid? RallyId { get; set; }
        public Guid? CreatedByActionId { get; set; }

        public bool IsReversed
        {
            // The reversal count's parity decides the result: one Reversed entry means reversed,
            // two (from different actions) cancel out, and challenge entries are not counted.
            get { return _modifiedByActions.Count(x => x.Value == PointModification.Reversed) % 2 != 0; }
        }

        public IReadOnlyDictionary<Guid, PointModification> ModifiedByActions => _modifiedByActions;
        /// <summary>
        /// Holds both reversal and challenge entries under their action ids, so each id can appear
        /// at most once across both kinds.
        /// </summary>
        private readonly OrderedDictionary<Guid, PointModification> _modifiedByActions = new();

        public Point(string fixtureId, Guid id)
            : base(fixtureId, id)
        {
            // Each handler must be registered before an event is published, because PublishEvent
            // relies on the dispatcher to route the event to a handler.
            EventDispatcher.Register<PointAddedEvent>(this, HandleEvent);
            EventDispatcher.Register<PointInsertedEvent>(this, HandleEvent);
            EventDispatcher.Register<PointEditedEvent>(this, HandleEvent);
            EventDispatcher.Register<PointReversedByActionEvent>(this, HandleEvent);
            EventDispatcher.Register<PointReverseDeletedEvent>(this, HandleEvent);
            EventDispatcher.Register<PointWinnerChangedByChallengeEvent>(this, HandleEvent);
            EventDispatcher.Register<PointWinnerChangedByChallengeDeletedEvent>(this, HandleEvent);
        }

        public static Point AddPoint(string fixtureId, Guid? rallyId, TeamId winnerTeamId, Guid? createdByActionId = null)
        {
            var aggregate = new Point(fixtureId, Guid.NewGuid());
            aggregate.PublishEvent(new PointAddedEvent(rallyId, winnerTeamId, createdByActionId));
            return aggregate;
        }

        /// <summary>
        /// Unlike AddPoint, the resulting point is marked confirmed by its handler. That handler
        /// reads only the rally, winner and creating-action ids from the event.
        /// </summary>
        public static Point InsertPoint(string fixtureId, Guid? rallyId, TeamId winnerTeamId, Guid? createdByActionId, Guid afterActionId, int gamesetNumber, bool isUserFlagged)
        {
            var aggregate = new Point(fixtureId, Guid.NewGuid());
            aggregate.PublishEvent(new PointInsertedEvent(rallyId, winnerTeamId, createdByActionId, afterActionId, gamesetNumber, isUserFlagged));
            return aggregate;
        }



        public void EditPoint(TeamId winnerTeamId)
        {
            // An unchanged winner publishes no event, so repeated edits with the same team add
            // nothing to the stream.
            if (WinnerTeamId == winnerTeamId)
            {
                return;
            }

            PublishEvent(new PointEditedEvent(winnerTeamId));
        }

        public void ChangeWinner(TeamId winner, Guid challengeId)
        {
            // The guard keeps the handler's Add from receiving an id that is already stored,
            // whether that id belongs to a challenge or a reversal.
            if (!_modifiedByActions.ContainsKey(challengeId))
            {
                PublishEvent(new PointWinnerChangedByChallengeEvent(winner, challengeId));
            }
        }

        public void DeleteChangedWinner(Guid challengeId)
        {
            if (_modifiedByActions.ContainsKey(challengeId))
            {
                PublishEvent(new PointWinnerChangedByChallengeDeletedEvent(challengeId));
            }
        }

        public bool IsReversedBy(Guid actionId)
        {
            // Returns true for any stored id, including a challenge id, not only for reversal
            // entries.
            return _modifiedByActions.ContainsKey(actionId);
        }

        public void Reverse(Guid reversedByActionId)
        {
            // Toggles on the action id: the first call records a reversal and a second call with
            // the same id removes that entry. An id already held by a challenge entry would also
            // be removed.
            if (!_modifiedByActions.ContainsKey(reversedByActionId))
            {
                PublishEvent(new PointReversedByActionEvent(reversedByActionId));
            }
            else
            {
                PublishEvent(new PointReverseDeletedEvent(reversedByActionId));
            }
        }

        public override void Confirm()
        {
            // cannot confirm a disabled point
            if (IsDisabled)
            {
                return;
            }

            base.Confirm();
        }

        private void HandleEvent(PointAddedEvent @event)
        {
            RallyId = @event.RallyId;
            WinnerTeamId = @event.WinnerTeamId;
            CreatedByActionId = @event.CreatedByActionId;
        }

        private void HandleEvent(PointInsertedEvent @event)
        {
            RallyId = @event.RallyId;
            WinnerTeamId = @event.WinnerTeamId;
            CreatedByActionId = @event.CreatedByActionId;
            // Inserted points count as confirmed at once. Added points stay unconfirmed until
            // Confirm is called.
            IsConfirmed = true;
        }

        private void HandleEvent(PointEditedEvent @event)
        {
            WinnerTeamId = @event.WinnerTeamId;
        }

        private void HandleEvent(PointReversedByActionEvent @event)
        {
            _modifiedByActions.Add(@event.CausedByActionId, PointModification.Reversed);
        }

        private void HandleEvent(PointReverseDeletedEvent @event)
        {
            _modifiedByActions.Remove(@event.CausedByActionId);
        }
        
        private void HandleEvent(PointWinnerChangedByChallengeDeletedEvent @event)
        {
            _modifiedByActions.Remove(@event.ChallengeId);
        }

        private void HandleEvent(PointWinnerChangedByChallengeEvent @event)
        {
            // Stores the winner argument passed to ChangeWinner as the modification.
            _modifiedByActions.Add(@event.ChallengeId, @event.Winner.ToPointModification());
        }

        private TeamId GetAwardedTo()
        {
            if (_modifiedByActions.Count == 0)
            {
                return WinnerTeamId;
            }

            // The ordered dictionary keeps insertion order, so its last entry is the latest
            // modification even after a removal.
            var lastModification = _modifiedByActions.LastOrDefault().Value;
            var teamIdWithLastModification = lastModification.ToTeamId();

            // A last modification that maps to a team wins outright. Otherwise reversal parity
            // flips the stored winner, so two reversals after the latest entry give back
            // WinnerTeamId.
            return teamIdWithLastModification ?? (IsReversed ? WinnerTeamId.GetOppositeTeam() : WinnerTeamId);
        }
    }
}
