/*
 * Holds the message texts that validators write into flags and later search for by exact match.
 * Changing a text leaves flags already stored with the old wording unrecognised.
 */
namespace QuadeTra.LiveStats.IceHockey.SharedAggregators.ActionLogs.Validation
{
    public static class ValidationErrors
    {
        public const string UserSkipped = "This action was flagged by the user";
        public const string ActionGameClockOutOfSequence = "Action game clock is out of sequence";
        public static string MissingFoulStart = "Penalty missing one or more Foul Serve Start actions";
        public static string MissingFoulEnd = "Penalty missing one or more Foul Serve End actions";
        public const string FoulHasNoFoulType = "Penalty has a foul without a foul type";
        public const string FoulServeEndOutOfSequence = "Foul Serve End action should go after Foul Serve Start action";
        /// <summary>
        /// Unlike the other messages, this one holds a {0} composite-format placeholder.
        /// </summary>
        public const string ClockStoppingActionMissingFaceOff = "Faceoff is missing or its game clock does not match game clock of the {0}";
    }
}
