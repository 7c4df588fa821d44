/*
 * Status snapshot for one bot, combining two ScoreConnectData entries for scoreboard data and
 * network with flags for the bot-server connection, a local upstream, and updates or bot
 * configuration in progress.
 */
using System.Runtime.Serialization;

namespace QuadeTra.LiveStats.Basketball.Hubs.ScoreboardInterface.Model;

[DataContract]
public sealed class ScoreConnectStatus
{
    [DataMember(Name = "botNumber")]
    public int BotNumber { get; set; }

    [DataMember(Name = "scoreBoardData")]
    public ScoreConnectData ScoreBoardData { get; set; }

    [DataMember(Name = "network")]
    public ScoreConnectData Network { get; set; }

    [DataMember(Name = "isConnectedToBotServer")]
    public bool IsConnectedToBotServer { get; set; }

    [DataMember(Name = "hasLocalUpstream")]
    public bool HasLocalUpstream { get; set; }
    [DataMember(Name = "updateInProgress")]
    public bool UpdateInProgress { get; set; }
    /// <summary>
    /// Data is a free string whose format this contract does not define.
    /// </summary>
    [DataMember(Name = "data")]
    public string Data { get; set; }
    [DataMember(Name = "botConfigurationInProgress")]
    public bool BotConfigurationInProgress { get; set; }
}
