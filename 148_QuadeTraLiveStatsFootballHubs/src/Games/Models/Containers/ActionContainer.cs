/*
 * Defines the serialized base shared by every game action container: ids, type, game time,
 * workflow state, linked action ids and flags.
 */
using System.Diagnostics;
using System.Runtime.Serialization;
using QuadeTra.LiveStats.Football.Hubs.Games.Flagging;
using QuadeTra.LiveStats.Football.Hubs.Games.Models.Clocks;

namespace QuadeTra.LiveStats.Football.Hubs.Games.Models.Containers;

/// <summary>
/// Each KnownType lets DataContractSerializer read a payload declared as ActionContainer into its
/// concrete subclass. A new subclass must be added here, or it cannot be deserialized through the
/// base type.
/// </summary>
[DebuggerDisplay("ID={Id}, Type={Type,nq}")]
[DataContract]
[KnownType(typeof(GameStartContainer))]
[KnownType(typeof(GoalContainer))]
[KnownType(typeof(BookingContainer))]
[KnownType(typeof(InjuryTimeContainer))]
[KnownType(typeof(PhaseEndContainer))]
[KnownType(typeof(PhaseSetupContainer))]
[KnownType(typeof(PhaseStartContainer))]
[KnownType(typeof(SubstitutionContainer))]
[KnownType(typeof(GoalKeeperChangeContainer))]
[KnownType(typeof(ShotContainer))]
[KnownType(typeof(InjuryContainer))]
[KnownType(typeof(CornerContainer))]
[KnownType(typeof(ThrowInContainer))]
[KnownType(typeof(PenaltyContainer))]
[KnownType(typeof(FreeKickContainer))]
[KnownType(typeof(GoalKickContainer))]
[KnownType(typeof(GameEndContainer))]
[KnownType(typeof(PenaltyShootoutContainer))]
[KnownType(typeof(PenaltyShootoutPlayersChangeContainer))]
[KnownType(typeof(RecoveryContainer))]
[KnownType(typeof(GameAbandonContainer))]
[KnownType(typeof(VarContainer))]
[KnownType(typeof(KickOffAfterScoringContainer))]
public abstract class ActionContainer
{
    /// <summary>
    /// Optional on the wire, and it stays null when it has not been given yet.
    /// </summary>
    [DataMember(IsRequired = false, Name = "id")]
    public int? Id { get; set; }
    
    /// <summary>
    /// The member must be present, but because it is nullable its value may still be null.
    /// </summary>
    [DataMember(IsRequired = true, Name = "masterActionId")]
    public int? MasterActionId { get; set; }
    
    [DataMember(IsRequired = true, Name = "type")]
    public ContainerType Type { get; set; }
    
    [DataMember(IsRequired = true, Name = "gameTime")]
    public GameTime GameTime { get; set; }
    
    [DataMember(IsRequired = true, Name = "isWorkflowFinished")]
    public bool IsWorkflowFinished { get; set; }
    
    [DataMember(IsRequired = true, Name = "actionIds")]
    public int[] ActionIds{ get; set; }
    
    /// <summary>
    /// The empty-array initializer covers instances built in code. DataContractSerializer does not
    /// run initializers, so deserialized instances rely on the member being present.
    /// </summary>
    [DataMember(IsRequired = true, Name = "flags")]
    public FlagMessage[] Flags { get; set; } = Array.Empty<FlagMessage>();
}
