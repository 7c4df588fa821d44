/*
 * Marks whether a timeout entry opens or closes the timeout.
 */
using System.Runtime.Serialization;

namespace QuadeTra.eScoresheet.Volleyball.UiAggregation.Games.Models.ActionLogging;
[DataContract]
public enum TimeoutSubtype
{
    [EnumMember(Value = "start")] Start,
    
    [EnumMember(Value = "end")] End,
}
