/*
 * Supplies the allowed temperature ranges, one per unit, filled by the constructor so every
 * instance starts with both.
 */
using System.Runtime.Serialization;
using QuadeTra.LiveStats.Football.Domain.Events.Setup.Models;


namespace QuadeTra.LiveStats.Football.Configuration.FixtureConfiguration;

[DataContract]
public class TemperatureConfiguration
{
    [DataMember(Name = "temperatureRanges")]
    public TemperatureRange[] TemperatureRanges { get; set; }

    public TemperatureConfiguration()
    {
        // The two ranges cover the same span: -100 °C is -100 × 9/5 + 32 = -148 °F, and 100 °C is
        // 100 × 9/5 + 32 = 212 °F.
        TemperatureRanges = new[]
        {
            new TemperatureRange(TemperatureUnit.Celsius, maxValue: 100, minValue: -100),
            new TemperatureRange(TemperatureUnit.Fahrenheit, maxValue: 212, minValue: -148),
        };
    }
}
