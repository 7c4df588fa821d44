using ScoreboardOutput = QuadeTra.LiveStats.ExternalDevices.ScoreboardIntegration.Output;

namespace QuadeTra.LiveStats.ExternalDevices.ScoreboardIntegration.ModelActivator
{
    /// <summary>
    /// Covariant, so an activator of a derived model can be used where one for a base model is
    /// expected.
    /// </summary>
    public interface IScoreboardModelActivator<out T> where T : ScoreboardOutput.ScoreboardModelBase
    {
        /// <summary>
        /// Converts string data into ZalviMex model value for communicating with ZalviMex network.
        /// </summary>
        /// <param name="scoreboardInput">The scoreboard input value.</param>
        /// <returns>The ScoreboardData instance.</returns>
        T CreateInstance(string scoreboardInput);
    }
}
