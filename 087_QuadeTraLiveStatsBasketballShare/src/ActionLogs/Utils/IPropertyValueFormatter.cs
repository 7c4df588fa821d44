/*
 * Maps one property value to a formatted value, both typed as object.
 */
namespace QuadeTra.LiveStats.Basketball.SharedAggregators.ActionLogs.Utils;

public interface IPropertyValueFormatter
{
    object Format(object input);
}
