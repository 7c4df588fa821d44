/*
 * A named qualifier with an optional value, serialized through QualifierJsonConverter. Clone
 * builds a new instance from the same name and value.
 */
using QuadeTra.LiveStats.Football.InVenueFeed.Serialization;
using Newtonsoft.Json;
using System.Runtime.Serialization;

namespace QuadeTra.LiveStats.Football.InVenueFeed.DataContracts.Action
{
  [DataContract]
  [JsonConverter(typeof(QualifierJsonConverter))]
  public class ActionQualifier
  {
    /// <summary>
    /// Get-only, so it can be set only through the constructor.
    /// </summary>
    public QualifierName Name { get; }
    public QualifierValue? Value { get; set; }

    public ActionQualifier(QualifierName name, QualifierValue? value = null)
    {
      Name = name;
      Value = value;
    }

    public ActionQualifier Clone()
    {
      return  new ActionQualifier(Name, Value);
    }
  }
}
