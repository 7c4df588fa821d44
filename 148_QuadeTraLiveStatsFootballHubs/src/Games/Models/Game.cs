/*
 * Aggregate data contract for one game as sent to clients. It bundles the fixture descriptor,
 * setup, print settings, option lists, live status, action containers, team in possession, danger
 * zone, ball location and delay message. It holds no logic of its own. printSettings, ballLocation
 * and isLoadedForPostGameEdits are the only members not marked required, since IsRequired defaults
 * to false.
 */
using System.Runtime.Serialization;
using QuadeTra.LiveStats.Aggregation;
using QuadeTra.LiveStats.Football.Hubs.Games.Printing;
using QuadeTra.LiveStats.Football.ReportingService.DataContracts;
using Newtonsoft.Json;
using QuadeTra.LiveStats.Football.Hubs.Games.Models.Containers;
using QuadeTra.LiveStats.Football.Hubs.Games.Models.DelayMessages;

namespace QuadeTra.LiveStats.Football.Hubs.Games.Models
{
    [DataContract]
    public class Game
    {
        [DataMember(Name = "descriptor", IsRequired = true)]
        public FixtureDescriptor Descriptor { get; set; }

        [DataMember(Name = "setup", IsRequired = true)]
        public Setup Setup { get; set; }

        [DataMember(IsRequired = false, Name = "printSettings")]
        public FixturePrintAndReportSettings PrintSettings { get; set; }

        [DataMember(Name = "configuration", IsRequired = true)]
        public Configuration Configuration { get; set; }

        [DataMember(Name = "status", IsRequired = true)]
        public Status Status { get; set; }
    
        [DataMember(IsRequired = true, Name = "actionContainers")]
        public ActionContainer[] ActionContainers { get; set; }

        [DataMember(IsRequired = true, Name = "teamInPossession")]
        public TeamId TeamInPossession { get; set; }

        [DataMember(IsRequired = true, Name = "dangerZone")]
        public DangerZone DangerZone { get; set; }

        [DataMember(IsRequired = false, Name = "ballLocation")]
        public Location BallLocation { get; set; }

        [DataMember(IsRequired = true, Name = "gameDelayMessage")]
        public GameDelayMessage GameDelayMessage { get; set; }

        [DataMember(Name = "isLoadedForPostGameEdits")]
        public bool IsLoadedForPostGameEdits { get; set; }
    }
}
