/*
 * Person with an optional official role and a flag saying whether the official is selected.
 */
using System.Runtime.Serialization;

namespace QuadeTra.eScoresheet.Volleyball.UiAggregation.Games.Models.Setup;

[DataContract]
public class Official : Person
{
    [DataMember(Name ="officialType")] 
    public OfficialType? OfficialType {get;set;}

    [DataMember(Name = "isSelected")] 
    public bool IsSelected { get; set; }
}
