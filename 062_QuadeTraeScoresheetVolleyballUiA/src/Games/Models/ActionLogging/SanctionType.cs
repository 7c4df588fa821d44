/*
 * Grounds for a sanction, delay or improper request, serialized as camel-case strings.
 */
using System.Runtime.Serialization;

namespace QuadeTra.eScoresheet.Volleyball.UiAggregation.Games.Models.ActionLogging;

[DataContract]
public enum SanctionType
{
    [EnumMember(Value = "delay")] Delay,
    
    [EnumMember(Value = "improperRequest")] ImproperRequest,
}
