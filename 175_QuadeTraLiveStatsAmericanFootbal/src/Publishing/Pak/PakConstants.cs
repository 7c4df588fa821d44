/*
 * Holds fixed values for pak output: the version text, the padding character, and the team-size
 * and roster-size caps.
 */
namespace QuadeTra.LiveStats.AmericanFootball.Compatibility.Publishing.Pak
{
    internal static class PakConstants
    {
        public const string FpkVersion = "VERSION 4";
        public const char WhitespaceChar = ' ';

        public const int StartingPlayersPerTeam = 11;
        public const int RosterEntriesLimit = 111;
    }
}
