/*
 * Holds one play-by-play action as it is serialized in the feed: its number, team and player, game
 * and shot clocks, real time, period, action type and subtype, qualifiers, value, official, court
 * position and two scores. HasQualifier lets internal code test the qualifier list without a null
 * check of its own.
 */
using System;
using System.Runtime.Serialization;

namespace QuadeTra.LiveStats.ALTAVAN.Compatibility.Basketball.Feed.DataContracts
{
    [DataContract]
    public class PlayByPlayAction
        : IIdentifiableByPeriod
    {
        [DataMember(Name = "actionNumber")]
        public int ActionNumber { get; set; }

        /// <summary>
        /// TeamNumber is nullable and marked EmitDefaultValue false, so an action with no team
        /// leaves teamNumber out rather than writing 0.
        /// </summary>
        [DataMember(Name = "teamNumber", EmitDefaultValue = false)]
        public int? TeamNumber { get; set; }

        /// <summary>
        /// Pno names the player in the same nullable, omitted-when-null way as TeamNumber.
        /// </summary>
        [DataMember(Name = "pno", EmitDefaultValue = false)]
        public int? Pno { get; set; }

        [DataMember(Name = "clock")]
        public string Clock { get; set; }

        /// <summary>
        /// Indicates 20 or 30 seconds for possession clock (time restraint). Value is "" 
        /// when position does not change (i.e. foul shots). Value is "*" when the action is for the 
        /// new offensive team.
        /// </summary>
        [DataMember(Name = "shotClock")]
        public string ShotClock { get; set; }

        [DataMember(Name = "timeActual")]
        public string TimeActual { get; set; }

        [DataMember(Name = "period")]
        public int PeriodNumber { get; set; }

        [DataMember(Name = "periodType")]
        public PeriodType PeriodType { get; set; }

        /// <summary>
        /// Description of the event
        /// </summary>
        [DataMember(Name = "actionType")]
        public ActionType ActionType { get; set; }

        /// <summary>
        /// Success is kept as an int, not a bool, so it serializes as a number.
        /// </summary>
        [DataMember(Name = "success")]
        public int Success { get; set; }

        [DataMember(Name = "subType", EmitDefaultValue = false)]
        public ActionSubType SubType { get; set; }

        /// <summary>
        /// Qualifiers may be null when the feed sends none, and HasQualifier allows for that.
        /// </summary>
        [DataMember(Name = "qualifiers", EmitDefaultValue = false)]
        public ActionQualifier[] Qualifiers { get; set; }
        
        /// <summary>
        /// Exact meaning depends on the type and subtype
        /// </summary>
        [DataMember(Name = "value", EmitDefaultValue = false)]
        public string Value { get; set; }
        
        [DataMember(Name = "officialId", EmitDefaultValue = false)]
        public int? OfficialId { get; set; }
        
        /// <summary>
        /// X and Y stay null when no position is given and are then omitted from the output.
        /// </summary>
        [DataMember(Name = "x", EmitDefaultValue = false)]
        public double? X { get; set; }

        [DataMember(Name = "y", EmitDefaultValue = false)]
        public double? Y { get; set; }

        [DataMember(Name = "area", EmitDefaultValue = false)]
        public ActionArea Area { get; set; }

        [DataMember(Name = "side")]
        public ActionSide Side { get; set; }

        /// <summary>
        /// Score1 and Score2 have no EmitDefaultValue setting, so they are written even when 0.
        /// </summary>
        [DataMember(Name = "score1")]
        public int Score1 { get; set; }

        [DataMember(Name = "score2")]
        public int Score2 { get; set; }

        /// <summary>
        /// Returns false when Qualifiers is null. Otherwise it does a linear Array.IndexOf search,
        /// so a duplicate entry still counts once. For example, Qualifiers [a, b] and qualifier b
        /// give index 1, which returns true.
        /// </summary>
        internal bool HasQualifier(ActionQualifier qualifier)
        {
            return Qualifiers != null && Array.IndexOf(Qualifiers, qualifier) >= 0;
        }
    }
}
