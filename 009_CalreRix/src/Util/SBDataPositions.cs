namespace CalreRix.Util
{
    public struct SBDataPositions
    {
        // please note that these are index positions, so the 1st character in the datastream is at position 0
        public const int MainClockStatus = 116; // indicates if the clock is running or stopped
        public const int MainClockMode = 117; // stop watch mode [colon or decimal]
        public const int PlayClockStatus = 118;
    };
}
