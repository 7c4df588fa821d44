using QuadeTra.LiveStats.ExternalDevices.ScoreboardIntegration.Output;
using ScoreboardActivator = QuadeTra.LiveStats.ExternalDevices.ScoreboardIntegration.ModelActivator;
using QuadeTra.LiveStats.ExternalDevices.ScoreboardIntegration.Controllers.Models;

namespace QuadeTra.LiveStats.ExternalDevices.ScoreboardIntegration.Controllers
{
    /// <summary>
    /// Adds reader setup and connecting to the events and disconnect of the reader interface it
    /// extends.
    /// </summary>
    public interface IScoreboardInterfaceController<T> : IScoreboardInterfaceReader<T> where T : ScoreboardModelBase
    {
        /// <summary>
        /// Sets up a ScoreboardReader.
        /// </summary>
        /// <param name="fixtureId">The ID of the fixture this ScoreboardReader is responsible for.</param>
        /// <param name="activator">The ScoreboardData to ScoreboardInput factory.</param>
        /// <param name="scoreboardReaderSettings">Scoreboard Reader Settings.</param>
        public void SetScoreboardReader(string fixtureId, ScoreboardActivator.IScoreboardModelActivator<T> activator,
            ScoreboardReaderSettings scoreboardReaderSettings);

        /// <summary>
        /// Sets up a ScoreboardReader from an existing reader instance.
        /// </summary>
        /// <param name="fixtureId">The ID of the fixture this ScoreboardReader is responsible for.</param>
        /// <param name="scoreboardReader">The ScoreboardReader instance to use to receive inputs.</param>
        /// <param name="scoreboardReaderSettings">Scoreboard Reader Settings.</param>
        public void SetScoreboardReader(string fixtureId, IScoreboardReader<T> scoreboardReader,
            ScoreboardReaderSettings scoreboardReaderSettings);

        /// <summary>
        /// Connects to the Scoreboard using the ScoreboardReader.
        /// </summary>
        void Connect();

        /// <summary>
        /// The settings of the current ScoreboardReader.
        /// </summary>
        ScoreboardReaderSettings CurrentScoreboardReaderSettings { get; }
    }
}
