/*
 * Serializable choice between local and international name formats.
 */
using System.Runtime.Serialization;

namespace QuadeTra.LiveStats.LocalStorage;

[DataContract]
public enum NamesFormat
{
    [EnumMember]
    Local,

    [EnumMember]
    International
}
