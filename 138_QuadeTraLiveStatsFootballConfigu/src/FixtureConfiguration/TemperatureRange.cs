/*
 * Holds one unit's temperature bounds. Because the setters are private, code sets them only
 * through the constructor, though the serializer still fills them when reading.
 */
using System.Runtime.Serialization;
using QuadeTra.LiveStats.Football.Domain.Events.Setup.Models;


namespace QuadeTra.LiveStats.Football.Configuration.FixtureConfiguration;

[DataContract]
public class TemperatureRange
{
    [DataMember(Name = "temperatureUnit")]
    public TemperatureUnit TemperatureUnit { get; private set; }

    [DataMember(Name = "maxValue")]
    public int MaxValue { get; private set; }

    [DataMember(Name = "minValue")]
    public int MinValue { get; private set; }

    /// <summary>
    /// The parameter order is max then min, so TemperatureConfiguration passes both by name to
    /// avoid swapping them.
    /// </summary>
    public TemperatureRange(TemperatureUnit temperatureUnit, int maxValue, int minValue)
    {
        TemperatureUnit = temperatureUnit;
        MaxValue = maxValue;
        MinValue = minValue;
    }
}
