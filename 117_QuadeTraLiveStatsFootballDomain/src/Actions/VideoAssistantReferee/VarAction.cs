/*
 * A video assistant referee review of the action given by ActionUnderReviewId, with its reason,
 * outcome, confirmation and on-hold flag. The team is private and can only be changed through
 * SetTeam. The constructor leaves the team null.
 */
using QuadeTra.LiveStats.Football.Domain.Clocks;
using QuadeTra.LiveStats.Football.Domain.Events;
using QuadeTra.LiveStats.Football.Domain.Events.VideoReviews;
using QuadeTra.LiveStats.Football.Domain.State;
using System;
using GameTime = QuadeTra.LiveStats.Football.Domain.Clocks.GameTime;

namespace QuadeTra.LiveStats.Football.Domain.Actions.VideoAssistantReferee
{
    internal class VarAction : GameAction, IConfirmable, IHoldable
    {
        public override Team Team => VarTeam;

        private Team VarTeam { get; set; }

        public int? ActionUnderReviewId { get; set; }
        public VarOutcome? Outcome { get; set; }
        public VarReason? Reason { get; set; }

        /// <summary>
        /// True only for the ActionOverturned outcome. A missing outcome reads as false.
        /// </summary>
        public bool IsOverturned => Outcome == VarOutcome.ActionOverturned;
        public bool IsConfirmed { get; set; }

        /// <summary>
        /// Written by the aggregate's hold handling when this action is looked up as IHoldable.
        /// </summary>
        public bool IsOnHold { get; set; }

        public VarAction(int id, GameTime gameTime) : base(id, gameTime)
        {
        }
        public void SetTeam(Team team)
        {
            VarTeam = team;
        }

        public override Event CreateDeleteEvent(string fixtureId, DateTime deletedTimeUtc)
        {
            var deleteEvent = new VarDeletedEvent2
            {
                FixtureId = fixtureId,
                UtcEventTime = DateTime.UtcNow,
                GameActionId = Id,
                DeletedTimeUtc = deletedTimeUtc,
            };
            return deleteEvent;
        }
    }
}
