namespace QuadeTra.eScoresheet.Volleyball.RemoteDataPublisher.Contracts;

/// <summary>
/// The class of all constants in the namespace.
/// </summary>
public static class Constants
{
    /// <summary>
    /// The class defining reliability constants.
    /// </summary>
    public static class Reliability
    {
        /// <summary>
        /// Unreliable score.
        /// </summary>
        public const string Score = "Unreliable score";
    }
}
