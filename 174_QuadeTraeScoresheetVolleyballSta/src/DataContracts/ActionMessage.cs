using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Runtime.Serialization;
using QuadeTra.LiveStats.Core.Serialization;
using QuadeTra.LiveStats.DataWarehouse.LiveStream.DataContracts;
using Newtonsoft.Json;

namespace QuadeTra.eScoresheet.Volleyball.StatsEngine.LiveStream.DataContracts
{
    /// <summary>
    /// A single play-by-play action in the live feed, with scores sent as strings for both the set
    /// and the rally.
    /// </summary>
    [DataContract]
    [DebuggerDisplay("Type: {Type}, {ActionType} MessageId: {MessageId}, OrderNumber: {OrderNumber}")]
    public class ActionMessage : IdMessageBase
    {
        /// <summary>
        /// Fixed message type tag that tells consumers which message shape this is.
        /// </summary>
        public override string Type => "action";

        /// <summary>
        /// Action number for the match
        /// </summary>
        [DataMember(Name = "actionNumber", EmitDefaultValue = false)]
        public int ActionNumber { get; set; }

        /// <summary>
        /// Order number for the action for the match
        /// </summary>
        [DataMember(Name = "orderNumber")]
        public int OrderNumber { get; set; }

        /// <summary>
        /// Team index for the action (0 or 1)
        /// </summary>
        [DataMember(Name = "teamNumber", EmitDefaultValue = false)]
        public int? TeamNumber { get; set; }

        /// <summary>
        /// The player number.  A Pono will always have a player, but not all plays with a player will have a Pono.
        /// </summary>
        [DataMember(Name = "pno", EmitDefaultValue = false)]
        public int? Pno { get; set; }

        /// <summary>
        /// The game clock.
        /// </summary>
        [DataMember(Name = "clock")]
        [JsonConverter(typeof(TimeSpanConverter))]
        public TimeSpan Clock { get; set; }

        /// <summary>
        /// The actual time of the action
        /// </summary>
        [DataMember(Name = "timeActual")]
        [JsonConverter(typeof(UtcDateTimeConverter))]
        public DateTime TimeActual { get; set; }

        /// <summary>
        /// Numeric period of the action
        /// </summary>
        [DataMember(Name = "period")]
        public int Period { get; set; }

        /// <summary>
        /// The period type for the action: can be Regulation, Overtime or End of Period
        /// </summary>
        [DataMember(Name = "periodType")]
        public PeriodType PeriodType { get; set; }

        /// <summary>
        /// The type of action performed. This has to be be one of the standard action names.
        /// Only point actions have an <seealso cref="Success"/> state to determine whether a score has been made.
        /// </summary>
        [DataMember(Name = "actionType", EmitDefaultValue = false)]
        public ActionType ActionType { get; set; }

        /// <summary>
        /// Whether an action is successful or not.
        /// Only valid for point actions. 
        /// A null value should be displayed to users an indeterminate outcome.
        /// </summary>
        [DataMember(Name = "success", EmitDefaultValue = false)]
        [JsonConverter(typeof(BooleanJsonConverter), BooleanJsonConverter.WriteStyle.Default)]
        public bool? Success { get; set; }

        /// <summary>
        /// Indicates if action is under review. Only point actions can be under review. Generally at
        /// the end of a rally. Different to <seealso cref="EditedUtc"/> data which indicates a change in the data.
        /// </summary>
        [DataMember(Name = "underReview", EmitDefaultValue = false)]
        [JsonConverter(typeof(BooleanJsonConverter), BooleanJsonConverter.WriteStyle.Default)]
        public bool UnderReview { get; set; }

        /// <summary>
        /// Sub type of this action.
        /// </summary>
        [DataMember(Name = "subType", EmitDefaultValue = false)]
        public ActionSubtype SubType { get; set; }

        /// <summary>
        /// A list of qualifiers (i.e additional data) about this action.
        /// </summary>
        [DataMember(Name = "qualifiers", EmitDefaultValue = false)]
        public List<Qualifier> Qualifiers { get; set; }

        /// <summary>
        /// A generic value - e.g. a score. Value will always conform to the type of action.
        /// </summary>
        [DataMember(Name = "value", EmitDefaultValue = false)]
        public string Value { get; set; }
        
        /// <summary>
        /// Id of the official who performed the action. Will be null for team actions.
        /// </summary>
        [DataMember(Name = "officialId", EmitDefaultValue = false)]
        public int? OfficialId
        {
            get;
            set;
        }

        /// <summary>
        /// The +x location of the action between the bottom outer edge of the court and the
        /// top outer edge of the court, expressed as a percentage of the full width of the court,
        /// excluding any protection fencing. Note that y values can also be negative, and
        /// greater than 100.
        /// </summary>
        [DataMember(Name = "x", EmitDefaultValue = false)]
        public double? X
        {
            get;
            set;
        }

        /// <summary>
        /// The +y location of the action between the far outer edge of the court and the near
        /// outer edge of the court (respectively), expressed as a percent of the full length of the
        /// court measured low-left to top-right. Percentages will be provided to three decimal places.
        /// </summary>
        [DataMember(Name = "y", EmitDefaultValue = false)]
        public double? Y
        {
            get;
            set;
        }

        /// <summary>
        /// The user interface side which gets refreshed because of this action.
        /// </summary>
        [DataMember(Name = "side", EmitDefaultValue = false)]
        public Side Side { get; set; }

        /// <summary>
        /// The score of the home team of the current set
        /// </summary>
        [DataMember(Name = "setScore1")]
        public string TeamOneSetScore { get; set; }

        /// <summary>
        /// The score of the away team of the current set
        /// </summary>
        [DataMember(Name = "setScore2")]
        public string TeamTwoSetScore { get; set; }

        /// <summary>
        /// The score of the home team of the current rally
        /// </summary>
        [DataMember(Name = "score1")]
        public string TeamOneScore { get; set; }

        /// <summary>
        /// The score of the away team of the current rally
        /// </summary>
        [DataMember(Name = "score2")]
        public string TeamTwoScore { get; set; }

        /// <summary>
        /// Date and time the action was deleted, or null if the action hasn't been deleted.
        /// Views need to be able to show messages which have been deleted because they are of use to coaches.
        /// </summary>
        [DataMember(Name = "deleted", EmitDefaultValue = false)]
        [JsonConverter(typeof(UtcDateTimeConverter))]
        public DateTime? DeletedUtc { get; set; }

        /// <summary>
        /// Date and time the action was inserted; left out when null.
        /// </summary>
        [DataMember(Name = "inserted", EmitDefaultValue = false)]
        [JsonConverter(typeof(UtcDateTimeConverter))]
        public DateTime? InsertedUtc { get; set; }

        /// <summary>
        /// Date and time the action was last edited; left out when null.
        /// </summary>
        [DataMember(Name = "edited", EmitDefaultValue = false)]
        [JsonConverter(typeof(UtcDateTimeConverter))]
        public DateTime? EditedUtc { get; set; }

        /// <summary>
        /// Message id of the action this action was based off.
        /// </summary>
        [DataMember(Name = "previousAction", EmitDefaultValue = false)]
        public int ParentMessageId { get; set; }

        /// <summary>
        /// Indicates when an action has been edited by the system
        /// An action which has been edited by the system is hidden by default,
        /// but the client need to be able to control to show the system edit.
        /// </summary>
        [DataMember(Name = "system", EmitDefaultValue = false)]
        [JsonConverter(typeof(BooleanJsonConverter), BooleanJsonConverter.WriteStyle.Default)]
        public bool IsSystemEdit { get; set; }

        /// <summary>
        /// PossibleAction is true for actions which the client can do, given the current state of play.
        /// </summary>
        [DataMember(Name = "possible", EmitDefaultValue = false)]
        [JsonConverter(typeof(BooleanJsonConverter), BooleanJsonConverter.WriteStyle.Default)]
        public bool IsPossible { get; set; }

        /// <summary>
        /// Starts with an empty qualifier list so callers can add to it without a null check.
        /// </summary>
        public ActionMessage()
        {
            Qualifiers = new List<Qualifier>();
        }

        /// <summary>
        /// Shallow copy, except that the qualifier list is a new list, so adding to or removing
        /// from the copy leaves the original list unchanged. The qualifier objects themselves are
        /// still shared.
        /// </summary>
        public ActionMessage Clone()
        {
            var copy = (ActionMessage) MemberwiseClone();
            copy.Qualifiers = copy.Qualifiers.ToList();
            return copy;
        }
    }
}
