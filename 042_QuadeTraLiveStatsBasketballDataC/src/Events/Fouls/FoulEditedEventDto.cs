/*
 * Carries the full edited state of a foul: time, court location, team, person and role, subtype,
 * free-throw count and threshold, offence and compensation. It also keeps a legacy playerId view
 * that maps onto the person fields.
 */
using System.Runtime.Serialization;


namespace QuadeTra.LiveStats.Basketball.DataContracts.Events.Fouls;

[DataContract]
public sealed class FoulEditedEventDto : GameActionEventDto
{
    public FoulEditedEventDto()
    {
    }
        
    /// <summary>
    /// The caller must pass personId and personRole together. The last three arguments default to
    /// 0, false and false.
    /// </summary>
    public FoulEditedEventDto(
        string fixtureId, int gameActionId, GameActionTimeInfoDto gameTime, CourtLocationInfoDto location,
        TeamIdDto teamId, long? personId, PersonRoleDto? personRole, ActionSubtypeDto foulType, int awardedFreeThrowCount,
        int missedAttemptThreshold = 0, bool offensive = false, bool isCompensated = false) : base(fixtureId,
        gameActionId)
    {
        GameTime = gameTime;
        Location = location;
        TeamId = teamId;
        PersonId = personId;
        PersonRole = personRole;
        FoulType = foulType;
        AwardedFreeThrowCount = awardedFreeThrowCount;
        MissedAttemptThreshold = missedAttemptThreshold;
        Offensive = offensive;
        IsCompensated = isCompensated;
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
        // Example: PersonRole Coach with PersonId 7 reads as null, and PersonRole Player with
        // PersonId 7 reads as 7.
        get => PersonRole == PersonRoleDto.Player ? PersonId : null;
        set
        {
            // The value is applied only while both person fields are still null. Once either has
            // been set, writing playerId has no effect, so the outcome depends on which member is
            // assigned first.
            if (PersonId is null && PersonRole is null)
            {
                if (value != null)
                {
                    // Example: a payload with only playerId 42 becomes PersonRole Player with
                    // PersonId 42.
                    PersonRole = PersonRoleDto.Player;
                    PersonId = value;
                }
                else
                {
                    // A null playerId arriving while both fields are empty leaves them both null.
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
    /// Nullable, although the constructor always passes a bool. Null can only come from the setter
    /// or from deserialization.
    /// </summary>
    [DataMember(Name = "offensive")]
    public bool? Offensive { get; set; }
        
    [DataMember(Name = "isCompensated")]
    public bool IsCompensated { get; set; }
}
