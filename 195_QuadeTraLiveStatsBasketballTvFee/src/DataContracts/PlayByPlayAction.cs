/*
 * One play-by-play action. It holds the action's number, team, player, clocks, period, type,
 * outcome, position, area, side and running scores, each serialized under the name in its
 * DataMember attribute.
 */
using System.Runtime.Serialization;

namespace QuadeTra.LiveStats.Basketball.TvFeed.DataContracts
{
    [DataContract]
    [KnownType(typeof(PeriodType))]
    [KnownType(typeof(ActionType))]
    [KnownType(typeof(ActionSubType))]
    [KnownType(typeof(ActionQualifier))]
    public class PlayByPlayAction
    {
        /// <summary>
        /// Excluded from serialization, so this value never appears in the message output.
        /// </summary>
        [IgnoreDataMember]
        public int ActionDomainId { get; set; }

        [DataMember(Name = "actionNumber")]
        public int ActionNumber { get; set; }

        /// <summary>
        /// EmitDefaultValue = false on the nullable members drops them from the output when they
        /// are null. For example, an action with no team carries no teamNumber field.
        /// </summary>
        [DataMember(Name = "teamNumber", EmitDefaultValue = false)]
        public int? TeamNumber { get; set; }

        [DataMember(Name = "pno", EmitDefaultValue = false)]
        public long? Pno { get; set; }

        [DataMember(Name = "clock")]
        public string Clock { get; set; }

        [DataMember(Name = "timeActual")]
        public string TimeActual { get; set; }

        [DataMember(Name = "period")]
        public int Period { get; set; }

        [DataMember(Name = "periodType")]
        public PeriodType PeriodType { get; set; }

        [DataMember(Name = "actionType")]
        public ActionType ActionType { get; set; }

        [DataMember(Name = "success")]
        public int Success { get; set; }

        /// <summary>
        /// On SubType and Area, EmitDefaultValue = false omits the field when the value equals its
        /// type's default.
        /// </summary>
        [DataMember(Name = "subType", EmitDefaultValue = false)]
        public ActionSubType SubType { get; set; }

        [DataMember(Name = "qualifiers", EmitDefaultValue = false)]
        public ActionQualifier[] Qualifiers { get; set; }

        [DataMember(Name = "value", EmitDefaultValue = false)]
        public string Value { get; set; }

        [DataMember(Name = "officialId", EmitDefaultValue = false)]
        public int? OfficialId { get; set; }

        [DataMember(Name = "x", EmitDefaultValue = false)]
        public double? X { get; set; }

        [DataMember(Name = "y", EmitDefaultValue = false)]
        public double? Y { get; set; }

        [DataMember(Name = "area", EmitDefaultValue = false)]
        public ActionArea Area { get; set; }

        /// <summary>
        /// Side, the two scores and Success have no EmitDefaultValue setting, so they are written
        /// even when they hold their default values.
        /// </summary>
        [DataMember(Name = "side")]
        public ActionSide Side { get; set; }

        [DataMember(Name = "score1")]
        public int Score1 { get; set; }

        [DataMember(Name = "score2")]
        public int Score2 { get; set; }

        /// <summary>
        /// Clock and TimeActual start empty and Qualifiers starts as an empty array, so Clone can
        /// read Qualifiers.Length on a fresh action.
        /// </summary>
        public PlayByPlayAction()
        {
            Clock = "";
            TimeActual = "";
            Qualifiers = new ActionQualifier[0];
        }

        /// <summary>
        /// The copy gets its own Qualifiers array filled by CopyTo, so assigning or replacing
        /// entries in one array does not affect the other. Qualifiers must be non-null.
        /// </summary>
        public PlayByPlayAction Clone()
        {
            var action = (PlayByPlayAction) MemberwiseClone();

            action.Qualifiers = new ActionQualifier[Qualifiers.Length];
            Qualifiers.CopyTo(action.Qualifiers, 0);

            return action;
        }
    }
}
