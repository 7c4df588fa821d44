/*
 * Latency reply carrying a number and an integer timestamp; unlike other messages it redeclares
 * the "type" data member on its override, and ToString appends both, e.g. "latencyresponse,
 * number:1.5, ts:10".
 */
using System.Diagnostics.CodeAnalysis;
using System.Runtime.Serialization;

#pragma warning disable CA1720

namespace QuadeTra.LiveStats.DataWarehouse.LiveStream.DataContracts;

[DataContract]
[SuppressMessage("ReSharper", "StringLiteralTypo")]
internal sealed class LatencyResponse : MessageBase 
{
    [DataMember(Name = "timestamp")]
    public int Timestamp { get; set; }

    [DataMember(Name = "number")] 
    public double Number { get; set; }

    [DataMember(Name = "type")]
    public override string Type { get => "latencyresponse"; set { } }


    public override string ToString()
    {
        return $"{base.ToString()}, number:{Number}, ts:{Timestamp}";
    }
}
