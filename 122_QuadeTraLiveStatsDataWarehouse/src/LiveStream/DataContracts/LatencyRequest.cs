/*
 * Latency probe with fixed type "latencyrequest", carrying a numeric value under "number"; the
 * type setter discards assigned values.
 */
using System.Diagnostics.CodeAnalysis;
using System.Runtime.Serialization;

namespace QuadeTra.LiveStats.DataWarehouse.LiveStream.DataContracts;

[DataContract]
[SuppressMessage("ReSharper", "StringLiteralTypo")]
internal sealed class LatencyRequest : MessageBase 
{
    public override string Type { get => "latencyrequest"; set { } }

    [DataMember(Name = "number")] 
    public double Number { get; set; }
}
