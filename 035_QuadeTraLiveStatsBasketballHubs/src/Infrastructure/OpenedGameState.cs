namespace QuadeTra.LiveStats.Basketball.Hubs.Infrastructure
{
    /// <summary>
    /// The game the game manager holds open: its fixture id, and whether it was opened for
    /// post-game edits.
    /// </summary>
    internal sealed class OpenedGameState
    {
        public string FixtureId { get; set; }

        public bool OpenedForPostGameEdits { get; set; }
    }
}
