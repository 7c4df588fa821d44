/*
 * Serialized result of starting a scoreboard interface, pairing the interface type with a message
 * for clients.
 */
using LiveStats.ExternalDevices.ScoreboardIntegration.Controllers.Models;
using System.Runtime.Serialization;

namespace QuadeTra.LiveStats.Basketball.Hubs.ScoreboardInterface.Model
{
    [DataContract]
    public class StartInterfaceResultModel
    {
        [DataMember(Name = "scoreboardInterfaceType")]
        public ScoreboardInterfaceType ScoreboardInterfaceType { get; set; }

        [DataMember(Name = "message")]
        public string Message { get; set; }
    }
}
