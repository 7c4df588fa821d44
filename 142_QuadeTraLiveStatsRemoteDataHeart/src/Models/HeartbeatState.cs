/*
 * Heartbeat status values, Alive or Lost, marked for data-contract serialization.
 */
using System.Runtime.Serialization;

namespace QuadeTra.LiveStats.RemoteData.Heartbeat.Models;

[DataContract]
public enum HeartbeatState
{
    [EnumMember]
    Alive,

    [EnumMember]
    Lost
}
