/*
 * Converts action-log actions (goals, penalties, bookings, substitutions) into report game-event
 * models. Team and player ids are resolved to person models through the TeamsPlayers and
 * TeamsStaff lookups. Most overloads build the event's game time with
 * ModelTranslator.Translate(phase, time) and pass the action's own Id through.
 * TranslateBookingsEvents separately turns bookings into flat BookingEvent rows tied to one of the
 * two team objects.
 */
using QuadeTra.LiveStats.Football.Aggregators.ActionLog.Actions;
using QuadeTra.LiveStats.Football.ReportingService.Reports.Models;
using Substitution = QuadeTra.LiveStats.Football.Aggregators.ActionLog.Actions.Substitution;
using QuadeTra.LiveStats.Football.Domain.Events;

namespace QuadeTra.LiveStats.Football.ReportingService.Reports.Translators
{
    internal static class GameEventsTranslator
    {
        public static Models.GameEvents.GameEvent Translate(Aggregators.ActionLog.Actions.Action @event, Models.Persons.TeamsPlayers teamsPlayers, Models.Persons.TeamsStaff teamsStaff)
        {
            return null;
        }

        /// <summary>
        /// Each participant is looked up only if the goal names one, and the bool from TryGetPerson
        /// is not checked, so the model receives whatever the lookup outputs.
        /// </summary>
        public static Models.GameEvents.GameEvent Translate(Goal goal, Models.Persons.TeamsPlayers teamsPlayers, Models.Persons.TeamsStaff teamsStaff)
        {
            Models.Persons.Player scorer = null;
            if (goal.Scorer != null)
            {
                teamsPlayers.TryGetPerson(goal.Scorer.TeamId, goal.Scorer.PlayerId, out scorer);
            }

            Models.Persons.Player assist = null;
            if (goal.Assist != null)
            {
                teamsPlayers.TryGetPerson(goal.Assist.TeamId, goal.Assist.PlayerId, out assist);
            }

            Models.Persons.Player secondAssist = null;
            // The second assist is looked up only when there is also a first assist, and under the
            // first assist's TeamId. A second assist with no first assist is therefore left null.
            if (goal.SecondAssist != null && goal.Assist != null)
            {
                teamsPlayers.TryGetPerson(goal.Assist.TeamId, goal.SecondAssist.PlayerId, out secondAssist);
            }

            // The Goal model receives the team returned by GoalForTeam.Opponent(), not GoalForTeam
            // itself.
            var teamId = goal.GoalForTeam.Opponent();

            // IsOwnGoal() is passed along, so the model can tell own goals apart from other goals.
            return new Models.GameEvents.Goal(
                ModelTranslator.Translate(goal.Phase, goal.Time),
                teamId,
                goal.Id,
                scorer,
                assist,
                secondAssist,
                goal.IsOwnGoal());
        }

        /// <summary>
        /// The team comes from penalty.Scorer.TeamId, so a penalty with a null Scorer throws a
        /// NullReferenceException here. The taker is looked up by PenaltyTakerId within that team,
        /// and both the action's game time and TakenGameTime go into the model.
        /// </summary>
        public static Models.GameEvents.GameEvent Translate(Penalty penalty, Models.Persons.TeamsPlayers teamsPlayers, Models.Persons.TeamsStaff teamsStaff)
        {
            var teamId = penalty.Scorer.TeamId;

            teamsPlayers.TryGetPerson(teamId, penalty.PenaltyTakerId,
                out Models.Persons.Player penaltyTaker);

            return new Models.GameEvents.Penalty(
                ModelTranslator.Translate(penalty.Phase, penalty.Time),
                 penalty.TakenGameTime,
                 teamId,
                penalty.Id,
                penaltyTaker,
                penalty.ResultsInGoal);
        }

        public static Models.GameEvents.GameEvent Translate(Booking booking, Models.Persons.TeamsPlayers teamsPlayers, Models.Persons.TeamsStaff teamsStaff)
        {
            Models.Persons.Person person;
            // The booked member is tried first as a player, then as staff of the same team, so a
            // booking for a staff member still resolves to a person. If both lookups miss, person
            // is whatever the staff lookup outputs.
            if (teamsPlayers.TryGetPerson(booking.TeamId, booking.TeamMemberId, out Models.Persons.Player player))
            {
                person = player;
            }
            else
            {
                teamsStaff.TryGetPerson(booking.TeamId, booking.TeamMemberId, 
                    out Models.Persons.Staff staff);
                person = staff;
            }

            return new Models.GameEvents.Booking(
                ModelTranslator.Translate(booking.Phase, booking.Time),
                booking.TeamId,
                booking.Id,
                booking.CardType,
                person);
        }

        /// <summary>
        /// The team's full player collection is fetched once and passed to ModelTranslator for both
        /// ids; the flag is false for the incoming player and true for the outgoing one.
        /// </summary>
        public static Models.GameEvents.GameEvent Translate(Substitution substitution, Models.Persons.TeamsPlayers teamsPlayers, Models.Persons.TeamsStaff teamsStaff)
        {
            Domain.Events.TeamId teamId = substitution.TeamId;
            var persons = teamsPlayers.GetPersons(teamId);
            var playerIn = ModelTranslator.Translate(substitution.InPlayerId, false, substitution.TeamId, persons);
            var playerOut = ModelTranslator.Translate(substitution.OutPlayerId, true, substitution.TeamId, persons);

            return new Models.GameEvents.Substitution(ModelTranslator.Translate(substitution.Phase, substitution.Time),
                substitution.TeamId,
                substitution.Id,
                playerIn,
                playerOut);
        }

        /// <summary>
        /// Bookings are projected in input order and made into an array at once. Team is teamOne
        /// when TeamId is TeamOne and teamTwo for any other value. Player comes from
        /// GetPersonOrDefault, so an unknown member id does not throw here.
        /// </summary>
        public static BookingEvent[] TranslateBookingsEvents(IEnumerable<Booking> bookings, Models.GameSetup.Team teamOne, Models.GameSetup.Team teamTwo,
            Models.Persons.TeamsPlayers teamsPlayers)
        {
            return bookings.Select((s, i) =>
                new BookingEvent()
                {
                    CardType = s.CardType,
                    Reason = s.Reason,
                    Time = s.Time,
                    Team = s.TeamId == Domain.Events.TeamId.TeamOne ? teamOne : teamTwo,
                    Player = teamsPlayers.GetPersonOrDefault(s.TeamId, s.TeamMemberId)
                }).ToArray();
        }
    }
}
