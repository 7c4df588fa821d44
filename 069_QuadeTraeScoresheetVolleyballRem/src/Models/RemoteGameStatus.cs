namespace QuadeTra.eScoresheet.Volleyball.RemoteDataStore.Models
{
    /// <summary>
    /// Snapshot of one fixture's state in the cloud store. IsGameInProgress is computed from the
    /// two flags above it, so it is false whenever GameExists is false.
    /// </summary>
    public class RemoteGameStatus
    {
        public string FixtureId { get; set; }

        /// <summary>
        /// The fixture has been uploaded to the cloud.
        /// </summary>
        public bool GameExists { get; set; }

        /// <summary>
        /// The fixture has been finalized.
        /// </summary>
        public bool IsGameFinalized { get; set; }

        /// <summary>
        /// The fixture has been uploaded, and is not yet finalized.
        /// </summary>
        public bool IsGameInProgress => GameExists && !IsGameFinalized;

        /// <summary>
        /// The fixture as been previously locked at least once, possibly by another ecommissioner.
        /// </summary>
        public bool IsGameLocked { get; set; }

        /// <summary>
        /// The fixture is currently locked by this application on this computer.
        /// </summary>
        public bool IsGameLockedByThisMachine { get; set; }

        public FixtureMetadata Metadata { get; set; }
    }
}
