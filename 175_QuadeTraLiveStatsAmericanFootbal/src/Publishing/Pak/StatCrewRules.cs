/*
 * Fixed rule settings for StatCrew output: counts and field length are integers, while the yes/no
 * options are the single-letter strings Y or N.
 */
namespace QuadeTra.LiveStats.AmericanFootball.Compatibility.Publishing.Pak
{
    internal static class StatCrewRules
    {
        public const int PlaysForFirstDown = 4;
        public const int FieldLength = 100;
        public const int Rouge = 0;
        public const string SacksAsRushingYards = "Y";
        public const string FieldGoalAttemptsCountAsPlay = "Y";
        public const string PenaltiesCountAsPlay = "N";
        public const string FumbleAltavan = "Y";
    }
}
