/*
 * Keep-alive message with no payload beyond its fixed "keepalive" type.
 */
using System.Diagnostics.CodeAnalysis;

namespace QuadeTra.LiveStats.DataWarehouse.LiveStream.DataContracts;

[SuppressMessage("ReSharper", "StringLiteralTypo")]
internal sealed class KeepAliveMessage : MessageBase 
{
    public override string Type { get => "keepalive"; set { } }
}
