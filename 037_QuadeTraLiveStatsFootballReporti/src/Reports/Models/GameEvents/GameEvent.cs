/*
 * Abstract base for timeline entries in a match report. The constructor copies the team, phase,
 * time and action id from the game time and derives a short half label from the phase; subclasses
 * supply the text, image and highlight flag. The protected static helpers turn players, staff or
 * any other person into short display names and return an empty string for null, so subclasses can
 * join the results with AndPrefixIfNotEmpty without leaving stray separators.
 */
using System;
using System.Linq;
using QuadeTra.LiveStats.Core;
using QuadeTra.LiveStats.Football.Aggregators;
using QuadeTra.LiveStats.Football.Domain.Events;
using QuadeTra.LiveStats.Football.Domain.Events.Phases;
using QuadeTra.LiveStats.Football.Domain.Events.Setup.Models;
using QuadeTra.LiveStats.Football.ReportingService.Properties;
using QuadeTra.LiveStats.Football.ReportingService.Reports.Models.Persons;
using Phase = QuadeTra.LiveStats.Football.Aggregators.Phase;
using Person = QuadeTra.LiveStats.Football.ReportingService.Reports.Models.Persons.Person;
using Player = QuadeTra.LiveStats.Football.ReportingService.Reports.Models.Persons.Player;
using Staff = QuadeTra.LiveStats.Football.ReportingService.Reports.Models.Persons.Staff;

namespace QuadeTra.LiveStats.Football.ReportingService.Reports.Models.GameEvents
{
    public abstract class GameEvent : IIdentifiable<int>
    {
        public abstract string FormattedText { get; }
        public abstract bool Highlight { get; }
        public abstract string Image { get; }
        public int Id { get; }
        public string Half { get; }
        public virtual TimeSpan Time { get; }
        public Phase Phase { get; }
        public TeamId Team { get; }


        protected GameEvent(GameTime gameTime, TeamId team, int gameActionId)
        {
            Team = team;
            Phase = gameTime.Phase;
            Half = PhaseToHalfString(Phase);
            Time = gameTime.Time;
            Id = gameActionId;
        }

        protected static string FormatPlayerOrEmpty(Player player)
        {
            if (player == null)
                return string.Empty;

            // Only the first character of the first name is used as an initial, e.g. number 9,
            // name "Xy", surname "Zed" gives "9 X. Zed"; a null or empty first name drops the
            // initial.
            return !string.IsNullOrEmpty(player.Name)
                ? $"{player.Number} {player.Name.First()}. {player.Surname}"
                : $"{player.Number} {player.Surname}";
        }

        protected static string FormatStaffOrEmpty(Staff staff)
        {
            if (staff == null)
                return string.Empty;

            // Any staff type other than AssistantCoach is labelled "Coach".
            var title = staff.Type == StaffType.AssistantCoach ? "Asst. Coach" : "Coach";

            return !string.IsNullOrEmpty(staff.Name)
                ? $"{title}, {staff.Name.First()}. {staff.Surname}"
                : $"{title}, {staff.Surname}";
        }

        protected static string FormatPersonOrEmpty(Person person)
        {
            if (person == null)
                return string.Empty;

            // Players and staff get their own formats; any other person gets only an initial and a
            // surname.
            if (person is Player player)
                return FormatPlayerOrEmpty(player);
            if (person is Staff staff)
                return FormatStaffOrEmpty(staff);

            return !string.IsNullOrEmpty(person.Name) ?
                $"{person.Name.First()}. {person.Surname}" :
                person.Surname;
        }

        protected static string AndPrefixIfNotEmpty(string text, string prefix)
        {
            // An empty text is returned unchanged, so callers never get a lone prefix; a null text
            // comes back as null.
            return !string.IsNullOrEmpty(text) ? 
                prefix + text :
                text;
        }

        private static string PhaseToHalfString(Phase phase)
        {
            string prefix = String.Empty;

            // Example: an extra-time phase with number 1 gives ExtraTimeShort + " " + HalfShort +
            // "1"; every other phase type gets no prefix.
            if (phase.Type == PhaseType.ExtraTime)
                prefix = Resources.ExtraTimeShort + " ";

            return prefix + Resources.HalfShort + phase.Number.ToString();
        }
    }
}
