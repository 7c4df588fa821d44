/*
 * A roster entry that extends PersonInfo with the pno number, shirt number, height, position, role
 * flags, sport class and an optional custom-values block. Clone copies each member explicitly
 * rather than with MemberwiseClone, so any new property must be added there to survive cloning.
 * SetPlayerEnrollmentYear rebuilds Details from a single year value.
 */
using System.Runtime.Serialization;
using QuadeTra.LiveStats.Basketball.Aggregators.Common;
using QuadeTra.LiveStats.Core.Serialization;
using Newtonsoft.Json;

namespace QuadeTra.LiveStats.Basketball.DataWarehouse.LiveStream.DataContracts;

[DataContract]
public class Player : PersonInfo
{
    /// <summary>
    /// Required on the wire under the name pno, the same key ActionMessage uses for its player
    /// reference.
    /// </summary>
    [DataMember(IsRequired = true, Name = "pno")]
    public int PlayerId { get; set; }

    [IgnoreDataMember]
    public new long LiveStatsId { get; set; }

    [DataMember(EmitDefaultValue = false, Name = "shirtNumber")]
    [JsonConverter(typeof(ShirtNumberConverter))]
    public ShirtNumber ShirtNumber { get; set; }

    [DataMember(EmitDefaultValue = false, Name = "height")]
    public int Height { get; set; }

    [DataMember(EmitDefaultValue = false, Name = "playingPosition")]
    public string? PlayingPosition { get; set; }

    [DataMember(EmitDefaultValue = false, Name = "captain")]
    [JsonConverter(typeof(BooleanJsonConverter), BooleanJsonConverter.WriteStyle.IntegerAndBoolean)]
    public bool IsCaptain { get; set; }

    /// <summary>
    /// Sent as active; false values are omitted, as with the captain and starter flags.
    /// </summary>
    [DataMember(EmitDefaultValue = false, Name = "active")]
    [JsonConverter(typeof(BooleanJsonConverter), BooleanJsonConverter.WriteStyle.IntegerAndBoolean)]
    public bool IsOnCourt { get; set; }

    [DataMember(EmitDefaultValue = false, Name = "starter")]
    [JsonConverter(typeof(BooleanJsonConverter), BooleanJsonConverter.WriteStyle.IntegerAndBoolean)]
    public bool IsStarter { get; set; }

    [DataMember(EmitDefaultValue = false, Name = "sportClass")]
    public string? SportClass { get; set; }

    [DataMember(EmitDefaultValue = false, Name = "customValues")]
    public PlayerDetails? Details { get; set; }

    public Player Clone()
    {
        return new Player
        {
            FirstName = FirstName,
            FamilyName = FamilyName,
            PersonId = PersonId,
            ExternalId = ExternalId,
            PlayerId = PlayerId,
            ShirtNumber = ShirtNumber,
            Height = Height,
            PlayingPosition = PlayingPosition,
            IsCaptain = IsCaptain,
            IsOnCourt = IsOnCourt,
            IsStarter = IsStarter,
            SportClass = SportClass,
            Details = Details?.Clone()
        };
    }

    internal void SetPlayerEnrollmentYear(PlayerEnrollmentYear? playerYear)
    {
        // A null year sets Details to null, so the customValues block is omitted; otherwise it is
        // replaced with one that holds only the year.
        Details = playerYear != null ? new PlayerDetails { PlayerYear = playerYear } : null;
    }
}
