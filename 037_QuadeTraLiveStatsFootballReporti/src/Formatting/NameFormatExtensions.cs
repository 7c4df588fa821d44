/*
 * Joins a person's first name and surname, either with a space or surname first with a comma; a
 * null part becomes empty text.
 */
using QuadeTra.LiveStats.Football.ReportingService.Reports.Models.Persons;

namespace QuadeTra.LiveStats.Football.ReportingService.Formatting
{
    public static class NameFormatExtensions
    {
        public static string GetFullName(this Person person)
        {
            return person.Name + " " + person.Surname;
        }

        public static string GetLastCommaFirstName(this Person person)
        {
            return person.Surname + ", " + person.Name;
        }
    }
}
