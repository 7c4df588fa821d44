/*
 * Describes one game official by first name, last name and role. GameInfoValue.UpdateOfficials
 * builds these from domain officials, and GetEqualityComponents yields all three fields for the
 * Equatable base to compare.
 */
using System.Collections.Generic;
using QuadeTra.LiveStats.Core;
using QuadeTra.LiveStats.IceHockey.Domain.Shared.Enums;

namespace QuadeTra.LiveStats.IceHockey.Compatibility.Aggregators.GameInfo.Models
{
    public class Official : Equatable
    {
        public string FirstName { get; set; }
        public string LastName { get; set; }
        public OfficialRole Role { get; set; }

        protected override IEnumerable<object> GetEqualityComponents()
        {
            yield return FirstName;
            yield return LastName;
            yield return Role;
        }
    }
}
