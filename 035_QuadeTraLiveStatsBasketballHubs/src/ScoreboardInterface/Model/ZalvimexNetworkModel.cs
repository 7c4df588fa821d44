/*
 * Serializable reader model for a network interface: it holds an IP address, a bot number, a
 * device type and a listening flag, and its overridden interface type is fixed.
 */
using System.Runtime.Serialization;
using LiveStats.ExternalDevices.ScoreboardIntegration.Controllers.Models;

namespace QuadeTra.LiveStats.Basketball.Hubs.ScoreboardInterface.Model
{
    [DataContract]
    public class ZalvimexNetworkModel : ReaderModelBase
    {
        /// <summary>
        /// Uses the same "ipAddress" and "botNumber" member names as the connection models, so
        /// those fields serialize the same way in both shapes.
        /// </summary>
        [DataMember(Name = "ipAddress")]
        public string IpAddress { get; set; }

        [DataMember(Name = "botNumber")]
        public int BotNumber { get; set; }

        /// <summary>
        /// Sent as data and independent of the override below, which always reports
        /// ZalvimexNetwork.
        /// </summary>
        [DataMember(Name = "deviceType")]
        public ScoreboardInterfaceType DeviceType { get; set; }

        [DataMember(Name = "isListening")]
        public bool IsListening { get; set; }

        public override ScoreboardInterfaceType ScoreboardInterfaceType => ScoreboardInterfaceType.ZalvimexNetwork;
    }
}
