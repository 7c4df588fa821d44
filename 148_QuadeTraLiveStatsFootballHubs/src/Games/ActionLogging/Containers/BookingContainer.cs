/*
 * Wraps a single booking as a game-action container. The constructor links the booking back to
 * this container. RemoveAction clears that link and the reference, after which the container
 * yields no actions and its game time is null. The booking is also exposed for review and reports
 * the team member it concerns.
 */
using System.Collections.Generic;
using QuadeTra.LiveStats.Football.Hubs.Games.ActionLogging.Actions;
using QuadeTra.LiveStats.Football.Hubs.Games.ActionLogging.VideoAssistantReferee;
using QuadeTra.LiveStats.Football.Hubs.Games.Models;
using QuadeTra.LiveStats.Football.Hubs.Games.Models.Clocks;

namespace QuadeTra.LiveStats.Football.Hubs.Games.ActionLogging.Containers
{
    internal class BookingContainer
        : GameActionContainer, ITeamMemberContainer 
        , IReviewableContainer
    {
        public override GameTime GameTime => Booking?.GameTime;

        /// <summary>
        /// The workflow is finished once the booking has a team member id, a reason and
        /// confirmation. It is also finished, whatever those fields hold, when the VAR outcome
        /// overturned the action.
        /// </summary>
        public override bool IsWorkflowFinished => (Booking?.TeamMemberId is { } && Booking.Reason.HasValue && Booking.IsConfirmed) 
                                                   || Booking?.Var?.Outcome == VarOutcome.ActionOverturned;
        public override Models.Containers.ActionContainer ToModel()
        {
            var model = new Models.Containers.BookingContainer()
            {
                Type = Models.Containers.ContainerType.Booking,
                Booking = Booking
            };
            ToModel(model);
            return model;
        }

        public Booking Booking { get; private set; }
        public IReviewable ActionUnderReview { get => Booking; }

        /// <summary>
        /// Assigns the booking and then sets its Container in one expression, so a null booking
        /// throws NullReferenceException.
        /// </summary>
        public BookingContainer(Booking booking) => (Booking = booking).Container = this;

        public override IEnumerable<GameAction> GetActions()
        {
            if (Booking != null) {
                yield return Booking;
            }
        }

        public override void RemoveAction(GameAction action)
        {
            // Matches the action by id and unlinks the booking in both directions.
            if (Booking != null && Booking?.Id == action.Id) {
                Booking.Container = null;
                Booking = null;
            }
        }

        public IEnumerable<TeamMemberRef> GetTeamMembers()
        {
            // An overturned booking no longer counts against its team member. isStaff is true when
            // that member is a Staff instance.
            if (Booking?.TeamMember != null && Booking.Var?.Outcome != VarOutcome.ActionOverturned) {
                yield return new TeamMemberRef(Booking.TeamMember.Id, Booking.TeamId, isStaff: Booking.TeamMember is Staff);
            }
        }

        public bool? ShouldPlayerBeOnPitchBeforeAction(int playerId)
        {
            return null;
        }
    }
}
