/*
 * Serializable base model carrying an application version, written under the data member name
 * "applicationVersion".
 */
using System.Runtime.Serialization;

namespace QuadeTra.LiveStats.RemoteStorage.Models;

[DataContract]
public class FixtureDataBase
{
    [DataMember(Name = "applicationVersion")]
    public string ApplicationVersion { get; set; }
}
