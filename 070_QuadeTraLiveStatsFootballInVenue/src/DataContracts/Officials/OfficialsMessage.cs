/*
 * Officials message carrying arrays of match officials and statisticians, both empty by default.
 */
using System;
using System.Linq;
using System.Runtime.Serialization;
using QuadeTra.LiveStats.InVenueFeed.Serialization.Attributes;

namespace QuadeTra.LiveStats.Football.InVenueFeed.DataContracts.Officials
{
  [DataContract]
  [MessageType("officials")]
  public class OfficialsMessage : SequentialMessage
  {
    public OfficialsMessage()
    {
      MatchOfficials = Array.Empty<Official>();
      Statisticians = Array.Empty<Statistician>();
    }

    [DataMember(Name="matchOfficials")]
    public Official[] MatchOfficials { get; set; }

    [DataMember(Name = "statisticians")]
    public Statistician[] Statisticians { get; set; }

    public override MessageType MessageType => MessageType.Officials;

    public override SequentialMessage Clone()
    {
      var c = (OfficialsMessage)base.MemberwiseClone();
      // Clone copies each entry of both arrays. A null array becomes empty in the copy, while null
      // entries stay null.
      c.MatchOfficials = MatchOfficials?.Select(o=>o?.Clone()).ToArray() ?? Array.Empty<Official>();
      c.Statisticians = Statisticians?.Select(s => s?.Clone()).ToArray() ?? Array.Empty<Statistician>();
      return c;
    }
  }
}
