/*
 * Authentication types, serialized by their EnumMember strings; only userAuth exists.
 */
using System.Runtime.Serialization;

namespace QuadeTra.LiveStats.RemoteStorage.Contracts;

[DataContract]
public enum AuthenticationType
{
    [EnumMember(Value = "userAuth")]
    UserAuth,
}
