/*
 * Match official: a Person plus an official type. Clone makes a shallow MemberwiseClone copy.
 */
using System.Runtime.Serialization;
using OfficialType = QuadeTra.LiveStats.Football.Domain.Events.Setup.Models.OfficialType;

namespace QuadeTra.LiveStats.Football.InVenueFeed.DataContracts.Officials
{
  [DataContract]
  public class Official : Person
  {
    [DataMember(Name = "officialType")]
    public OfficialType OfficialType { get; set; }

    public Official Clone()
    {
      return (Official)MemberwiseClone();
    }
  }
}
