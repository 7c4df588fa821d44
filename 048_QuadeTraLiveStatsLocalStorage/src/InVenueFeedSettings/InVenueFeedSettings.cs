/*
 * Serializable per-fixture in-venue feed settings holding an on/off flag and the port number to
 * use.
 */
using System.Runtime.Serialization;

namespace QuadeTra.LiveStats.LocalStorage.InVenueFeedSettings;

[DataContract]
public class InVenueFeedSettings
{
    [DataMember]
    public string FixtureId { get; set; }

    [DataMember]
    public bool IsOn { get; set; }

    [DataMember]
    public int PortNumber { get; set; }
}
