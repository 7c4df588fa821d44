namespace QuadeTra.LiveStats.ALTAVAN.Compatibility.Basketball.Publishing.DataContracts
{
    /// <summary>
    /// Exists solely so sorting can happen for players and coaches.
    /// </summary>
    public interface IPlayingTimeStats
    { 
        /// <summary>
        /// Used as the sort key for players and coaches.
        /// </summary>
        double TotalMinutesPlayed { get; }
        /// <summary>
        /// Whole minutes as written to the output. SecondsPlayedIndicator carries the part that
        /// whole minutes cannot show.
        /// </summary>
        int MinutesPlayed { get; set; }

        /// <summary>
        /// Free-form text flag that goes alongside the whole minutes.
        /// </summary>
        string SecondsPlayedIndicator { get; set; }
    }
}
