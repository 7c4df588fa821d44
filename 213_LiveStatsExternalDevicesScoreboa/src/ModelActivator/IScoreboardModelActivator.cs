/*
 * Factory that builds a scoreboard model from one cleaned frame of device text.
 */
using LiveStats.ExternalDevices.ScoreboardIntegration.Output;

namespace LiveStats.ExternalDevices.ScoreboardIntegration.ModelActivator
{
    public interface IScoreboardModelActivator<out T> where T : ScoreboardModelBase
    {
        T CreateInstance(string scoreboardInput);
    }
}
