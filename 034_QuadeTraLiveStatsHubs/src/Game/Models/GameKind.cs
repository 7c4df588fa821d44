/*
 * Serializable game kind, written as the lowercase strings "manual" or "remote".
 */
using System.Runtime.Serialization;

namespace QuadeTra.LiveStats.Hubs.Game.Models;

[DataContract]
public enum GameKind
{
    [EnumMember(Value = "manual")]
    Manual,

    [EnumMember(Value = "remote")]
    Remote
}
