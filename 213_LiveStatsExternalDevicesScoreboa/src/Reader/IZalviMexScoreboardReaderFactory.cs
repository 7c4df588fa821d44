/*
 * Abstraction for choosing a scoreboard reader. Given a model activator and settings, an
 * implementation returns a reader that turns device messages into TModel instances. The
 * implementation in this library returns null for unsupported interface types.
 */
using LiveStats.ExternalDevices.ScoreboardIntegration.Controllers.Models;
using QuadeTra.LiveStats.ExternalDevices.ScoreboardIntegration.Controllers.Models;
using QuadeTra.LiveStats.ExternalDevices.ScoreboardIntegration.ModelActivator;
using QuadeTra.LiveStats.ExternalDevices.ScoreboardIntegration.Output;

namespace LiveStats.ExternalDevices.ScoreboardIntegration.Reader
{
    public interface IZalviMexScoreboardReaderFactory<TModel> where TModel : ScoreboardModelBase
    {
        ZalviMexScoreboardReader<TModel> GetZalvimexScoreboardReader(
            IScoreboardModelActivator<TModel> activator,
            ZalviMexScoreboardReaderSettings settings);
    }
}
