/*
 * String constants for the values carried in action qualifiers, grouped by the kind of action they
 * describe: challenge, fault, point and sanction. ActionHandlersTranslator maps challenge enums
 * onto the challenge group, and every one of its methods falls back to Undefined. Each value is a
 * camel-case string that goes straight into the serialized qualifier text.
 */
using System.Runtime.Serialization;

namespace QuadeTra.eScoresheet.Volleyball.StatsEngine.LiveStream.DataContracts
{
    [DataContract]
    public class ActionQualifierValue
    {
        /// <summary>
        /// Values that applied for Challenge action qualifiers
        /// </summary>
        [DataMember]
        public const string Referee = "referee";
        
        /// <summary>
        /// Returned by GetCallerQualifiers for a call by either team, so the team that called is
        /// not part of this value.
        /// </summary>
        [DataMember]
        public const string Team = "team";
        
        /// <summary>
        /// Returned for a Successful challenge outcome; TeamIsWrong below is returned for
        /// Unsuccessful.
        /// </summary>
        [DataMember]
        public const string TeamIsRight = "teamIsRight";
        
        [DataMember]
        public const string TeamIsWrong = "teamIsWrong";
        
        /// <summary>
        /// Returned when the challenge outcome is PictureUnavailable.
        /// </summary>
        [DataMember]
        public const string Inconclusive = "inconclusive";

        [DataMember]
        public const string Canceled = "canceled";

        /// <summary>
        /// Returned when the point goes to the same team that made the call.
        /// </summary>
        [DataMember]
        public const string AssignScoreToRequestingTeam = "assignScoreToRequestingTeam";

        /// <summary>
        /// Returned when the point goes to the other side; a referee call also lands here.
        /// </summary>
        [DataMember]
        public const string AssignScoreToOppositeTeam = "assignScoreToOppositeTeam";

        /// <summary>
        /// Returned when the challenge outcome is Resume, meaning the score stands.
        /// </summary>
        [DataMember]
        public const string ConfirmCurrentScore = "confirmCurrentScore";

        /// <summary>
        /// Returned for the ReplayPoint outcome.
        /// </summary>
        [DataMember]
        public const string CancelLastPoint = "cancelLastPoint";

        /// <summary>
        /// Returned for the ReverseDecision outcome.
        /// </summary>
        [DataMember]
        public const string ReverseLastPoint = "reverseLastPoint";

        /// <summary>
        /// Fallback in each ActionHandlersTranslator method for values it does not map, and for a
        /// challenge with no point outcome.
        /// </summary>
        [DataMember]
        public const string Undefined = "undefined";

        /// <summary>
        /// The challenge reason values from BallInOut to FloorTouch each match one ChallengeReason
        /// member of the same name.
        /// </summary>
        [DataMember]
        public const string BallInOut = "ballInOut";

        [DataMember]
        public const string BlockTouch = "blockTouch";

        [DataMember]
        public const string NetTouch = "netTouch";

        [DataMember]
        public const string Antenna = "antenna";

        [DataMember]
        public const string CenterLineFault = "centerLineFault";

        [DataMember]
        public const string ServiceLineFault = "serviceLineFault";

        [DataMember]
        public const string FloorTouch = "floorTouch";

        /// <summary>
        /// Values that applied for Fault action qualifiers
        /// </summary>
        [DataMember]
        public const string Other = "other";
        
        /// <summary>
        /// Values that applied for Point action qualifiers
        /// </summary>
        [DataMember]
        public const string Left = "left";

        /// <summary>
        /// Counterpart of Left for point qualifiers.
        /// </summary>
        [DataMember]
        public const string Right = "right";

        [DataMember]
        public const string Receive = "receive";

        [DataMember]
        public const string Serve = "serve";

        [DataMember]
        public const string InReview = "inReview";

        [DataMember]
        public const string Confirmed = "confirmed";

        [DataMember]
        public const string Inverted = "inverted";

        [DataMember]
        public const string Assigned = "assigned";

        [DataMember]
        public const string Set = "set";

        [DataMember]
        public const string Spike = "spike";

        /// <summary>
        /// Values that applied for Sanction action qualifiers
        /// </summary>
        [DataMember]
        public const string YellowCard = "yellowCard";
        /// <summary>
        /// The sanction values are written as plain strings, the same way as the other groups.
        /// </summary>
        [DataMember]
        public const string RedCard = "redCard";
        [DataMember]
        public const string YellowRedCard = "yellowRedCard";
        [DataMember]
        public const string Warning = "warning";
        [DataMember]
        public const string Penalty = "penalty";
        [DataMember]
        public const string Expulsion = "expulsion";
        [DataMember]
        public const string Disqualification = "disqualification";
    }
}
