/*
 * Data-contract pair of a string key and an optional string value, used as one stored application
 * setting.
 */
using System.Runtime.Serialization;

namespace QuadeTra.LiveStats.LocalStorage.ApplicationSettings;

[DataContract]
public sealed class ApplicationSettings
{
    [DataMember]
    public string Key { get; set; }

    [DataMember]
    public string? Value { get; set; }
}
