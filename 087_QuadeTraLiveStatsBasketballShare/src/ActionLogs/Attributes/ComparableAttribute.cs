using QuadeTra.LiveStats.Basketball.SharedAggregators.ActionLogs.Models.Common;

namespace QuadeTra.LiveStats.Basketball.SharedAggregators.ActionLogs.Attributes;

/// <summary>
/// This attribute is used to mark properties that are relevant for comparing two action objects.
/// These are properties that will be incorporated in the action summary/caption line.
/// </summary>
[AttributeUsage(AttributeTargets.Property)]
public sealed class ComparableAttribute : Attribute
{
    /// <summary>
    /// Describes how to format the property in the caption line.
    /// This is the key which will be used as the format string in
    /// format '{Action.[key]}'.
    /// </summary>
    public required DisplayKey Key { get; set; }

    /// <summary>
    /// This is the type that will be used to format the property and will contain logic
    /// for formatting and deciding when a value is considered changed.
    /// </summary>
    public Type? FormatterType { get; set; }
}
