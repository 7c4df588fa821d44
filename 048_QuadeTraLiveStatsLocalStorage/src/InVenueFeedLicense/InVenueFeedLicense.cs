/*
 * Serializable in-venue feed license made of a client id, a key hash, access levels and a row
 * hash, plus a computed string built from the first three fields.
 */
using System.Runtime.Serialization;

namespace QuadeTra.LiveStats.LocalStorage.InVenueFeedLicense;

[DataContract]
public sealed class InVenueFeedLicense
{
    [DataMember]
    public string? ClientId { get; set; }

    [DataMember]
    public string? KeyHash { get; set; }

    [DataMember]
    public int[]? AccessLevels { get; set; }

    [DataMember]
    public string? RowHash { get; set; }

    /// <summary>
    /// Concatenates ClientId, KeyHash and the comma-joined AccessLevels in brackets, so "c", "h"
    /// and [1, 2] give "ch[1,2]"; AccessLevels must be set before this is read, because the ! only
    /// silences the compiler.
    /// </summary>
    public string RowString => $"{ClientId}{KeyHash}[{string.Join(",", AccessLevels!)}]";
}
