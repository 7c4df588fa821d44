/*
 * Scoreboard settings sent to clients; IsRequired makes DataContract deserialization reject input
 * that lacks canShowScoreboard.
 */
using System.Runtime.Serialization;

namespace QuadeTra.LiveStats.Basketball.Hubs.Scoreboard
{
  [DataContract]
  public class ScoreboardSettingsViewModel
  {
    [DataMember(Name = "canShowScoreboard", IsRequired = true)]
    public bool CanShowScoreboard { get; set; }

    [DataMember(Name = "scoreboardScreens")]
    public ScoreboardPage[] ScoreboardScreens { get; set; }
  }
}
