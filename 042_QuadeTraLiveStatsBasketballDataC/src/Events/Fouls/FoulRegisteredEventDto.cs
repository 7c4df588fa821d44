/*
 * Registers a new foul with game time, team, subtype, court location and offence. It can
 * optionally link a compensating foul and a source foul. No person is carried here.
 */
using System.Runtime.Serialization;

namespace QuadeTra.LiveStats.Basketball.DataContracts.Events.Fouls;

[DataContract]
public sealed class FoulRegisteredEventDto : GameActionEventDto
{
    public FoulRegisteredEventDto()
    {
    }

    /// <summary>
    /// The compensatingFoulId and sourceFoulId arguments default to null, so a plain registration
    /// needs only the first seven arguments.
    /// </summary>
    public FoulRegisteredEventDto(
        string fixtureId,
        int gameActionId,
        GameActionTimeInfoDto gameTime,
        ActionSubtypeDto foulType,
        TeamIdDto teamId,
        CourtLocationInfoDto location,
        bool offensive,
        int? compensatingFoulId = null,
        int? sourceFoulId = null) : base(
        fixtureId, gameActionId)
    {
        GameTime = gameTime;
        TeamId = teamId;
        FoulType = foulType;
        Location = location;
        Offensive = offensive;
        // A null value means no compensating foul is linked. The id is stored as given, without
        // checking that the foul exists.
        CompensatingFoulId = compensatingFoulId;
        SourceFoulId = sourceFoulId;
    }

    [DataMember(Name = "gameTime")]
    public GameActionTimeInfoDto GameTime { get; set; }

    [DataMember(Name = "teamId")]
    public TeamIdDto TeamId { get; set; }

    [DataMember(Name = "foulType")]
    public ActionSubtypeDto FoulType { get; set; }

    [DataMember(Name = "location")]
    public CourtLocationInfoDto Location { get; set; }
        
    /// <summary>
    /// Non-nullable, so every registered foul is sent with an explicit offence value.
    /// </summary>
    [DataMember(Name = "offensive")]
    public bool Offensive { get; set; }

    [DataMember(Name = "compensatingFoulId")]
    public int? CompensatingFoulId { get; set; }

    /// <summary>
    /// Optional link to the foul this one came from, matching the SourceFoulId on the foul insert
    /// event.
    /// </summary>
    [DataMember(Name = "sourceFoulId")]
    public int? SourceFoulId { get; set; }
}
