/*
 * Pass-through formatter that returns its input unchanged.
 */
namespace QuadeTra.LiveStats.Basketball.SharedAggregators.ActionLogs.Utils;

public class DefaultFormatter : IPropertyValueFormatter
{
    public object Format(object input)
    {
        return input;
    }
}
