/*
 * Names the fixed value sets used by the live-stream data contracts: action kinds, match
 * officials, period kinds, playing positions, court sides and team official roles. EnumMember
 * attributes give most members a wire string that the data-contract serializer writes and reads in
 * place of the member name. Action and side strings begin in lower case, while official, period,
 * position and role strings are upper case with underscores.
 */
namespace QuadeTra.eScoresheet.Volleyball.StatsEngine.LiveStream.DataContracts
{
    using System.Runtime.Serialization;

    /// <summary>
    /// Declaration order sets the numeric values, so None is 0, Game 1 and Period 2; inserting a
    /// member shifts every later number.
    /// </summary>
    [DataContract]
    public enum ActionType
    {
        /// <summary>
        /// None is the zero value, so an unassigned ActionType field holds it; having no
        /// EnumMember, it is left out of the data contract.
        /// </summary>
        None,
        [EnumMember(Value = "game")]
        Game,
        [EnumMember(Value = "period")]
        Period,
        [EnumMember(Value = "comment")]
        Comment,
        [EnumMember(Value = "assist")]
        Assist,
        [EnumMember(Value = "attack")]
        Attack,
        [EnumMember(Value = "ballHandlingError")]
        BallHandlingError,
        [EnumMember(Value = "block")]
        Block,
        [EnumMember(Value = "challengeOutcome")]
        ChallengeOutcome,
        [EnumMember(Value = "challengeRequest")]
        ChallengeRequest,
        [EnumMember(Value = "cointoss")]
        CoinToss,
        [EnumMember(Value = "dig")]
        Dig,
        [EnumMember(Value = "freeBall")]
        FreeBall,
        [EnumMember(Value = "gameSetWin")]
        GameSetWin,
        [EnumMember(Value = "medicalAssistance")]
        MedicalAssistance,
        [EnumMember(Value = "liberoReplace")]
        LiberoReplace,
        [EnumMember(Value = "liberoUnableToPlay")]
        LiberoUnableToPlay,
        [EnumMember(Value = "point")]
        Point,
        [EnumMember(Value = "protest")]
        Protest,
        [EnumMember(Value = "reception")]
        Reception,
        [EnumMember(Value = "replay")]
        Replay,
        [EnumMember(Value = "sanction")]
        Sanction,
        [EnumMember(Value = "serve")]
        Serve,
        [EnumMember(Value = "set")]
        Set,
        [EnumMember(Value = "substitution")]
        Substitution,
        [EnumMember(Value = "bulkSubstitution")]
        BulkSubstitution,
        [EnumMember(Value = "court")]
        Court,
        [EnumMember(Value = "team")]
        Team,
        [EnumMember(Value = "timeout")]
        Timeout,
        [EnumMember(Value = "participated")]
        Participated,
        [EnumMember(Value = "status")]
        Status,
        /// <summary>
        /// These strings stay wholly lower case, like "cointoss", unlike camel-case forms such as
        /// "ballHandlingError".
        /// </summary>
        [EnumMember(Value = "periodstatus")]
        PeriodStatus,
        [EnumMember(Value = "capturestatus")]
        CaptureStatus
    }

    /// <summary>
    /// There is no None member here, so FirstReferee is 0 and is what an unset field holds.
    /// </summary>
    [DataContract]
    public enum OfficialType
    {
        /// <summary>
        /// Because these strings start with digits, they cannot match member names, so only
        /// EnumMember ties them together.
        /// </summary>
        [EnumMember(Value = "1ST_REFEREE")]
        FirstReferee,
        [EnumMember(Value = "2ND_REFEREE")]
        SecondReferee,
        [EnumMember(Value = "SCORER")]
        Scorer,
        [EnumMember(Value = "COACH")]
        Coach,
        [EnumMember(Value = "ASSISTANT")]
        Assistant,
        [EnumMember(Value = "CHALLENGE")]
        Challenge,
        [EnumMember(Value = "1ST_LINE_JUDGE")]
        FirstLineJudge,
        [EnumMember(Value = "2ND_LINE_JUDGE")]
        SecondLineJudge,
        [EnumMember(Value = "3RD_LINE_JUDGE")]
        ThirdLineJudge,
        [EnumMember(Value = "4TH_LINE_JUDGE")]
        FourthLineJudge,
    }

    /// <summary>
    /// With one member, GameSet is both 0 and the default.
    /// </summary>
    [DataContract]
    public enum PeriodType
    {
        [EnumMember(Value = "GAMESET")]
        GameSet,
    }

    [DataContract]
    public enum PlayingPosition
    {
        [EnumMember(Value = "UNIVERSAL")]
        Universal,
        [EnumMember(Value = "LIBERO")]
        Libero,
        [EnumMember(Value = "OUTSIDEHITTER")]
        OutsideHitter,
        [EnumMember(Value = "OPPOSITE")]
        Opposite,
        [EnumMember(Value = "MIDDLEBLOCKER")]
        MiddleBlocker,
        [EnumMember(Value = "SETTER")]
        Setter
    }

    [DataContract]
    public enum Side
    {
        /// <summary>
        /// None is 0, Left 1 and Right 2.
        /// </summary>
        None,
        [EnumMember(Value = "left")]
        Left,
        [EnumMember(Value = "right")]
        Right
    }

    public enum TeamOfficialType
    {
        [EnumMember(Value = "CAPTAIN")]
        Captain,
        [EnumMember(Value = "HEAD_COACH")]
        HeadCoach,
        /// <summary>
        /// OfficialType.Coach uses the same "COACH" string, so the declared field type decides
        /// which enum it means.
        /// </summary>
        [EnumMember(Value = "COACH")]
        Coach,
        [EnumMember(Value = "ASSISTANT_COACH")]
        AssistantCoach
    }
}
