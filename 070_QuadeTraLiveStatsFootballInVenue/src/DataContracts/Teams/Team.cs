using System;
using System.Linq;
using System.Runtime.Serialization;

namespace QuadeTra.LiveStats.Football.InVenueFeed.DataContracts.Teams
{
  /// <summary>
  /// A team as sent in the teams message; Clone copies the nested detail, officials and players so
  /// that edits to a copy do not reach the source.
  /// </summary>
  [DataContract]
  public class Team
  {
    /// <summary>
    /// Empty arrays rather than null, so that serialisation and callers iterating Players or
    /// TeamOfficials work on a fresh team.
    /// </summary>
    public Team()
    {
      Detail = new TeamDetail();
      TeamOfficials = Array.Empty<TeamOfficial>();
      Players = Array.Empty<Player>();
    }

    /// <summary>
    /// An identifier for the team
    /// </summary>
    [DataMember(Name = "teamNumber", EmitDefaultValue = false)]
    public int TeamNumber { get; set; }

    /// <summary>
    /// Details are a sub-entity containing descriptive data about the team. This information is typically used to populate a scoreboard or to display information about the team on a website.
    /// </summary>
    [DataMember(Name = "detail")]
    public TeamDetail Detail { get; set; }

    /// <summary>
    /// The player sub-entity is a list of players and their details. This will be used to populate player lists, game day sheets, box scores, and team rosters.
    /// </summary>
    [DataMember(Name = "players")]
    public Player[] Players { get; set; }

    /// <summary>
    /// The team officials sub-entity is a list of officials and their details. This information is typically used if your league would like to display a list of team officals for managers/assistant coaches/trainers associated with the team..
    /// </summary>
    [DataMember(Name = "teamOfficials")]
    public TeamOfficial[] TeamOfficials { get; set; }

    /// <summary>
    /// Deep copy: the arrays are rebuilt, not shared. A null array stays null, and a null element
    /// inside an array would throw, because the lambdas call Clone without a null check.
    /// </summary>
    internal Team Clone()
    {
      var c = (Team) MemberwiseClone();
      c.Detail = Detail?.Clone();
      c.TeamOfficials = TeamOfficials?.Select(item => item.Clone()).ToArray();
      c.Players = Players?.Select(item => item.Clone()).ToArray();
      return c;
    }
  }
}
