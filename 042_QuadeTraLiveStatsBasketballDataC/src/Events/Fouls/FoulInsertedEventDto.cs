/*
 * Inserts a foul at a position relative to other game actions. It carries the same foul details as
 * the edit event, plus an optional source foul id. A legacy playerId view maps onto PersonId and
 * PersonRole.
 */
using System.Runtime.Serialization;


namespace QuadeTra.LiveStats.Basketball.DataContracts.Events.Fouls;

[DataContract]
public sealed class FoulInsertedEventDto : GameActionInsertedEventDto
{
    public FoulInsertedEventDto()
    {
    }

    /// <summary>
    /// Only the first ten arguments are needed. The threshold defaults to 0, offensive and
    /// isCompensated default to false, and sourceFoulId defaults to null. The parameter order
    /// differs from the edit event: position comes third, and location follows gameTime.
    /// </summary>
    public FoulInsertedEventDto(
        string fixtureId,
        int gameActionId,
        GameActionRelativePositionDto position,
        GameActionTimeInfoDto gameTime,
        CourtLocationInfoDto location,
        TeamIdDto teamId,
        long? personId,
        PersonRoleDto? personRole,
        ActionSubtypeDto foulType,
        int awardedFreeThrowCount,
        int missedAttemptThreshold = 0,
        bool offensive = false,
        bool isCompensated = false,
        int? sourceFoulId = null) : base(
        fixtureId, gameActionId, position)
    {
        GameTime = gameTime; 
        TeamId = teamId;
        PersonId = personId;
        PersonRole = personRole;
        FoulType = foulType;
        Location = location;
        AwardedFreeThrowCount = awardedFreeThrowCount;
        MissedAttemptThreshold = missedAttemptThreshold;
        Offensive = offensive;
        IsCompensated = isCompensated;
        // When this is null, the inserted foul refers to no source foul.
        SourceFoulId = sourceFoulId;
    }

    [DataMember(Name = "gameTime")]
    public GameActionTimeInfoDto GameTime { get; set; }

    [DataMember(Name = "location")]
    public CourtLocationInfoDto Location { get; set; }

    [DataMember(Name = "teamId")]
    public TeamIdDto TeamId { get; set; }

    [Obsolete("Obsoleted from Feb 2026; Use the combination of PersonId and PersonRole")]
    [DataMember(Name = "playerId")]
    public long? PlayerId
    {
        // Reads PersonId only when the role is Player. For any other role or a null role it
        // returns null, even when PersonId has a value.
        get => PersonRole == PersonRoleDto.Player ? PersonId : null;
        set
        {
            // Writes take effect only while both PersonId and PersonRole are still null, so a
            // playerId applied after the person fields are set is ignored.
            if (PersonId is null && PersonRole is null)
            {
                if (value != null)
                {
                    // Example: only playerId 15 is assigned, giving PersonRole Player and PersonId
                    // 15. The getter then returns 15.
                    PersonRole = PersonRoleDto.Player;
                    PersonId = value;
                }
                else
                {
                    PersonRole = null;
                    PersonId = null;
                }
            }
        }
    }

    [DataMember(Name = "personId")]
    public long? PersonId { get; set; }

    [DataMember(Name = "personRole")]
    public PersonRoleDto? PersonRole { get; set; }

    [DataMember(Name = "foulType")]
    public ActionSubtypeDto FoulType { get; set; }
        
    [DataMember(Name = "awardedFreeThrowCount")]
    public int AwardedFreeThrowCount { get; set; }
        
    [DataMember(Name = "missedAttemptThreshold")]
    public int MissedAttemptThreshold { get; set; }

    /// <summary>
    /// Nullable, but the constructor always sets true or false, so null can only come from the
    /// setter or from deserialization.
    /// </summary>
    [DataMember(Name = "offensive")]
    public bool? Offensive { get; set; }
        
    /// <summary>
    /// Explicitly optional. The same is true of sourceFoulId below, so payloads without these
    /// members still deserialize.
    /// </summary>
    [DataMember(IsRequired = false, Name = "isCompensated")]
    public bool IsCompensated { get; set; }

    [DataMember(IsRequired = false, Name = "sourceFoulId")]
    public int? SourceFoulId { get; set; }
}
