/*
 * Models a challenge against an earlier game action. Each change is made by publishing an event
 * whose handler, registered in the constructor, updates ChallengedActionId or ChallengeContainer.
 * AddChallenge must run first, because only the added-event handler creates the container. Every
 * setter and EditChallenge compares against the current container and publishes nothing when the
 * value is unchanged.
 */
using QuadeTra.eScoresheet.Volleyball.Domain.Events.GameActions.Challenge;
using QuadeTra.eScoresheet.Volleyball.Domain.Shared.GameActions;
using QuadeTra.eScoresheet.Volleyball.Domain.Shared.Containers;
using System;
using QuadeTra.eScoresheet.Volleyball.Domain.Shared.GameActions.Challenge;

namespace QuadeTra.eScoresheet.Volleyball.Domain.GameActions.Challenge
{
    public class Challenge : DisableableGameActionAggregate
    {
        public override ActionType ActionType => ActionType.Challenge;
        /// <summary>
        /// It can point at another challenge, which GetChallengedRallyOrDefault follows through the
        /// repository. Guid.Empty is treated there as having no target.
        /// </summary>
        public Guid ChallengedActionId { get; private set; }
        /// <summary>
        /// Null until a ChallengeAddedEvent is handled. Calling any setter or EditChallenge before
        /// that throws on the field read.
        /// </summary>
        public ChallengeContainer ChallengeContainer { get; private set; }

        public Challenge(string fixtureId, Guid id) : base(fixtureId, id)
        {
            EventDispatcher.Register<ChallengeAddedEvent>(this, HandleEvent);
            EventDispatcher.Register<ChallengeCallerSetEvent>(this, HandleEvent);
            EventDispatcher.Register<ChallengeReasonSetEvent>(this, HandleEvent);
            EventDispatcher.Register<ChallengeOutcomeSetEvent>(this, HandleEvent);
            EventDispatcher.Register<ChallengePointOutcomeSetEvent>(this, HandleEvent);
            EventDispatcher.Register<ChallengeEditedEvent>(this, HandleEvent);
        }

        /// <summary>
        /// The new challenge gets a fresh id; the caller passed here is carried on the added event,
        /// and the handler for that event copies it into the container.
        /// </summary>
        public static Challenge AddChallenge(string fixtureId, int gamesetNumber, Guid challengedActionId, ChallengeCaller? caller)
        {
            var challenge = new Challenge(fixtureId, Guid.NewGuid());
            challenge.PublishEvent(new ChallengeAddedEvent(gamesetNumber, challengedActionId, caller));
            return challenge;
        }

        public void SetChallengeCaller(ChallengeCaller caller)
        {
            // An equal value returns early, so repeated commands publish no event.
            if (ChallengeContainer.Caller == caller)
            {
                return;
            }
            PublishEvent(new ChallengeCallerSetEvent(caller));
        }

        public void SetChallengeReason(ChallengeReason reason)
        {
            if (ChallengeContainer.Reason == reason)
            {
                return;
            }
            PublishEvent(new ChallengeReasonSetEvent(reason));
        }

        public void SetChallengeOutcome(ChallengeOutcome outcome)
        {
            if (ChallengeContainer.Outcome == outcome)
            {
                return;
            }

            PublishEvent(new ChallengeOutcomeSetEvent(outcome));
        }

        public void SetChallengePointOutcome(ChallengePointOutcome pointOutcome)
        {
            if (ChallengeContainer.PointOutcome == pointOutcome)
            {
                return;
            }

            PublishEvent(new ChallengePointOutcomeSetEvent(pointOutcome));
        }

        public void EditChallenge(ChallengeContainer challenge, bool isUserFlagged)
        {
            // Only these four fields are compared, and isUserFlagged is ignored. A call that
            // changes only the flag returns here and leaves IsUserFlagged unchanged.
            if (ChallengeContainer.Caller == challenge.Caller &&
                ChallengeContainer.Reason == challenge.Reason &&
                ChallengeContainer.Outcome == challenge.Outcome &&
                ChallengeContainer.PointOutcome == challenge.PointOutcome)
            {
                return;
            }

            PublishEvent(new ChallengeEditedEvent(challenge, isUserFlagged));
        }

        /// <summary>
        /// Starts with a container holding only the caller, if one was given, so the setters and EditChallenge can read its fields
        /// afterwards.
        /// </summary>
        private void HandleEvent(ChallengeAddedEvent @event)
        {
            // GamesetNumber is set on the base class from the event.
            GamesetNumber = @event.GamesetNumber;
            ChallengedActionId = @event.ChallengedActionId;
            ChallengeContainer = new ChallengeContainer();
            if (@event.Caller.HasValue)
            {
                ChallengeContainer.Caller = @event.Caller.Value;
            }
        }

        private void HandleEvent(ChallengeCallerSetEvent @event)
        {
            ChallengeContainer.Caller = @event.Caller;
        }

        private void HandleEvent(ChallengeReasonSetEvent @event)
        {
            ChallengeContainer.Reason = @event.Reason;
        }

        private void HandleEvent(ChallengeOutcomeSetEvent @event)
        {
            ChallengeContainer.Outcome = @event.Outcome;
        }

        private void HandleEvent(ChallengePointOutcomeSetEvent @event)
        {
            ChallengeContainer.PointOutcome = @event.PointOutcome;
        }

        private void HandleEvent(ChallengeEditedEvent @event)
        {
            // The whole container is replaced, including any field that EditChallenge does not
            // compare.
            ChallengeContainer = @event.Challenge;
            IsUserFlagged = @event.IsUserFlagged;
        }
    }
}
