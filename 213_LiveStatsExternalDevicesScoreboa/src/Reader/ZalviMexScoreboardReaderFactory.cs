/*
 * Chooses the concrete reader from the settings' interface type: ZalviMexNetwork gives the direct
 * TCP reader and ZalviMexCloud gives the cloud library reader. Both receive the same activator and
 * settings.
 */
using LiveStats.ExternalDevices.ScoreboardIntegration.Controllers.Models;
using QuadeTra.LiveStats.ExternalDevices.ScoreboardIntegration.Controllers.Models;
using QuadeTra.LiveStats.ExternalDevices.ScoreboardIntegration.ModelActivator;
using QuadeTra.LiveStats.ExternalDevices.ScoreboardIntegration.Output;

namespace LiveStats.ExternalDevices.ScoreboardIntegration.Reader
{
    public class ZalviMexScoreboardReaderFactory<TModel> : IZalviMexScoreboardReaderFactory<TModel>
        where TModel : ScoreboardModelBase
    {
        public ZalviMexScoreboardReader<TModel> GetZalvimexScoreboardReader(
            IScoreboardModelActivator<TModel> activator,
            ZalviMexScoreboardReaderSettings settings)
        {
            switch (settings.ScoreboardInterfaceType)
            {
                case ScoreboardInterfaceType.ZalviMexNetwork:
                    return new ZalviMexScoreboardNetworkReader<TModel>(activator, settings);
                case ScoreboardInterfaceType.ZalviMexCloud:
                    return new ZalviMexScoreboardCloudReader<TModel>(activator, settings);
            }

            // Any other interface type returns null instead of throwing, so callers need to check
            // the result before calling Start.
            return null;
        }
    }
}
