/*
 * Base for reader settings. Each subclass reports its interface type, which the controller copies
 * into connection events.
 */
using QuadeTra.LiveStats.ExternalDevices.ScoreboardIntegration.Controllers.Models;

namespace LiveStats.ExternalDevices.ScoreboardIntegration.Controllers.Models
{
    public abstract class ScoreboardReaderSettingsBase
    {
        public abstract ScoreboardInterfaceType ScoreboardInterfaceType { get; }
    }
}
