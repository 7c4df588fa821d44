/*
 * Teams message whose default holds two teams numbered 1 and 2.
 */
using System.Linq;
using System.Runtime.Serialization;
using QuadeTra.LiveStats.InVenueFeed.Serialization.Attributes;

namespace QuadeTra.LiveStats.Football.InVenueFeed.DataContracts.Teams
{
  [DataContract, MessageType("teams")]
  public class TeamsMessage : SequentialMessage
  {
    public TeamsMessage()
    {
      Teams = new[]
      {
        new Team
        {
          TeamNumber = 1
        },
        new Team
        {
          TeamNumber = 2
        }
      };
    }

    [DataMember(Name = "teams")]
    public Team[] Teams { get; set; }

    public override MessageType MessageType => MessageType.Teams;

    public override SequentialMessage Clone()
    {
      var c = (TeamsMessage) MemberwiseClone();
      // Clone copies each team into a new array, and a null Teams array stays null.
      c.Teams = Teams?.Select(item => item.Clone()).ToArray();
      return c;
    }
  }
}
