using QuadeTra.LiveStats.Basketball.DataContracts;
using System;
using System.Collections.Generic;
using System.Linq;
using QuadeTra.LiveStats.Basketball.ReportingService.Scoresheet.Models;

namespace QuadeTra.LiveStats.Basketball.ReportingService.Scoresheet.Extensions
{
    public static class OfficialsExtensions
    {
        /// <summary>
        /// Gets the official's name and country code by role.
        /// </summary>
        /// <param name="officials">The officials.</param>
        /// <param name="role">The role.</param>
        /// <param name="upperCase">if set to <c>true</c> [upper case].</param>
        /// <returns>
        /// Format: "AaaA BbbB (COU)"
        /// </returns>
        public static string GetOfficialNameAndCountryCodeByRole(this IEnumerable<Official> officials,OfficialRole role, bool upperCase = true)
        {
            // Only the first official with the role is used; a duplicate role is ignored.
            var official = officials.FirstOrDefault(x => x.Role == role);
            if (official == null)
                return string.Empty;
            // The country suffix is dropped entirely when the code is blank, so no empty "()" is
            // printed.
            if (!string.IsNullOrWhiteSpace(official.CountryCode))
            {
                // The country code is always upper-cased, whatever upperCase says about the name.
                return $"{official.GetDisplayName(upperCase)} ({official.CountryCode.ToUpperInvariant()})";
            }
            else
            {
                return official.GetDisplayName(upperCase);
            }
        }

        /// <summary>
        /// A null role maps to null so the signature lookup finds nothing; any role outside this
        /// list throws.
        /// </summary>
        internal static SignatureTypeDto? ToSignatureType(this OfficialRole? value)
        {
            if (value == null)
                return null;
            
            // Each role maps to the signature of the same name.
            return value switch
            {
                OfficialRole.CrewChief => SignatureTypeDto.CrewChief,
                OfficialRole.Umpire1 => SignatureTypeDto.Umpire1,
                OfficialRole.Umpire2 => SignatureTypeDto.Umpire2,
                OfficialRole.ShotClockOperator => SignatureTypeDto.ShotClockOperator,
                OfficialRole.Timer => SignatureTypeDto.Timer,
                OfficialRole.Scorer => SignatureTypeDto.Scorer,
                OfficialRole.AssistantScorer => SignatureTypeDto.AssistantScorer,
                _ => throw new ArgumentOutOfRangeException(nameof(value), value, null)
            };
        }
    }
}
