using System.Xml.Serialization;

namespace QuadeTra.LiveStats.ALTAVAN.Compatibility.Volleyball.Publishing.DataContracts
{
    /// <summary>
    /// Action kinds for published output; several feed kinds are split or merged here, so values
    /// differ from the feed ActionType.
    /// </summary>
    public enum ActionType
    {
        /// <summary>
        /// None is written as an empty string.
        /// </summary>
        [XmlEnum("")] None = 0,
        [XmlEnum("COMMENT")] Comment = 1, // no additinal data
        [XmlEnum("ATTACK")] Attack = 2, // attack
        [XmlEnum("BLOCK")] Block = 3, // block
        [XmlEnum("DIG")] Dig = 4, // dig
        [XmlEnum("RECEPTION")] Reception = 5, // reception
        [XmlEnum("FREEBALL")] FreeBall = 6, // freeBall
        [XmlEnum("SERVE")] Serve = 7, // serve
        [XmlEnum("SET")] Set = 8, // set
        [XmlEnum("BALLHANDLINGERROR")] BallHandlingError = 9, // ballHandlingError
        [XmlEnum("POINT")] Point = 10, // point
        [XmlEnum("GAME")] Game = 11, // game
        /// <summary>
        /// The member is named GemaSet, but it is written as GAMESET.
        /// </summary>
        [XmlEnum("GAMESET")] GemaSet = 12, // gameScore
        [XmlEnum("SUBSTITUTION")] Substitution = 13, //substitution
        /// <summary>
        /// The three sanction kinds all come from one feed sanction, chosen by who was sanctioned.
        /// </summary>
        [XmlEnum("PLAYERSANCTION")] PlayerSanction = 14, // sanction with sanctionedPerson = competitor
        [XmlEnum("STAFFSANCTION")] StaffSanction = 15, // sanction with sanctionedPerson = staff
        [XmlEnum("TEAMSANCTION")] TeamSanction = 16, // sanction with sanctionedPerson = team
        [XmlEnum("REPLAY")] Replay = 17, // no additinal data
        [XmlEnum("MINDCHANGE")] MindChange = 18, // no additional data
        /// <summary>
        /// Both challenge request kinds come from one feed challengeRequest, chosen by its trigger.
        /// </summary>
        [XmlEnum("VIDEOCHALLENGEREQUEST")] VideoChallengeRequest = 19, // challengeRequest with trigger="VIDEOCHALLENGE"
        [XmlEnum("VIDEOCHALLENGEREQUESTBYREFEREE")] VideoChallengeRequestByReferee = 20, // challengeRequest with trigger="REFEREE
        [XmlEnum("VIDEOCHALLENGEOUTCOME")] VideoChallengeOutcome = 21, // challengeOutcome
        [XmlEnum("TIMEOUT")] Timeout = 22, // no additional data
        [XmlEnum("TECHNICALTIMEOUT")] TechnicalTimeout = 23, // no additional data
        [XmlEnum("INVERTCOURT")] InvertCourt = 24, // invertCourt
        /// <summary>
        /// The two injury kinds come from one feed injury, chosen by who was injured.
        /// </summary>
        [XmlEnum("PLAYERINJURY")] PlayerInjury = 25, // injury with injuredPerson = competitor
        [XmlEnum("STAFFINJURY")] StaffInjury = 26, // injury with injuredPerson = staff
        /// <summary>
        /// Both libero feed actions collapse into this one kind.
        /// </summary>
        [XmlEnum("LIBEROCHANGE")] LiberoChange = 27, // liberoUnableToPlay or liberoReplace
        [XmlEnum("PROTEST")] Protest = 28, // no additional data
        /// <summary>
        /// Batches operator corrections into one broadcast instead of many subevents.
        /// </summary>
        [XmlEnum("MANUALCHANGES")] ManualChanges = 29, // manual operator changes will be published as a single action broadcast, not as multiple actionSubEvents
        [XmlEnum("ASSIST")] Assist = 30, // no additional data
    }
}
