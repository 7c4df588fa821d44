/*
 * Declares a single conversion that maps one object to another, with both the input and the result
 * typed as object.
 */
namespace QuadeTra.LiveStats.Basketball.Hubs.GameSetup.Comparison;

public interface IPropertyValueFormatter
{
    object Format(object input);
}
