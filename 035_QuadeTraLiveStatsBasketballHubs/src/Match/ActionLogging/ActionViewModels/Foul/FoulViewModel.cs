using QuadeTra.LiveStats.Basketball.DataContracts;
using QuadeTra.LiveStats.Basketball.Hubs.Match.ActionLogging.ContainerViewModels;
using System.Runtime.Serialization;

namespace QuadeTra.LiveStats.Basketball.Hubs.Match.ActionLogging.ActionViewModels.Foul;

[DataContract]
public sealed class FoulViewModel : ActionViewModel, IContainerMasterAction, IHoldable
{
    /// <summary>
    /// Represents the specific subtype of the foul
    /// </summary>
    [DataMember(IsRequired = true, Name = "subtype")]
    public FoulSubtype Subtype { get; set; }

    /// <summary>
    /// Specifies the number of free throws awarded to the fouled player following this foul action
    /// </summary>
	[DataMember(IsRequired = true, Name = "awardedFreeThrowsCount")]
    public AwardedFreeThrows? AwardedFreeThrowsCount { get; set; }

    /// <summary>
    /// Represents the qualifiers associated with the foul
    /// </summary>
    [DataMember(IsRequired = false, Name = "qualifiers")]
    public FoulQualifier[]? Qualifiers { get; set; }

    /// <summary>
    /// Indicates whether this foul is a compensated action following a challenge
    /// </summary>
    [DataMember(IsRequired = false, Name = "isCompensated")]
    public bool IsCompensated { get; set; }

	/// <summary>
	/// Indicates whether the freefoul awarded is currently on hold(Further action required to determine the outcome, declined challenge outcome).
    /// Example : Team Bonus Freefoul vs Fighting Foul
	/// </summary>
	[DataMember(IsRequired = false, Name = "isOnHold")]
    public bool IsOnHold { get; set; }

    /// <summary>
    /// Represents the player associated with the foul
    /// </summary>
    [DataMember(IsRequired = false, Name = "player")]
    public override PlayerViewModel? Player
    {
        // Returns null when the person is not a player, such as a coach, while Person still holds
        // them.
        get => Person as PlayerViewModel;
        set => Person = value;
    }

	/// <summary>
	/// Represents the person associated with the foul
	/// </summary>
	[DataMember(IsRequired = false, Name = "person")]
    public PersonViewModelBase? Person { get; set; }

    /// <summary>
    /// Represents the foul that caused this foul and in turn influenced the calculations of this foul (Used by the foul review challenge to reference which double foul it was based on (normal vs clear path foul))
    /// </summary>
    [DataMember(IsRequired = false, Name = "sourceFoulId")]
    public int? SourceFoulId { get; set; }

    /// <summary>
    /// Needed for deserialization of the data contract.
    /// </summary>
    public FoulViewModel() { }

    /// <summary>
    /// Awarded free throws may be null when none are known yet.
    /// </summary>
    public FoulViewModel(int foulId, InGameTimeViewModel inGameTimeViewModel, TeamIdDto teamId, ActionPositionViewModel actionPositionViewModel, AwardedFreeThrows? awardedFreeThrows, bool isCompensated = false) : base(foulId, inGameTimeViewModel)
    {
        TeamId = teamId;
        FieldLocation = actionPositionViewModel;
        AwardedFreeThrowsCount = awardedFreeThrows;
        IsCompensated = isCompensated;
    }

    public GameActionContainerViewModel WrapInContainer()
    {
        return new FoulContainerViewModel { Foul = this };
    }
}
