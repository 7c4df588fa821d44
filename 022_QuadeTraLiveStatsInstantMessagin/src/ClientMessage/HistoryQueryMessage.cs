/*
 * Client message asking for a fixture's history; it carries only its route and the inherited
 * correlation and fixture ids.
 */
using System.Runtime.Serialization;

namespace QuadeTra.LiveStats.InstantMessaging.DataContracts.ClientMessage;

[DataContract]
public sealed record HistoryQueryMessage : MessageBaseWithFixtureId
{
    public const string Url = "queryHistory";

    public override string Route => Url;
}
