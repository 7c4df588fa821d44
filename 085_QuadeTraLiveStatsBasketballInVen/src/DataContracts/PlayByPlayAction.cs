/*
 * Represents a single play-by-play action with its clock, period, type, outcome, qualifiers, court
 * position and running scores. Members marked EmitDefaultValue = false are left out of the output
 * when they hold their type's default, such as null or 0, while the other members are always
 * written. TimeActual, X, Y and Area carry the Premium access level attribute. Clone copies the
 * action and gives the copy its own Qualifiers array.
 */
using System;
using System.Runtime.Serialization;
using QuadeTra.LiveStats.Basketball.InVenueFeed.DataTiers;
using QuadeTra.LiveStats.Core.Serialization;
using Newtonsoft.Json;

namespace QuadeTra.LiveStats.Basketball.InVenueFeed.DataContracts
{
    [DataContract]
    [KnownType(typeof(PeriodType))]
    [KnownType(typeof(ActionType))]
    [KnownType(typeof(ActionSubType))]
    [KnownType(typeof(ActionQualifier))]
    public class PlayByPlayAction
    {
        public PlayByPlayAction()
        {
            // Starting with an empty array lets Clone read Qualifiers.Length on a newly
            // constructed action.
            Qualifiers = Array.Empty<ActionQualifier>();
        }

        /// <summary>
        /// Excluded from the data contract, so it is left out of serialization, though
        /// MemberwiseClone in Clone still copies it.
        /// </summary>
        [IgnoreDataMember]
        public int ActionDomainId { get; set; }

        [DataMember(Name = "actionNumber")]
        public int ActionNumber { get; set; }

        [DataMember(Name = "teamNumber", EmitDefaultValue = false)]
        public int? TeamNumber { get; set; }

        [DataMember(Name = "pno", EmitDefaultValue = false)]
        public int? Pno { get; set; }

        /// <summary>
        /// Nullable, so an action can be recorded without a clock value; TimeSpanConverter handles
        /// its JSON form.
        /// </summary>
        [JsonConverter(typeof(TimeSpanConverter))]
        [DataMember(Name = "clock")]
        public TimeSpan? Clock { get; set; }

        [JsonConverter(typeof(DateTimeConverter))]
        [DataMember(Name = "timeActual")]
        [AccessLevel(AccessLevel.Premium)]
        public DateTime TimeActual { get; set; }

        [DataMember(Name = "period")]
        public int Period { get; set; }

        [DataMember(Name = "periodType")]
        public PeriodType PeriodType { get; set; }

        [DataMember(Name = "actionType")]
        public ActionType ActionType { get; set; }

        /// <summary>
        /// Goes through BooleanJsonConverter with the Integer write style instead of Json.NET's
        /// default boolean handling.
        /// </summary>
        [JsonConverter(typeof(BooleanJsonConverter), BooleanJsonConverter.WriteStyle.Integer)]
        [DataMember(Name = "success")]
        public bool Success { get; set; }

        [DataMember(Name = "subType", EmitDefaultValue = false)]
        public ActionSubType SubType { get; set; }

        [DataMember(Name = "qualifiers", EmitDefaultValue = false)]
        public ActionQualifier[] Qualifiers { get; set; }

        [DataMember(Name = "value", EmitDefaultValue = false)]
        public string Value { get; set; }

        [DataMember(Name = "officialId", EmitDefaultValue = false)]
        public int? OfficialId { get; set; }

        [DataMember(Name = "x", EmitDefaultValue = false)]
        [AccessLevel(AccessLevel.Premium)]
        public double? X { get; set; }

        [DataMember(Name = "y", EmitDefaultValue = false)]
        [AccessLevel(AccessLevel.Premium)]
        public double? Y { get; set; }

        [DataMember(Name = "area", EmitDefaultValue = false)]
        [AccessLevel(AccessLevel.Premium)]
        public ActionArea Area { get; set; }

        [DataMember(Name = "side")]
        public ActionSide Side { get; set; }

        [DataMember(Name = "score1")]
        public int Score1 { get; set; }

        [DataMember(Name = "score2")]
        public int Score2 { get; set; }

        public PlayByPlayAction Clone()
        {
            var clone = (PlayByPlayAction)MemberwiseClone();
            // Qualifiers must be non-null here. Array.Copy fills a new array of the same length,
            // so replacing entries in the clone's array leaves the original's array unchanged.
            clone.Qualifiers = new ActionQualifier[Qualifiers.Length];
            Array.Copy(Qualifiers, clone.Qualifiers, Qualifiers.Length);
            return clone;
        }
    }
}
