/*
 * Serializable record of the UTC time at which a fixture was signed off.
 */
using System.Runtime.Serialization;

namespace QuadeTra.LiveStats.LocalStorage.Officials;

[DataContract]
public sealed class RefereeSignOff
{
    [DataMember(IsRequired = true)]
    public string FixtureId { get; set; }

    [DataMember(IsRequired = true)]
    public DateTime SignOffTimeUtc { get; set; }
}
