using System;
using System.Linq;
using System.Runtime.Serialization;
using QuadeTra.LiveStats.Core.Serialization;
using QuadeTra.LiveStats.InVenueFeed.Serialization.Attributes;
using Newtonsoft.Json;

namespace QuadeTra.LiveStats.Football.InVenueFeed.DataContracts.Action
{
  /// <summary>
  /// One play action. Nullable fields with EmitDefaultValue false are left out when null, so
  /// receivers see an absent key, not a JSON null.
  /// </summary>
  [DataContract]
  [MessageType("action")]
  public class ActionMessage : SequentialMessage
  {
    /// <summary>
    /// An empty qualifier array is still an object, so "qualifiers": [] is emitted. Only setting
    /// the array to null removes the key.
    /// </summary>
    public ActionMessage()
    {
      Qualifiers = Array.Empty<ActionQualifier>();
    }

    /// <summary>
    /// Sequence number of the Action in the Match Timeline. Starting at 1, this is slightly different from the sequenceNumber in the message header, which increments every time a message is sent out.
    /// </summary>
    [DataMember(Name = "actionNumber")]
    public int ActionNumber { get; set; }

    /// <summary>
    /// Team number of the team doing the action. Required unless the action is a Set Piece.
    /// </summary>
    [DataMember(Name = "teamNumber", EmitDefaultValue = false)]
    public int? TeamNumber { get; set; }

    /// <summary>
    /// ID of the player doing the action. Required unless a set piece or team action (such as “End”).
    /// </summary>
    [DataMember(Name = "pno", EmitDefaultValue = false)]
    public int? Pno { get; set; }

    /// <summary>
    /// Time (in milliseconds, measured from the Clock State In Period when this Action was recorded) since the previous action or match start.
    /// </summary>
    [DataMember(Name = "clock")]
    [JsonConverter(typeof(TimeSpanConverter))]
    public TimeSpan Clock { get; set; }

    /// <summary>
    /// Wall-clock time of the action.
    /// </summary>
    [DataMember(Name = "timeActual")]
    [JsonConverter(typeof(UtcDateTimeConverter))]
    public DateTime TimeActual { get; set; }

    /// <summary>
    /// Period number for the Action. Typically matches sequence number, but Books can have negative period numbers if Action took place before the game.
    /// </summary>
    [DataMember(Name = "period")]
    public int Period { get; set; }

    /// <summary>
    /// Period Type
    /// </summary>
    [DataMember(Name = "periodType")]
    public PeriodType PeriodType { get; set; }

    /// <summary>
    /// Action Type.
    /// </summary>
    [DataMember(Name = "actionType")]
    public ActionType ActionType { get; set; }

    /// <summary>
    /// Success of the action.
    /// </summary>
    [DataMember(Name = "success"), JsonConverter(typeof(BooleanJsonConverter))]
    public bool Success { get; set; }

    /// <summary>
    /// Sub Type.
    /// </summary>
    [DataMember(Name = "subType")]
    public ActionSubType SubType { get; set; }

    /// <summary>
    /// One or more Qualifiers.
    /// </summary>
    [DataMember(Name = "qualifiers", EmitDefaultValue = false)]
    public ActionQualifier[] Qualifiers { get; set; }

    /// <summary>
    /// Additional information about the action that is relevant for the particular type and qualifiers.
    /// </summary>
    [DataMember(Name = "value", EmitDefaultValue = false)]
    public string Value { get; set; }

    /// <summary>
    /// Corresponds to the actionNumber value on the action that represents the previous touch of the ball before this Action.
    /// </summary>
    [DataMember(Name = "previousAction", EmitDefaultValue = false)]
    public int? PreviousAction { get; set; }

    /// <summary>
    /// Id of the official relevant for this action.
    /// </summary>
    [DataMember(Name = "officialId", EmitDefaultValue = false)]
    public int? OfficialId { get; set; }

    /// <summary>
    /// The X coordinate where the action occurred.
    /// </summary>
    [DataMember(Name = "x", EmitDefaultValue = false)]
    public double? X { get; set; }

    /// <summary>
    /// The Y coordinate where the action occurred.
    /// </summary>
    [DataMember(Name = "y", EmitDefaultValue = false)]
    public double? Y { get; set; }

    /// <summary>
    /// The X2 coordinate where the action occurred.
    /// </summary>
    [DataMember(Name = "x2", EmitDefaultValue = false)]
    public double? X2 { get; set; }

    /// <summary>
    /// The Y2 coordinate where the action occurred.
    /// </summary>
    [DataMember(Name = "y2", EmitDefaultValue = false)]
    public double? Y2 { get; set; }

    /// <summary>
    /// The area (zone 1-18) of the pitch in which the action took place. 
    /// The value is either a two digit string describing a position in the field in row/column style, where 01 is the corner flag on the left of the goal from the attacking team’s perspective and 06 the opposite corner. 18 is the penalty spot and 09 is the centre spot.
    /// </summary>
    [DataMember(Name = "area", EmitDefaultValue = false)]
    public string Area { get; set; }

    /// <summary>
    /// Side indication
    /// LEFT, RIGHT, UNKNOWN
    /// </summary>
    [DataMember(Name = "side")]
    public ActionSide Side { get; set; }

    /// <summary>
    /// Scores are strings and are always emitted, even when null.
    /// </summary>
    [DataMember(Name = "score1")]
    public string Score1 { get; set; }

    [DataMember(Name = "score2")]
    public string Score2 { get; set; }

    /// <summary>
    /// Set if the message is an edit. Shows the time of when the edit took place.
    /// </summary>
    [DataMember(Name = "edited", EmitDefaultValue = false), JsonConverter(typeof(UtcDateTimeConverter))]
    public DateTime? Edited { get; set; }

    /// <summary>
    /// Set if the message is an insert. Shows the time of when the insert took place.
    /// </summary>
    [DataMember(Name = "inserted", EmitDefaultValue = false), JsonConverter(typeof(UtcDateTimeConverter))]
    public DateTime? Inserted { get; set; }

    /// <summary>
    /// Set if the message is a delete. Shows the time of when the delete took place.
    /// </summary>
    [DataMember(Name = "deleted", EmitDefaultValue = false), JsonConverter(typeof(UtcDateTimeConverter))]
    public DateTime? Deleted { get; set; }

    /// <summary>
    /// Set if the message is an edit or delete, points to the messageId of the message affected.
    /// </summary>
    [DataMember(Name = "origMessageId", EmitDefaultValue = false)]
    public int? OriginalMessageId { get; set; }

    /// <summary>
    /// Game action ID obtained by mapping the Message ID to the stand-alone 'ga' table
    /// </summary>
    [IgnoreDataMember]
    public int? GameActionId { get; set; }

    /// <summary>
    /// Must match the "action" attribute; both identify the same message type.
    /// </summary>
    public override MessageType MessageType => MessageType.Action;

    /// <summary>
    /// Clone method mainly used by the server to clone messages before processing them.
    /// </summary>
    public override SequentialMessage Clone()
    {
      // Dates, nullable numbers and strings are copied by MemberwiseClone. Only the qualifier
      // array needs a new instance.
      var c = (ActionMessage) MemberwiseClone();
      // A null qualifier array stays null and null entries stay null. That differs from the
      // constructor's empty array, so a clone may drop the key on output.
      c.Qualifiers = Qualifiers?.Select(q => q?.Clone()).ToArray();
      return c;
    }
  }
}
