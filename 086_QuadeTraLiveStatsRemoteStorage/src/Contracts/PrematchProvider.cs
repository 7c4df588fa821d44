/*
 * Prematch providers, serialized as "fixturesApi" or "statsEngine". The "statsEngine" string is
 * also a FeedType value.
 */
using System.Runtime.Serialization;

namespace QuadeTra.LiveStats.RemoteStorage.Contracts;

[DataContract]
public enum PrematchProvider
{
    [EnumMember(Value = "fixturesApi")]
    FixturesApi,

    [EnumMember(Value = "statsEngine")]
    StatsEngine,
}
