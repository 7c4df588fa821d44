/*
 * Abstract data contract inherited by the connected and disconnected models, serializing an
 * interface type, an IP address and a bot number under camel-case member names, so each subclass
 * sends the same payload.
 */
using System.Runtime.Serialization;
using LiveStats.ExternalDevices.ScoreboardIntegration.Controllers.Models;

namespace QuadeTra.LiveStats.Basketball.Hubs.ScoreboardInterface.Model
{
    [DataContract]
    public abstract class InterfaceConnectionModelBase
    {
        [DataMember(Name = "interfaceType")]
        public ScoreboardInterfaceType InterfaceType { get; set; }

        [DataMember(Name = "ipAddress")]
        public string IpAddress { get; set; }

        [DataMember(Name = "botNumber")]
        public int BotNumber { get; set; }
    }
}
