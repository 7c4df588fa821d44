/*
 * Represents a substitution in the match timeline; substitutions are never highlighted. Unlike the
 * other events here, its text is rebuilt on every read from the stored incoming and outgoing
 * entries. Either side may be missing; that side is then left out, and so is the separator between
 * the two sides.
 */
using QuadeTra.LiveStats.Football.Domain.Events;
using QuadeTra.LiveStats.Football.ReportingService.Properties;

namespace QuadeTra.LiveStats.Football.ReportingService.Reports.Models.GameEvents
{
    public sealed class Substitution : GameEvent
    {
        private SubstitutionPlayer subbedIn { get; }
        private SubstitutionPlayer subbedOut { get; }

        public override string FormattedText => FormatData();
        public override bool Highlight => false;
        public override string Image => "data:image/png;base64,iVBORw0KGgoAAAANSUhEUgAAAEgAAABICAYAAABV7bNHAAAAGXRFWHRTb2Z0d2FyZQBBZG9iZSBJbWFnZVJlYWR5ccllPAAAAfBJREFUeNrs2ttRg0AUBmA4QwGWwgMFaAHMaAdaiXaQEmIHOmwBpgAeUgJ2YAcJKJlhogJ7ObuH3f+f2eEh4ZIPlr0lP51OGfJ/CATzKeY+zPNc9MXXdV0OW6XU0dUxr2vUZp+gEedjKBcoVLHfODdjYUOijeNcwoZEEeCwIlEkOGxIFBEOCxJFhuMciSLEuUa6jxLIEmeK9NYf6zEqIEc40+xNkSgBHCskSgTHGIkSwjFCosRwtJEoQRwtJEoUZzUSJYyzCokSx1lEyucm7TmmXAXiTPPQNM17UCAD0Jd+82y4+0EpdaezQzRz0r4CIAABCEAhU7g8WNu2pUXzfayq6itqoD67vtwa7js0xwdUMbyDAAQgBEAAGtMBaD6fAEIVAxCAAAQgACEAAhBLig1c42tmPpHWRQ+klOpc/FBUMQABCEDRtWIG61w2f2kp+/PpfN/LOtpSKzYA7T3drJ0OTvazjha2ivV3aOiDPAl76r9xfK3CLr6DhCF5xVn9khaC5B1HqxULjBQER7uZD4QUDMeoH+QZKSiOcUfRE1JwHKueNDOSCBzroQYTkhgcJ2Mxx0iicJwNVh0hicNxOpq3RBKJ43y6wxBJLI5zIAMk0TgsQBpI4nHYgFYgbQKHFWgGaTM47EB/IG0KZ8hZgAEAZvrG3H4GwrMAAAAASUVORK5CYII=";

        public Substitution(GameTime gameTime, TeamId teamId, int substitutionId, SubstitutionPlayer playerIn,
            SubstitutionPlayer playerOut) : base(gameTime, teamId, substitutionId)
        {
            subbedIn = playerIn;
            subbedOut = playerOut;
        }

        private string FormatData()
        {
            // Null-conditional access lets a missing entry, or an entry with no player, format as
            // an empty string.
            var inText = FormatPlayerOrEmpty(subbedIn?.Player);
            var outText = FormatPlayerOrEmpty(subbedOut?.Player);

            var formattedIn = string.IsNullOrEmpty(inText) ? inText : inText + ", " + Resources.SubIn;
            var formattedOut = string.IsNullOrEmpty(outText) ? outText : outText + ", " + Resources.SubOut;
            
            // Example: in "4 A. B" and out "8 C. D" give "4 A. B, " + SubIn + " - 8 C. D, " +
            // SubOut; with only one side the result is that side alone, and with neither side it
            // is empty.
            var separator = (!string.IsNullOrEmpty(formattedIn) && !string.IsNullOrEmpty(formattedOut)) ? " - " : "";

            return formattedIn + separator + formattedOut;
        }
    }
    
    /// <summary>
    /// Holds one side of a substitution: the team, the player and whether this side is the one
    /// leaving; Substitution reads only its Player.
    /// </summary>
    public sealed class SubstitutionPlayer
    {
        public SubstitutionPlayer(TeamId teamId, Persons.Player player, bool isOut)
        {
            TeamId = teamId;
            Player = player;
            IsOut = isOut;
        }

        public TeamId TeamId { get; }
        public Persons.Player Player { get; }
        public bool IsOut { get; }
    }
}
