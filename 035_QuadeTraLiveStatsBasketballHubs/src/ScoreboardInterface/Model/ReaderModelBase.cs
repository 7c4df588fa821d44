/*
 * Common serialized shape of a scoreboard reader's state: its interface type, a listening flag and
 * its connection status. Each subclass fixes the interface type through this constructor and adds
 * its own connection details, and ReaderModelCreator picks which subclass to build.
 */
using System.Runtime.Serialization;
using LiveStats.ExternalDevices.ScoreboardIntegration.Controllers.Models;
using ScoreboardInterfaceType = QuadeTra.LiveStats.ExternalDevices.ScoreboardIntegration.Controllers.Models.ScoreboardInterfaceType;

namespace QuadeTra.LiveStats.Basketball.Hubs.ScoreboardInterface.Model
{
  [DataContract]
  public class ReaderModelBase
  {
    public ReaderModelBase(ScoreboardInterfaceType scoreboardInterfaceType)
    {
      ScoreboardInterfaceType = scoreboardInterfaceType;
    }

    [DataMember(Name = "scoreboardInterfaceType")]
    public ScoreboardInterfaceType ScoreboardInterfaceType { get; set; }

    [DataMember(Name = "isListening")]
    public bool IsListening { get; set; }

    [DataMember(Name = "connectionStatus")]
    public ConnectionStatus ConnectionStatus { get; set; }
  }
}
