/*
 * Serializable player state built from a setup DTO, with public setters for later changes. The
 * shirt number lives in a ShirtNumber object that is exposed as a string. Participation is derived
 * from ParticipationRegisteredOn, and MakeCopy clones the player with a chosen on-court flag.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using System.Runtime.Serialization;
using QuadeTra.LiveStats.Basketball.DataContracts;
using QuadeTra.LiveStats.Basketball.DataContracts.Events.GameSetup;
using QuadeTra.LiveStats.Basketball.Hubs.Match.ActionLogging;

namespace QuadeTra.LiveStats.Basketball.Hubs.Match;

[DataContract]
public sealed class PlayerViewModel : PersonViewModelBase
{
    [DataMember(IsRequired = true, Name = "teamId")]
    public TeamIdDto TeamId { get; set; }

    [DataMember(IsRequired = true, Name = "sportClass")]
    public float? SportClass { get; set; }

    /// <summary>
    /// Reads and writes go through SortableShirtNumber: the setter replaces that object using
    /// ShirtNumber's conversion from string, and the getter returns its Value.
    /// </summary>
    [DataMember(IsRequired = true, Name = "shirtNumber")]
    public string ShirtNumber { get { return SortableShirtNumber.Value; } set { SortableShirtNumber = value; } }

    [DataMember(IsRequired = true, Name = "license")]
    public string License { get; set; }
    
    [DataMember(IsRequired = true, Name = "isOnCourt")]
    public bool IsOnCourt { get; set; }

    [DataMember(IsRequired = true, Name = "isCaptain")]
    public bool IsCaptain { get; set; }

    [DataMember(IsRequired = true, Name = "foulsCount")]
    public int FoulsCount { get; set; }

    /// <summary>
    /// Serialized under the key maximumCountOfFoulsPerPeriodReached, so clients read it by that
    /// name rather than by the property name.
    /// </summary>
    [DataMember(IsRequired = true, Name = "maximumCountOfFoulsPerPeriodReached")]
    public bool MaximumCountOfFoulsPerGameReached { get; set; }

    [DataMember(IsRequired = true, Name = "fouledOutReason")]
    public string FouledOutReason { get; set; }
    
    [DataMember(IsRequired = true, Name = "isStarter")]
    public bool IsStarter { get; set; }

    [DataMember(IsRequired = true, Name = "participationRegisteredOn")]
    public Period ParticipationRegisteredOn { get; set; }

    /// <summary>
    /// True exactly when ParticipationRegisteredOn is non-null; the attribute lets nullable
    /// analysis treat that property as non-null after a true check.
    /// </summary>
    [DataMember(IsRequired = true, Name = "hasParticipated")]
    [MemberNotNullWhen(true, nameof(ParticipationRegisteredOn))]
    public bool HasParticipated => ParticipationRegisteredOn != null;

    [DataMember(IsRequired = true, Name = "fouls")]
    public FoulNotationViewModel[] Fouls { get; set; } = Array.Empty<FoulNotationViewModel>();

    /// <summary>
    /// Not a DataMember, so it is left out of the data contract; it is initialized so ShirtNumber
    /// can be read before any assignment.
    /// </summary>
    internal ShirtNumber SortableShirtNumber { get; private set; } = new ShirtNumber();

    /// <summary>
    /// Null parts become empty text, so Name "Ann" with a null Surname gives "Ann " with a trailing
    /// space.
    /// </summary>
    internal string FullName => Name + " " + Surname;

    [DataMember(Name = "role")]
    public override PersonRole Role => PersonRole.Player;

    /// <summary>
    /// Takes identity and names from the DTO; the player starts off court with zero fouls and no
    /// recorded participation.
    /// </summary>
    public PlayerViewModel(TeamIdDto teamId, PlayerInfoDtoV2 playerDto)
    {
        Id = playerDto.Id.LiveStatsId;

        TeamId = teamId;
        FoulsCount = 0;
        IsOnCourt = false;
        
        Name = playerDto.Name;
        Surname = playerDto.Surname;
        InternationalName = playerDto.InternationalName;
        InternationalSurname = playerDto.InternationalSurname;
        ShirtNumber = playerDto.ShirtNumber;
        SportClass = playerDto.SportClass;
        IsCaptain = playerDto.IsCaptain;
        License = playerDto.License;
    }

    private PlayerViewModel()
    {
    }

    /// <summary>
    /// Builds a new instance through the private constructor, with IsOnCourt taken from the
    /// argument; the original is left unchanged.
    /// </summary>
    internal PlayerViewModel MakeCopy(bool isOnCourt)
    {
        return new PlayerViewModel
        {
            Id = Id,
            TeamId = TeamId,
            FoulsCount = FoulsCount,
            IsOnCourt = isOnCourt,
            Name = Name,
            Surname = Surname,
            InternationalName = InternationalName,
            InternationalSurname = InternationalSurname,
            ShirtNumber = ShirtNumber,
            MaximumCountOfFoulsPerGameReached = MaximumCountOfFoulsPerGameReached,
            FouledOutReason = FouledOutReason,
            SportClass = SportClass,
            ParticipationRegisteredOn = ParticipationRegisteredOn,
            License = License
        };
    }
}
