using System.Runtime.Serialization;

namespace QuadeTra.LiveStats.Aggregation;

/// <summary>
/// Serialized through data contracts, so renaming members changes the wire values.
/// </summary>
[DataContract]
public enum RebootstrapResponseSourceTypeDto
{
    [EnumMember] GameController,
    [EnumMember] DataStore,

    // The names the game hosts use for the same two sources; without EnumMember they stay off
    // the wire, which keeps the two values above.
    HostingGame = GameController,
    GameHost = GameController,
    ServiceApi = DataStore,
    CommandService = DataStore
}
