namespace QuadeTra.LiveStats.Basketball.DataTransfer.RemoteDataStoreCommunication
{
    public class RemoteGameStatus
    {
        public string FixtureId { get; set; }
        public bool GameExists { get; set; }
        /// <summary>
        /// True only when the game exists and is not finalized. A missing game is never in
        /// progress.
        /// </summary>
        public bool IsGameInProgress => GameExists && !IsGameFinalized;
        public bool IsGameFinalized { get; set; }
        public bool IsGameLocked { get; set; }
        public bool IsGameLockedByThisMachine { get; set; }
        public Metadata Metadata { get; set; }
    }
}
