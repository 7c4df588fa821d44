/*
 * Turns one property value into a display form, with input and output both typed as object.
 */
namespace QuadeTra.LiveStats.Basketball.Altavel.Hubs.GameSetup.Comparison
{
    public interface IPropertyValueFormatter
    {
        object Format(object input);
    }
}
