/*
 * Gives a team member's first name or surname for the requested names format. Local returns the
 * stored Name or Surname. International returns the international variant unless it is null, empty
 * or whitespace, and then falls back to the local value. A null member produces an empty string,
 * and an unknown format throws ArgumentOutOfRangeException.
 */
using System;
using QuadeTra.LiveStats.Basketball.DataContracts;
using QuadeTra.LiveStats.Basketball.DataContracts.Events.GameSetup;

namespace QuadeTra.LiveStats.Basketball.GameDetails.Extensions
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

        /// <summary>
        /// The surname falls back independently of the first name, so mixed international and local
        /// parts can result.
        /// </summary>
        public static string GetLastName(this TeamMemberInfoDtoV2 teamMember, NamesFormat namesFormat)
        {
            if (teamMember == null)
            {
                return string.Empty;
            }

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
