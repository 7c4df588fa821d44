using QuadeTra.LiveStats.ExternalDevices.ScoreboardIntegration.Output;

namespace QuadeTra.LiveStats.ExternalDevices.ScoreboardIntegration.ModelActivator
{
    /// <summary>
    /// An activator that can create models from Scoreboard input
    /// </summary>
    /// <typeparam name="T">The type of model that is being created</typeparam>
    public interface IScoreboardModelActivator<out T> where T : ScoreboardModelBase
    {
        /// <summary>
        /// Creates a new instance of Scoreboard from scoreboard input
        /// </summary>
        T CreateInstance(string scoreboardInput);
    }
}
