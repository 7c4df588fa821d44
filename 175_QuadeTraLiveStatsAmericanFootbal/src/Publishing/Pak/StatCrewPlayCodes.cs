/*
 * Lists the StatCrew play-by-play command codes as string constants, and each of them ends in a
 * colon. Lateral is the only code written as a symbol rather than letters.
 */
namespace QuadeTra.LiveStats.AmericanFootball.Compatibility.Publishing.Pak
{
    public static class StatCrewPlayCodes
    {
        public const string Lateral = "+:";
        public const string DownedPunt = "DN:";
        public const string FairCatch = "FC:";
        public const string OutOfBounds = "OB:";
        /// <summary>
        /// Code lengths vary, from Lateral's two characters to DOWNS: at six, so code that matches
        /// these prefixes cannot assume a fixed width.
        /// </summary>
        public const string Penalty = "PEN:";
        public const string Tackle = "TACK:";
        public const string Timeout = "TOUT:";
        public const string Touchback = "TB:";

        public const string Downs = "DOWNS:";
        public const string EndOfHalf = "HALF:";
        public const string FieldGoal = "FG:";
        public const string Fumble = "FUMB:";
        public const string Interception = "INT:";
        public const string Kickoff = "KO:";
        public const string Pass = "PASS:";
        public const string Punt = "PUNT:";
        public const string Rush = "RUSH:";
        public const string Safety = "SAF:";
        public const string Touchdown = "TD:";
    }
}
