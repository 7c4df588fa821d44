/*
 * Models one play-by-play action in the volleyball feed as a MessageBase subclass tagged with the
 * type name "action". Each property maps to a JSON key through its DataMember name, which can
 * differ from the property name, as with Pno ("pno") and OriginalMessageId ("origMessageId").
 * Members marked EmitDefaultValue = false are left out when written while they hold their default.
 * So a null TeamNumber, Pno or OfficialId, a null string, a null Qualifiers array or an
 * OriginalMessageId of 0 produces no key at all.
 */
using System.Runtime.Serialization;
using QuadeTra.LiveStats.InVenueFeed.DataContracts;
using QuadeTra.LiveStats.InVenueFeed.Serialization.Attributes;

namespace QuadeTra.LiveStats.ALTAVAN.Compatibility.Volleyball.Feed.DataContracts.Messages
{
    [DataContract]
    [MessageType("action")]
    public class ActionMessage : MessageBase
    {
        [DataMember(Name = "messageId")] public int MessageId { get; set; }

        [DataMember(Name = "actionNumber")] public int ActionNumber { get; set; }

        /// <summary>
        /// Nullable, so an action read without this key stays null rather than becoming team 0.
        /// </summary>
        [DataMember(Name = "teamNumber", EmitDefaultValue = false)]
        public int? TeamNumber { get; set; }

        [DataMember(Name = "pno", EmitDefaultValue = false)]
        public int? Pno { get; set; }

        [DataMember(Name = "timeActual")] public string TimeActual { get; set; }

        [DataMember(Name = "gameSet")] public int GameSet { get; set; }

        [DataMember(Name = "gameSetType")] public GameSetType GameSetType { get; set; }

        [DataMember(Name = "actionType")] public ActionType ActionType { get; set; }

        [DataMember(Name = "success")] public int Success { get; set; }

        [DataMember(Name = "subType")] public ActionSubType SubType { get; set; }

        [DataMember(Name = "qualifiers", EmitDefaultValue = false)]
        public ActionQualifier[] Qualifiers { get; set; }

        [DataMember(Name = "value", EmitDefaultValue = false)]
        public string Value { get; set; }

        /// <summary>
        /// The property name is lower-case, but it serializes under the same "previousAction" key
        /// as the name.
        /// </summary>
        [DataMember(Name = "previousAction")] public int previousAction { get; set; }

        [DataMember(Name = "officialId", EmitDefaultValue = false)]
        public int? OfficialId { get; set; }

        [DataMember(Name="startingZone")]
        public double StartingZone { get; set; }

        [DataMember(Name="endingZone")]
        public double EndingZone { get; set; }

        [DataMember(Name="side")]
        public ActionSide Side { get; set; }

        [DataMember(Name="score1")]
        public int Score1 { get; set; }

        [DataMember(Name="score2")]
        public int Score2 { get; set; }

        [DataMember(Name = "edited", EmitDefaultValue = false)]
        public string Edited { get; set; }

        [DataMember(Name = "inserted", EmitDefaultValue = false)]
        public string Inserted { get; set; }

        [DataMember(Name = "deleted", EmitDefaultValue = false)]
        public string Deleted { get; set; }
            
        /// <summary>
        /// Unlike the nullable ids above, this is a plain int: a message without the key reads as
        /// 0, and a 0 is never written.
        /// </summary>
        [DataMember(Name = "origMessageId", EmitDefaultValue = false)]
        public int OriginalMessageId { get; set; }
    }
}
