/*
 * Holds a team color given as six hex digits, with or without a leading '#', and throws
 * FormatException for anything else; equality and string conversion both use the stored code.
 */
namespace QuadeTra.LiveStats.Basketball.Altavel.Domain
{
    using System.Collections.Generic;
    using System.Text.RegularExpressions;

    using QuadeTra.LiveStats.Domain;

    internal class TeamColor : ValueObjectBase
    {
        /// <summary>
        /// Matches exactly six hex digits in either case and nothing more.
        /// </summary>
        private readonly Regex regexColorCode = new Regex("^[a-fA-F0-9]{6}$");

        public TeamColor(string colorCode)
        {
            // TrimStart drops any number of leading '#' characters for the check, but Code keeps
            // the input as it was passed.
            var code = colorCode.TrimStart('#');
            if (!this.regexColorCode.IsMatch(code))
            {
                throw new System.FormatException("colorCode");
            }
            
            this.Code = colorCode;
        }

        public string Code { get; }

        public static implicit operator string(TeamColor teamColor)
        {
            return teamColor.Code;
        }

        public override string ToString()
        {
            return this.Code;
        }

        protected override IEnumerable<object> GetEqualityComponents()
        {
            yield return this.Code;
        }
    }
}
