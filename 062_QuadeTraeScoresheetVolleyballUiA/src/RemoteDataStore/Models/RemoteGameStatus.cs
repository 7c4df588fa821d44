/*
 * Describes a fixture's remote game as this machine sees it: whether it exists, is finalized or
 * locked, whether the lock is held here, and its fixture metadata.
 */
using System.Runtime.Serialization;

namespace QuadeTra.eScoresheet.Volleyball.UiAggregation.RemoteDataStore.Models;

[DataContract]
public class RemoteGameStatus
{
    [DataMember(Name = "fixtureId")]
    public string FixtureId { get; set; } = null!;

    [DataMember(Name = "gameExists")]
    public bool GameExists { get; set; }

    [DataMember(Name = "isGameFinalized")]
    public bool IsGameFinalized { get; set; }

    /// <summary>
    /// Derived rather than stored: GameExists true and IsGameFinalized false give true, while a
    /// finalized or missing game gives false.
    /// </summary>
    [DataMember(Name = "isGameInProgress")]
    public bool IsGameInProgress => GameExists && !IsGameFinalized;

    [DataMember(Name = "isGameLocked")]
    public bool IsGameLocked { get; set; }

    [DataMember(Name = "isGameLockedByThisMachine")]
    public bool IsGameLockedByThisMachine { get; set; }

    [DataMember(Name = "metadata")]
    public FixtureMetadata? Metadata { get; set; }
}
