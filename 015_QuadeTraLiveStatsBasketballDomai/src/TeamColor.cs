/*
 * Validates and holds a six-digit hex color code and supplies that code as its only equality
 * component.
 */
using System.Collections.Generic;
using System.Text.RegularExpressions;
using QuadeTra.LiveStats.Domain;

namespace QuadeTra.LiveStats.Basketball.Domain
{
    internal class TeamColor : ValueObjectBase
    {
        public string Code { get; }

        private readonly Regex _regexColorCode = new Regex("^[a-fA-F0-9]{6}$");

        public TeamColor(string colorCode)
        {
            var colorCodeToTest = colorCode.TrimStart('#');
            // TrimStart drops every leading '#', so "#A1B2C3" passes while "A1B2C" fails; a null
            // code fails at TrimStart.
            if (!_regexColorCode.IsMatch(colorCodeToTest))
                throw new System.FormatException("colorCode");

            // Code keeps the input as given, including any '#'.
            Code = colorCode;
        }
        
        public static implicit operator string(TeamColor teamColor)
        {
            return teamColor.Code;
        }

        public override string ToString()
        {
            return Code;
        }

        protected override IEnumerable<object> GetEqualityComponents()
        {
            yield return Code;
        }
    }
}
