/*
 * Settings for a direct network connection to the device. The address goes into the inherited
 * IpAddress property. The network reader uses port 1402 when PortNumber is zero or negative.
 */
using QuadeTra.LiveStats.ExternalDevices.ScoreboardIntegration.Controllers.Models;

namespace LiveStats.ExternalDevices.ScoreboardIntegration.Controllers.Models
{
    public class ZalviMexNetworkScoreboardReaderSettings : ZalviMexScoreboardReaderSettings
    {
        public int PortNumber { get; }

        public ZalviMexNetworkScoreboardReaderSettings(string ipAddress, int portNumber)
            : base(ScoreboardInterfaceType.ZalviMexNetwork)
        {
            IpAddress = ipAddress;
            PortNumber = portNumber;
        }
    }
}
