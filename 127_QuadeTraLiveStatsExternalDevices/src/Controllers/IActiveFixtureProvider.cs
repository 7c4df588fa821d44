namespace QuadeTra.LiveStats.ExternalDevices.ScoreboardIntegration.Controllers
{
    /// <summary>
    /// Supplies the fixture that scoreboard data should be attached to.
    /// </summary>
    public interface IActiveFixtureProvider
    {
        /// <summary>
        /// Gets the ID of the active fixture.
        /// </summary>
        /// <returns>The ID of the active fixture if there is one</returns>
        public string GetActiveFixtureId();
    }
}
