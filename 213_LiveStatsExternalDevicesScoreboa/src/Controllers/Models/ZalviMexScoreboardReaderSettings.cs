/*
 * Settings for the ZalviMex reader, holding the device address that the controller passes to the
 * reader and into connection events.
 */
using QuadeTra.LiveStats.ExternalDevices.ScoreboardIntegration.Controllers.Models;

namespace LiveStats.ExternalDevices.ScoreboardIntegration.Controllers.Models
{
    public class ZalviMexScoreboardReaderSettings : ScoreboardReaderSettingsBase
    {
        private readonly ScoreboardInterfaceType scoreboardInterfaceType = ScoreboardInterfaceType.ZalviMexNetwork;

        public ZalviMexScoreboardReaderSettings()
        {
        }

        /// <summary>
        /// Lets subclasses report another interface type such as ZalviMexUsb, while the public
        /// constructor keeps ZalviMexNetwork.
        /// </summary>
        protected ZalviMexScoreboardReaderSettings(ScoreboardInterfaceType scoreboardInterfaceType)
        {
            this.scoreboardInterfaceType = scoreboardInterfaceType;
        }

        public string IpAddress { get; set; }

        public override ScoreboardInterfaceType ScoreboardInterfaceType => scoreboardInterfaceType;
    }
}
