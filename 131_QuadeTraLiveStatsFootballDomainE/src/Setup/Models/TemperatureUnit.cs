/*
 * Unit of a temperature reading. Celsius, as value 0, is the default.
 */
namespace QuadeTra.LiveStats.Football.Domain.Events.Setup.Models
{
    public enum TemperatureUnit
    {
        Celsius,
        Fahrenheit
    }
}
