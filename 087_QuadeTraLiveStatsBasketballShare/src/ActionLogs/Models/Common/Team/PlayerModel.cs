/*
 * Defines the player record used in action logs and the shirt-number value that orders players.
 * The constructor fills identity and roster details from a PlayerInfoDtoV2, starting fouls at zero
 * and the starter and on-court flags at false. Update later refreshes names, shirt number, sport
 * class, position and captaincy from a newer DTO. It leaves Id, Pno, fouls and participation
 * untouched. The shirt number is serialized as its trimmed text, while a ShirtNumber object keeps
 * a numeric key that CompareTo uses.
 */
using System.Diagnostics.CodeAnalysis;
using System.Globalization;
using System.Runtime.Serialization;

using QuadeTra.LiveStats.Basketball.Aggregators.Common;
using QuadeTra.LiveStats.Basketball.Aggregators.Common.FoulTracking;
using QuadeTra.LiveStats.Basketball.DataContracts;
using QuadeTra.LiveStats.Basketball.DataContracts.Events.GameSetup;

namespace QuadeTra.LiveStats.Basketball.SharedAggregators.ActionLogs.Models.Common.Team;

[DataContract]
public class PlayerModel : PersonModelBase
{
    [DataMember(IsRequired = true, Name = "pno")]
    public int Pno { get; set; }

    [DataMember(IsRequired = true, Name = "sportClass")]
    public float? SportClass { get; set; }

    /// <summary>
    /// Starts as an empty ShirtNumber, and every string assigned through ShirtNumber is wrapped by
    /// the implicit conversion.
    /// </summary>
    [IgnoreDataMember]
    internal ShirtNumber SortableShirtNumber { get; private set; } = new ShirtNumber();

    [DataMember(IsRequired = true, Name = "shirtNumber")]
    public string ShirtNumber
    {
        get => SortableShirtNumber.Value;
        set => SortableShirtNumber = value;
    }

    [DataMember(IsRequired = true, Name = "isOnCourt")]
    [Obsolete("Should not be used anymore. Once all aggregators start using shared, if no references, should be removed")]
    public bool IsOnCourt { get; set; }

    [DataMember(IsRequired = true, Name = "isStarter")]
    public bool IsStarter { get; set; }

    [DataMember(Name = "participationRegisteredOn")]
    public Aggregators.Common.Period? ParticipationRegisteredOn { get; set; }

    /// <summary>
    /// Not stored. A player has participated once ParticipationRegisteredOn holds a period, and the
    /// attribute lets callers use that period as non-null after a true check.
    /// </summary>
    [MemberNotNullWhen(true, nameof(ParticipationRegisteredOn))]
    [DataMember(IsRequired = true, Name = "hasParticipated")]
    public bool HasParticipated => ParticipationRegisteredOn != null;

    [DataMember(IsRequired = true, Name = "foulsCount")]
    public int FoulsCount { get; set; }

    [DataMember(Name = "position")]
    public string? Position { get; set; }
    
    [DataMember(Name = "isCaptain")]
    public bool IsCaptain { get; set; }

    [DataMember(Name = "role")]
    public override PersonRole Role => PersonRole.Player;

    public PlayerModel(TeamIdDto teamId, PlayerInfoDtoV2 playerDto) 
        : base(Id.FromDomain(playerDto.Id), teamId, playerDto.Name, playerDto.Surname, playerDto.InternationalName,
            playerDto.InternationalSurname)
    {
        Pno = playerDto.Pno;

        FoulsCount = 0;
        IsOnCourt = false;
        IsStarter = false;
        ShirtNumber = playerDto.ShirtNumber;
        SportClass = playerDto.SportClass;
        Position = playerDto.Position;
        IsCaptain = playerDto.IsCaptain;
    }

    internal void Update(PlayerInfoDtoV2 playerDto)
    {
        Name = playerDto.Name;
        Surname = playerDto.Surname;
        InternationalName = playerDto.InternationalName;
        InternationalSurname = playerDto.InternationalSurname;
        ShirtNumber = playerDto.ShirtNumber;
        SportClass = playerDto.SportClass;
        Position = playerDto.Position;
        IsCaptain = playerDto.IsCaptain;
    }
}

/// <summary>
/// Keeps the trimmed shirt text in Value and a nullable numeric key that decides sort order.
/// </summary>
internal sealed class ShirtNumber : IEquatable<ShirtNumber>, IComparable<ShirtNumber>
{
    private readonly int? _sortableValue;

    public string Value { get; }

    public ShirtNumber() : this(null) { }

    public ShirtNumber(string? value)
    {
        // Null or blank input leaves Value null and gives key int.MaxValue, so it sorts after
        // every numbered shirt.
        if (string.IsNullOrWhiteSpace(value))
        {
            _sortableValue = int.MaxValue;
            return;
        }

        Value = value.Trim();

        // Only one- or two-character values can get a numeric key, and longer ones keep a null
        // key. A two-character value that starts with zero is never parsed: "00" gets -1 so it
        // sorts before "0", and "07" keeps a null key.
        switch (Value.Length)
        {
            case 1:
                break;
            case 2 when Value[0] == '0':
            {
                if (Value[1] == '0')
                    _sortableValue = -1;
                return;
            }
            case 2:
                break;
            default:
                return;
        }

        // NumberStyles.None rejects signs and spaces, so "-1" or "A" keep a null key, while "7"
        // gives 7 and "23" gives 23.
        if (int.TryParse(Value, NumberStyles.None, NumberFormatInfo.InvariantInfo, out var parsedValue))
            _sortableValue = parsedValue;
    }

    public static implicit operator ShirtNumber(string value)  => new(value);

    /// <summary>
    /// Compares the trimmed text, so " 7" equals "7", but "07" and "7" differ.
    /// </summary>
    public bool Equals(ShirtNumber? other) => other is not null && Value == other.Value;

    /// <summary>
    /// A null other sorts after this one.
    /// </summary>
    public int CompareTo(ShirtNumber? other)
    {
        if (ReferenceEquals(this, other))
            return 0;
        if (other is null)
            return -1;

        // When both have keys, the keys are compared, giving "00" (-1) < "0" < "7" < "23" < blank
        // (int.MaxValue). When neither has a key, the text is compared with invariant culture.
        // Otherwise the keyed value comes first, so a blank shirt sorts before "07".
        if (_sortableValue.HasValue == other._sortableValue.HasValue)
            return _sortableValue switch
            {
                null => string.Compare(Value, other.Value, StringComparison.InvariantCulture),
                var sortableValue => sortableValue.Value.CompareTo(other._sortableValue!.Value)
            };

        if (_sortableValue is null)
            return 1;

        return -1;
    }

    public override bool Equals(object? obj) => Equals(obj as ShirtNumber);

    /// <summary>
    /// Hashes the key. Equal texts always produce the same key, so the hash agrees with Equals.
    /// </summary>
    public override int GetHashCode() => _sortableValue.GetHashCode();

    public override string ToString() => Value;
}
