/*
 * Defines the head coach challenge events as game actions: registration with a team and game time,
 * later assignment of a subtype, an outcome or a period time, and edit or insert forms that carry
 * all four values at once. Each event derives from GameActionEventDto or
 * GameActionInsertedEventDto and passes the fixture id and game action id to that base. The
 * inserted form also passes a relative position.
 */
using System;
using System.Runtime.Serialization;

using Guard = QuadeTra.LiveStats.Core.Guard;

namespace QuadeTra.LiveStats.Basketball.DataContracts.Events.HeadCoachChallenge;

[DataContract]
public sealed class HeadCoachChallengeEditedEventDto : GameActionEventDto
{
    [DataMember(Name = "gameTime")]
    public GameActionTimeInfoDto GameTime { get; set; }

    [DataMember(Name = "teamId")]
    public TeamIdDto TeamId { get; set; }

    [DataMember(Name = "outcome")]
    public HeadCoachChallengeOutcomeDto Outcome { get; set; }

    /// <summary>
    /// Nullable here and in the inserted event, whereas HeadCoachChallengeTypeAssignedEventDto
    /// carries a non-nullable SubType, so an edit or insert can leave the subtype unset.
    /// </summary>
    [DataMember(Name = "subType")]
    public HeadCoachChallengeSubTypeDto? SubType { get; set; }

    /// <summary>
    /// Obsolete with error set to true, so any direct call in source fails to compile and code must
    /// use the full constructor. The attribute does not affect creation through reflection.
    /// </summary>
    [Obsolete("Supporting nullability", true)]
    public HeadCoachChallengeEditedEventDto()
    {
    }

    public HeadCoachChallengeEditedEventDto(string fixtureId, int gameActionId, GameActionTimeInfoDto gameTime, TeamIdDto teamId, HeadCoachChallengeOutcomeDto outcome, HeadCoachChallengeSubTypeDto? subType) : base(fixtureId, gameActionId)
    {
        GameTime = gameTime;
        TeamId = teamId;
        Outcome = outcome;
        SubType = subType;
    }
}

[DataContract]
public sealed class HeadCoachChallengeInsertedEventDto : GameActionInsertedEventDto
{
    [DataMember(Name = "gameTime")]
    public GameActionTimeInfoDto GameTime { get; set; }

    [DataMember(Name = "teamId")]
    public TeamIdDto TeamId { get; set; }

    [DataMember(Name = "outcome")]
    public HeadCoachChallengeOutcomeDto Outcome { get; set; }

    [DataMember(Name = "subType")]
    public HeadCoachChallengeSubTypeDto? SubType { get; set; }

    public HeadCoachChallengeInsertedEventDto()
    {
    }

    /// <summary>
    /// Takes the same values as the edited event plus position, which goes to the base constructor
    /// rather than to a property of this class.
    /// </summary>
    public HeadCoachChallengeInsertedEventDto(string fixtureId, int gameActionId, GameActionRelativePositionDto position,  GameActionTimeInfoDto gameTime, TeamIdDto teamId, HeadCoachChallengeOutcomeDto outcome, HeadCoachChallengeSubTypeDto? subType) : base(fixtureId, gameActionId, position)
    {
        GameTime = gameTime;
        TeamId = teamId;
        Outcome = outcome;
        SubType = subType;
    }
}

[DataContract]
public sealed class HeadCoachChallengeOutcomeAssignedEventDto : GameActionEventDto
{
    [DataMember(Name = "outcome")]
    public HeadCoachChallengeOutcomeDto Outcome { get; set; }

    public HeadCoachChallengeOutcomeAssignedEventDto()
    {
    }

    public HeadCoachChallengeOutcomeAssignedEventDto(string fixtureId, int gameActionId, HeadCoachChallengeOutcomeDto outcome) : base(fixtureId, gameActionId)
    {
        Outcome = outcome;
    }
}

[DataContract]
public sealed class HeadCoachChallengePeriodTimeSetEventDto : GameActionEventDto
{
    [DataMember(Name = "gameTime")]
    public GameActionTimeInfoDto GameTime { get; set; }

    public HeadCoachChallengePeriodTimeSetEventDto()
    {
    }

    public HeadCoachChallengePeriodTimeSetEventDto(string fixtureId, int gameActionId, GameActionTimeInfoDto gameTime) : base(fixtureId, gameActionId)
    {
        GameTime = gameTime;
    }
}

[DataContract]
public sealed class HeadCoachChallengeRegisteredEventDto : GameActionEventDto
{
    [DataMember(Name = "gameTime")]
    public GameActionTimeInfoDto GameTime { get; set; }

    [DataMember(Name = "teamId")]
    public TeamIdDto TeamId { get; set; }

    public HeadCoachChallengeRegisteredEventDto()
    {
    }

    /// <summary>
    /// Takes teamId before gameTime, the reverse of the edited and inserted constructors, so
    /// positional arguments must follow this order.
    /// </summary>
    public HeadCoachChallengeRegisteredEventDto(string fixtureId, int gameActionId, TeamIdDto teamId, GameActionTimeInfoDto gameTime) : base(fixtureId, gameActionId)
    {
        GameTime = gameTime;
        TeamId = teamId;
    }
}

[DataContract]
public sealed class HeadCoachChallengeTypeAssignedEventDto : GameActionEventDto
{
    [DataMember(Name = "subType")]
    public HeadCoachChallengeSubTypeDto SubType { get; set; }

    public HeadCoachChallengeTypeAssignedEventDto()
    {
    }

    public HeadCoachChallengeTypeAssignedEventDto(string fixtureId, int gameActionId, HeadCoachChallengeSubTypeDto subType) : base(fixtureId, gameActionId)
    {
        SubType = subType;
    }
}
