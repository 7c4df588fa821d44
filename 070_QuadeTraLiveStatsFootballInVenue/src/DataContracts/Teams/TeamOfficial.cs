using System.Runtime.Serialization;

namespace QuadeTra.LiveStats.Football.InVenueFeed.DataContracts.Teams
{
  /// <summary>
  /// A coach or other staff member attached to a team. Clone is shallow for the same reason as
  /// Player.
  /// </summary>
  [DataContract]
  public class TeamOfficial : Person
  {
    /// <summary>
    /// Official type, such as “COACH”.
    /// </summary>
    [DataMember(Name = "officialType")]
    public TeamOfficialType OfficialType { get; set; }

    /// <summary>
    /// Scoreboard name.
    /// </summary>
    [DataMember(Name = "scoreboardName")]
    public string ScoreboardName { get; set; }

    /// <summary>
    /// Fields are an enum and strings, so MemberwiseClone gives an independent copy.
    /// </summary>
    internal TeamOfficial Clone()
    {
      return (TeamOfficial) MemberwiseClone();
    }
  }
}
