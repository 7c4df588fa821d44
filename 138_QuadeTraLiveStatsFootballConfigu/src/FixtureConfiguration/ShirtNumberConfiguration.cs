/*
 * Carries two shirt-number rules for a fixture, serialized under camel-case names; both are false
 * unless a factory sets them.
 */
using System.Runtime.Serialization;


namespace QuadeTra.LiveStats.Football.Configuration.FixtureConfiguration;

[DataContract]
public class ShirtNumberConfiguration
{
    [DataMember(Name = "playerShirtNumberLeadingZerosIgnored")]
    public bool PlayerShirtNumberLeadingZerosIgnored { get; set; }

    [DataMember(Name = "allowUniqueZeroBasedShirtNumbers")]
    public bool AllowUniqueZeroBasedShirtNumbers { get; set; }
}
