/*
 * Maps a report staff member's type to an English role label, Coach or Assistant coach; every
 * other staff type gets an empty string, so nothing is printed for it.
 */
using QuadeTra.LiveStats.Football.Domain.Events.Setup.Models;
using QuadeTra.LiveStats.Football.ReportingService.Reports.Models.Persons;
using Staff = QuadeTra.LiveStats.Football.ReportingService.Reports.Models.Persons.Staff;

namespace QuadeTra.LiveStats.Football.ReportingService.Formatting
{
    public static class StaffFormatExtensions
    {
        public static string GetFormattedType(this Staff staff)
        {
            switch (staff.Type)
            {
                case StaffType.Coach:
                    return "Coach";
                case StaffType.AssistantCoach:
                    return "Assistant coach";
                default:
                    return string.Empty;
            }
        }
    }
}
