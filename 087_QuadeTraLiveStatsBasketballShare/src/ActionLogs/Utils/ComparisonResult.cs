/*
 * Immutable record of one differing property, serialized as a data contract. It holds the display
 * name, both formatted values and the key used to display it. The values are typed object so
 * formatters can return any type.
 */
using System.Runtime.Serialization;
using QuadeTra.LiveStats.Basketball.SharedAggregators.ActionLogs.Models.Common;

namespace QuadeTra.LiveStats.Basketball.SharedAggregators.ActionLogs.Utils;

[DataContract]
public class ComparisonResult
{
    [DataMember(Name = "propertyName", IsRequired = true)]
    public string PropertyName { get; }

    [DataMember(Name = "currentValue", IsRequired = true)]
    public object CurrentValue { get; }

    [DataMember(Name = "comparedValue", IsRequired = true)]
    public object ComparedValue { get; }

    [DataMember(Name = "displayKey", IsRequired = true)]
    public DisplayKey DisplayKey { get; }

    public ComparisonResult(string propertyName, object currentValue, object comparedValue, DisplayKey displayKey)
    {
        PropertyName = propertyName;
        CurrentValue = currentValue;
        ComparedValue = comparedValue;
        DisplayKey = displayKey;
    }
}
