/*
 * Picks a team member's first name or surname in local or international form by NamesFormat. A
 * null member yields an empty string. International falls back to the local name when the
 * international one is null, empty or whitespace, and any other NamesFormat throws
 * ArgumentOutOfRangeException.
 */
using QuadeTra.LiveStats.Basketball.DataContracts;
using QuadeTra.LiveStats.Basketball.DataContracts.Events.GameSetup;
using System;

namespace QuadeTra.LiveStats.Basketball.ReportingService.Scoresheet.Extensions
{
    public static class TeamMemberInfoExtensions
    {
        public static string GetFirstName(this TeamMemberInfoDtoV2 teamMember, NamesFormat namesFormat)
        {
            if (teamMember == null)
            {
                return string.Empty;
            }

            return namesFormat switch
            {
                NamesFormat.Local => teamMember.Name,
                NamesFormat.International => string.IsNullOrWhiteSpace(teamMember.InternationalName)
                    ? teamMember.Name
                    : teamMember.InternationalName,
                _ => throw new ArgumentOutOfRangeException(nameof(namesFormat), namesFormat, null)
            };
        }

        public static string GetLastName(this TeamMemberInfoDtoV2 teamMember, NamesFormat namesFormat)
        {
            if (teamMember == null)
            {
                return string.Empty;
            }

            // The surname falls back independently of the first name, so a member with only an
            // international first name shows it beside the local surname.
            return namesFormat switch
            {
                NamesFormat.Local => teamMember.Surname,
                NamesFormat.International => string.IsNullOrWhiteSpace(teamMember.InternationalSurname)
                    ? teamMember.Surname
                    : teamMember.InternationalSurname,
                _ => throw new ArgumentOutOfRangeException(nameof(namesFormat), namesFormat, null)
            };
        }
    }
}
