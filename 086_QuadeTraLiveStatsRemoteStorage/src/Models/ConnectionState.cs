/*
 * Two connection states; EnumMember without a Value serializes each under its member name.
 */
using System.Runtime.Serialization;

namespace QuadeTra.LiveStats.RemoteStorage.Models;

[DataContract]
public enum ConnectionState
{
	[EnumMember]
    Connected,

	[EnumMember]
    Disconnected
}
