/*
 * Defines the jump ball events. These cover a player pair selected for the jump and a jump ball
 * that is registered, edited with players and a winner, or recovered with won and lost references.
 * They also cover jump ball situations that are registered, edited or inserted with a reason and
 * the team awarded the ball. Most types offer a parameterless and a positional constructor, but
 * the situation edited and inserted events use required properties instead and are built with
 * object initializers. Player ids are long, while the won and lost references are int, like the
 * gameActionId passed to the base.
 */
using System.Runtime.Serialization;

using QuadeTra.LiveStats.DataContracts.Events;

using Guard = QuadeTra.LiveStats.Core.Guard;

namespace QuadeTra.LiveStats.Basketball.DataContracts.Events.JumpBalls;

[DataContract]
public sealed class JumpBallEditedEventDto : GameActionEventDto
{
    [DataMember(Name = "team1PlayerId")]
    public long Team1PlayerId { get; set; }

    [DataMember(Name = "team2PlayerId")]
    public long Team2PlayerId { get; set; }
        
    [DataMember(Name = "winnerTeamId")]
    public TeamIdDto WinnerTeamId { get; set; }

    public JumpBallEditedEventDto()
    {
    }

    public JumpBallEditedEventDto(string fixtureId, int gameActionId, long team1PlayerId, long team2PlayerId, TeamIdDto winnerTeamId) : base(fixtureId, gameActionId)
    {
    
    // Assigns without validation, so zero, negative or equal player ids are kept as given.
    Team1PlayerId = team1PlayerId;
    Team2PlayerId = team2PlayerId;
    WinnerTeamId = winnerTeamId;
    }
}

[DataContract]
public sealed class JumpBallRecoveredEventDto : GameActionEventDto
{
    [DataMember(Name = "gameTime")]
    public GameActionTimeInfoDto GameTime { get; set; }

    /// <summary>
    /// Int ids, unlike the long player ids elsewhere in this file; the constructor stores them
    /// unchecked.
    /// </summary>
    [DataMember(Name = "jumpBallWonId")]
    public int JumpBallWonId { get; set; }

    [DataMember(Name = "jumpBallLostId")]
    public int JumpBallLostId { get; set; }

    [DataMember(Name = "winnerTeamId")]
    public TeamIdDto WinnerTeamId { get; set; }

    public JumpBallRecoveredEventDto()
    {
    }

    public JumpBallRecoveredEventDto(string fixtureId, int gameActionId, GameActionTimeInfoDto gameTime, int jumpBallWonId, int jumpBallLostId, TeamIdDto winnerTeamId) : base(fixtureId, gameActionId)
    {
        GameTime = gameTime;
        JumpBallWonId = jumpBallWonId;
        JumpBallLostId = jumpBallLostId;
        WinnerTeamId = winnerTeamId;
    }
}

[DataContract]
public sealed class JumpBallRegisteredEventDto : GameActionEventDto
{
    [DataMember(Name = "gameTime")]
    public GameActionTimeInfoDto GameTime { get; set; }

    public JumpBallRegisteredEventDto()
    {
    }

    public JumpBallRegisteredEventDto(string fixtureId, int gameActionId, GameActionTimeInfoDto gameTime) : base(fixtureId, gameActionId)
    {
        // The only constructor in this file that checks an argument: gameTime goes through
        // Guard.ArgumentNotNull before it is stored. The parameterless constructor can still leave
        // GameTime null.
        Guard.ArgumentNotNull(gameTime, nameof(gameTime));

        GameTime = gameTime;
    }
}

[DataContract]
public sealed class JumpBallSituationEditedEventDto : GameActionEventDto
{
    /// <summary>
    /// required makes every object initializer set GameTime and Reason, checked at compile time.
    /// There is no constructor, and unlike the inserted event this one has no BallAwardedTeamId.
    /// </summary>
    [DataMember(Name = "gameTime")]
    public required GameActionTimeInfoDto GameTime { get; set; }

    [DataMember(Name = "reason")]
    public required ActionSubtypeDto Reason { get; set; }
}

[DataContract]
public sealed class JumpBallSituationInsertedEventDto : GameActionInsertedEventDto
{
    [DataMember(Name = "gameTime")]
    public required GameActionTimeInfoDto GameTime { get; set; }

    [DataMember(Name = "reason")]
    public required ActionSubtypeDto Reason { get; set; }

    /// <summary>
    /// Also required, so an inserted situation must name the team awarded the ball.
    /// </summary>
    [DataMember(Name = "ballAwardedTeamId")]
    public required TeamIdDto BallAwardedTeamId { get; set; }
}

[DataContract]
public sealed class JumpBallSituationRegisteredEventDto : GameActionEventDto
{
    [DataMember(Name = "gameTime")]
    public GameActionTimeInfoDto GameTime { get; set; }

    [DataMember(Name = "reason")]
    public ActionSubtypeDto Reason { get; set; }

    [DataMember(Name = "ballAwardedTeamId")]
    public TeamIdDto BallAwardedTeamId { get; set; }

    /// <summary>
    /// Optional nested request naming teams for a rebound, turnover and steal; the constructor
    /// stores it as given, null included.
    /// </summary>
    [DataMember(Name = "playerRequest")]
    public JumpBallSituationResolutionPlayerRequestDto PlayerRequest { get; set; }

    public JumpBallSituationRegisteredEventDto()
    {
    }

    public JumpBallSituationRegisteredEventDto(string fixtureId, int gameActionId, GameActionTimeInfoDto gameTime, ActionSubtypeDto reason, TeamIdDto ballAwardedTeamId, JumpBallSituationResolutionPlayerRequestDto playerRequest) : base(fixtureId, gameActionId)
    {
        GameTime = gameTime;
        Reason = reason;
        BallAwardedTeamId = ballAwardedTeamId;
        PlayerRequest = playerRequest;
    }
}

[DataContract]
public sealed class JumpBallSituationResolutionPlayerRequestDto
{
    [DataMember(Name = "reboundTeamId")]
    public TeamIdDto ReboundTeamId { get; set; }

    [DataMember(Name = "turnoverTeamId")]
    public TeamIdDto TurnoverTeamId { get; set; }

    [DataMember(Name = "stealTeamId")]
    public TeamIdDto StealTeamId { get; set; }
}

/// <summary>
/// Derives from EventDto rather than GameActionEventDto, so it carries a fixture id but no game
/// action id, and the constructor sets FixtureId directly.
/// </summary>
[DataContract]
public sealed class PlayersForJumpBallSelectedEventDto : EventDto
{
    [DataMember(Name = "team1PlayerId")]
    public long Team1PlayerId { get; set; }

    [DataMember(Name = "team2PlayerId")]
    public long Team2PlayerId { get; set; }

    public PlayersForJumpBallSelectedEventDto()
    {
    }

    public PlayersForJumpBallSelectedEventDto(string fixtureId, long team1PlayerId, long team2PlayerId)
    {
        FixtureId = fixtureId;
        Team1PlayerId = team1PlayerId;
        Team2PlayerId = team2PlayerId;
    }
}
