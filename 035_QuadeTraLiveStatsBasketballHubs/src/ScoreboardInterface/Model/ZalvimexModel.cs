using System.Runtime.Serialization;

namespace QuadeTra.LiveStats.Basketball.Hubs.ScoreboardInterface.Model;

/// <summary>
/// Zalvimex connection settings; a null Port leaves the port choice to the code that reads this
/// model.
/// </summary>
[DataContract]
public sealed class ZalvimexModel
{
    [DataMember(Name = "scoreboardInterfaceType")]
    public ScoreboardInterfaceType ScoreboardInterfaceType { get; set; }

    [DataMember(Name = "botNumber")]
    public int BotNumber { get; set; }

    [DataMember(Name = "externalIpAddress")]
    public string ExternalIpAddress { get; set; }

    [DataMember(Name = "port")]
    public int? Port { get; set; }
}
