/*
 * Defines the data contracts for a football live stream: the action, officials, setup, summary and
 * teams messages, plus the people, team, formation and timing records they carry. Each message
 * class derives from IdMessageBase and returns a fixed Type string. DataMember names set the JSON
 * keys, and EmitDefaultValue = false drops a member whose value is its default (null, 0 or false).
 * Boolean members marked with BooleanJsonConverter and date members marked with
 * UtcDateTimeConverter go through those converters, and each Qualifier inside an action is written
 * and read by QualifierJsonConverter. Phase and GameTime are immutable value objects compared by
 * content.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Runtime.Serialization;
using QuadeTra.LiveStats.Core;
using QuadeTra.LiveStats.Core.Serialization;
using QuadeTra.LiveStats.DataWarehouse.LiveStream.DataContracts;
using Newtonsoft.Json;

namespace QuadeTra.LiveStats.Football.DataWarehouse.LiveStream.DataContracts
{
    /// <summary>
    /// A single action in the stream, exposed through IIdentifiable&lt;int&gt; by its Id. Members
    /// marked EmitDefaultValue = false are left out of the JSON when unset, so a reader must treat
    /// a missing key as null, 0 or false. OrderNumber, Clock, TimeActual, Period, PeriodType and
    /// the four score strings are always written, null strings included.
    /// </summary>
    [DataContract]
    [DebuggerDisplay("Type: {Type}, {ActionType} MessageId: {MessageId}, OrderNumber: {OrderNumber}")]
    public class ActionMessage : IdMessageBase, IIdentifiable<int>
    {
        /// <summary>
        /// Written under the key actionNumber; an Id of 0 is the default and is omitted from the
        /// output.
        /// </summary>
        [DataMember(Name = "actionNumber", EmitDefaultValue = false)]
        public int Id { get; set; }
        /// <summary>
        /// Has no EmitDefaultValue setting, so an order number of 0 is still written.
        /// </summary>
        [DataMember(Name = "orderNumber")]
        public int OrderNumber { get; set; }
        [DataMember(Name = "teamNumber", EmitDefaultValue = false)]
        public int? TeamNumber { get; set; }
        /// <summary>
        /// Sent under the key pno, the same key that Player.Pno and FormationPosition.Pno use; null
        /// is omitted.
        /// </summary>
        [DataMember(Name = "pno", EmitDefaultValue = false)]
        public int? PlayerId { get; set; }
        [DataMember(Name = "clock")]
        public string Clock { get; set; }
        /// <summary>
        /// Converted by UtcDateTimeConverter. Being non-nullable and always emitted, it is written
        /// even when left at DateTime.MinValue.
        /// </summary>
        [DataMember(Name = "timeActual")]
        [JsonConverter(typeof(UtcDateTimeConverter))]
        public DateTime TimeActual { get; set; }
        [DataMember(Name = "period")]
        public int Period { get; set; }
        [DataMember(Name = "periodType")]
        public PeriodType PeriodType { get; set; }
        /// <summary>
        /// An enum member with EmitDefaultValue = false, so the enum's zero value is omitted;
        /// SubType, Area and Side follow the same rule.
        /// </summary>
        [DataMember(Name = "actionType", EmitDefaultValue = false)]
        public ActionType ActionType { get; set; }
        /// <summary>
        /// Nullable, so three states reach the wire: null omits the key, while true and false are
        /// both written through BooleanJsonConverter.
        /// </summary>
        [DataMember(Name = "success", EmitDefaultValue = false)]
        [JsonConverter(typeof(BooleanJsonConverter), BooleanJsonConverter.WriteStyle.Integer)]
        public bool? Success { get; set; }
        /// <summary>
        /// Non-nullable, so false is the default and is omitted; only true is written. IsSystemEdit
        /// and IsPossible behave the same way.
        /// </summary>
        [DataMember(Name = "underReview", EmitDefaultValue = false)]
        [JsonConverter(typeof(BooleanJsonConverter), BooleanJsonConverter.WriteStyle.Integer)]
        public bool UnderReview { get; set; }
        [DataMember(Name = "subType", EmitDefaultValue = false)]
        public ActionSubtype SubType { get; set; }
        /// <summary>
        /// Each item is written by QualifierJsonConverter in its name or name:value form. An empty
        /// list is still written, because only a null list counts as the default.
        /// </summary>
        [DataMember(Name = "qualifiers", EmitDefaultValue = false)]
        public List<Qualifier> Qualifiers { get; set; }
        [DataMember(Name = "value", EmitDefaultValue = false)]
        public string Value { get; set; }
        [DataMember(Name = "officialId", EmitDefaultValue = false)]
        public int? OfficialId { get; set; }
        /// <summary>
        /// Coordinates are nullable, so 0.0 is written and only null is omitted; Y, X2 and Y2
        /// follow the same rule.
        /// </summary>
        [DataMember(Name = "x", EmitDefaultValue = false)]
        public double? X { get; set; }
        [DataMember(Name = "y", EmitDefaultValue = false)]
        public double? Y { get; set; }
        [DataMember(Name = "x2", EmitDefaultValue = false)]
        public double? X2 { get; set; }
        [DataMember(Name = "y2", EmitDefaultValue = false)]
        public double? Y2 { get; set; }
        [DataMember(Name = "area", EmitDefaultValue = false)]
        public ActionArea Area { get; set; }
        [DataMember(Name = "side", EmitDefaultValue = false)]
        public Side Side { get; set; }
        /// <summary>
        /// Scores are kept as strings and always written, null included; the secondary scores
        /// behave likewise.
        /// </summary>
        [DataMember(Name = "score1")]
        public string TeamOneScore { get; set; }
        [DataMember(Name = "score2")]
        public string TeamTwoScore { get; set; }
        [DataMember(Name = "secondaryScore1")]
        public string TeamOneSecondaryScore { get; set; }
        [DataMember(Name = "secondaryScore2")]
        public string TeamTwoSecondaryScore { get; set; }
        /// <summary>
        /// Clone resets this, InsertedUtc and EditedUtc to null, so a copy starts without any of
        /// the three timestamps.
        /// </summary>
        [DataMember(Name = "deleted", EmitDefaultValue = false)]
        [JsonConverter(typeof(UtcDateTimeConverter))]
        public DateTime? DeletedUtc { get; set; }
        [DataMember(Name = "inserted", EmitDefaultValue = false)]
        [JsonConverter(typeof(UtcDateTimeConverter))]
		public DateTime? InsertedUtc { get; set; }
        [DataMember(Name = "edited", EmitDefaultValue = false)]
        [JsonConverter(typeof(UtcDateTimeConverter))]
		public DateTime? EditedUtc { get; set; }
        /// <summary>
        /// Written under the key previousAction; 0 is the default and is omitted.
        /// </summary>
        [DataMember(Name = "previousAction", EmitDefaultValue = false)]
        public int ParentMessageId { get; set; }
        [DataMember(Name = "system", EmitDefaultValue = false)]
        [JsonConverter(typeof(BooleanJsonConverter), BooleanJsonConverter.WriteStyle.Integer)]
        public bool IsSystemEdit { get; set; }
		[DataMember(Name = "possible", EmitDefaultValue = false)]
        [JsonConverter(typeof(BooleanJsonConverter), BooleanJsonConverter.WriteStyle.Integer)]
        public bool IsPossible { get; set; }

        /// <summary>
        /// Starts Qualifiers as an empty list so that Clone and callers can enumerate it without a
        /// null check.
        /// </summary>
        public ActionMessage()
        {
            Qualifiers = new List<Qualifier>();
        }

        /// <summary>
        /// Fixed message type; each message class in this file returns its own constant.
        /// </summary>
        public override string Type => "action";

        /// <summary>
        /// Makes a shallow copy: value and string members are carried over as-is, the three
        /// timestamps are set to null, and Qualifiers becomes a new list that holds the same
        /// Qualifier objects. Adding or removing qualifiers on the copy leaves the original alone,
        /// but changing a shared Qualifier's Value shows in both. ToList throws on a null list, so
        /// Qualifiers must be set before cloning.
        /// </summary>
        public ActionMessage Clone()
        {
            var newAction = (ActionMessage)MemberwiseClone();
		    newAction.InsertedUtc = newAction.EditedUtc = newAction.DeletedUtc = null;
            newAction.Qualifiers = newAction.Qualifiers.ToList();
            return newAction;
        }
    }

    /// <summary>
    /// Known qualifier value strings kept as constants. The casing is mixed (yellowCard and redCard
    /// are camelCase, the rest are lower case), so an exact comparison must use the constant rather
    /// than retyped text.
    /// </summary>
    [DataContract]
    public class ActionQualifierValue
    {
        [DataMember] public const string LeftFoot = "leftfoot";
        [DataMember] public const string RightFoot = "rightfoot";
        [DataMember] public const string Head = "head";
        [DataMember] public const string Other = "other";
        [DataMember] public const string HighLeft = "highleft";
        [DataMember] public const string LowLeft = "lowleft";
        [DataMember] public const string HighCenter = "highcenter";
        [DataMember] public const string LowCenter = "lowcenter";
        [DataMember] public const string HighRight = "highright";
        [DataMember] public const string LowRight = "lowright";
        [DataMember] public const string WoodworkLeft = "woodworkleft";
        [DataMember] public const string WoodworkHigh = "woodworkhigh";
        [DataMember] public const string WoodworkRight = "woodworkright";
        [DataMember] public const string OutLeft = "outleft";
        [DataMember] public const string OutHighLeft = "outhighleft";
        [DataMember] public const string OutHigh = "outhigh";
        [DataMember] public const string OutHighRight = "outhighright";
        [DataMember] public const string OutRight = "outright";
        [DataMember] public const string YellowCard = "yellowCard";
        [DataMember] public const string Foul = "foul";
        [DataMember] public const string Offside = "offside";
        [DataMember] public const string Offence = "offence";
        [DataMember] public const string Unknown = "unknown";
        [DataMember] public const string MistakenIdentity = "mistakenidentity";
        [DataMember] public const string RedCard = "redCard";
        [DataMember] public const string Goal = "goal";
        [DataMember] public const string Penalty = "penalty";
        [DataMember] public const string Shootout = "shootout";
        [DataMember] public const string Review = "review";
        [DataMember] public const string Complete = "complete";
        [DataMember] public const string Overturned = "overturned";
        [DataMember] public const string Pass = "pass";
        [DataMember] public const string NewAction = "newaction";
        [DataMember] public const string NoAction = "noaction";
    }

    /// <summary>
    /// A named formation; a null name or a null positions array is omitted.
    /// </summary>
    [DataContract]
    public class Formation
    {
        [DataMember(Name = "name", EmitDefaultValue = false)]
        public string Name { get; set; }
        [DataMember(Name = "positions", EmitDefaultValue = false)]
        public FormationPosition[] Positions { get; set; }
    }

    /// <summary>
    /// Pno is omitted when null, while X and Y are always written, so a position at 0 still
    /// appears.
    /// </summary>
    [DataContract]
    public class FormationPosition
    {
        [DataMember(Name = "pno", EmitDefaultValue = false)]
        public int? Pno { get; set; }
        [DataMember(Name = "x")]
        public int X { get; set; }
        [DataMember(Name = "y")]
        public int Y { get; set; }
    }

    /// <summary>
    /// An immutable point in match time made of a Phase and a time string. The TimeSpan
    /// constructors convert the span with ToDwhGameTime and chain to the string constructor, so
    /// Time always holds the converted text.
    /// </summary>
    public class GameTime : IEquatable<GameTime>
    {
        public Phase Phase { get; }
        public string Time { get; }

        public GameTime(Phase phase, string time)
        {
            Phase = phase;
            Time = time;
        }

        public GameTime(Phase phase, TimeSpan time)
            : this(phase, time.ToDwhGameTime())
        {
        }

        /// <summary>
        /// Builds the Phase from its parts. For example, (2, PeriodType.Regular, span) gives a
        /// Phase equal to new Phase(2, PeriodType.Regular).
        /// </summary>
        public GameTime(int periodNumber, PeriodType periodType, TimeSpan time)
            : this(new Phase(periodNumber, periodType), time.ToDwhGameTime())
        {
        }

        /// <summary>
        /// Returns a new instance on each access, made from Phase.First and a zero span.
        /// </summary>
        public static GameTime GameStart => new GameTime(LiveStream.DataContracts.Phase.First, TimeSpan.Zero);

        /// <summary>
        /// Two game times are equal when their phases match by number and type and their time
        /// strings match exactly, which is an ordinal, case-sensitive comparison. A null argument
        /// is never equal.
        /// </summary>
        public bool Equals(GameTime other)
        {
            if (other == null)
                return false;
            if (ReferenceEquals(this, other))
                return true;
            return Phase.Equals(other.Phase) && Time == other.Time;
        }
    }

    /// <summary>
    /// A mutable pair of an action type and its subtype.
    /// </summary>
    public class MessageType
    {
        public ActionType ActionType { get; set; }
        public ActionSubtype ActionSubType { get; set; }

        public MessageType(ActionType type, ActionSubtype subtype)
        {
            ActionType = type;
            ActionSubType = subtype;
        }
    }

    /// <summary>
    /// officialType is always written, even at the enum's zero value, while a null externalId is
    /// omitted.
    /// </summary>
    [DataContract]
    public sealed class Official : Person
    {
        [DataMember(Name = "externalId", EmitDefaultValue = false)]
        public string ExternalId { get; set; }
        [DataMember(Name = "officialType")]
        public OfficialType OfficialType { get; set; }
    }

    /// <summary>
    /// Both arrays are omitted when null.
    /// </summary>
    [DataContract]
    public class OfficialsMessage : IdMessageBase
    {
        public override string Type => "officials";
        [DataMember(Name = "matchOfficials", EmitDefaultValue = false)]
        public Official[] MatchOfficials { get; set; }
        [DataMember(Name = "statisticians", EmitDefaultValue = false)]
        public Statistician[] Statisticians { get; set; }
    }

    /// <summary>
    /// Match timing setup. Every member is dropped while it holds its default, so a 0 length or a
    /// false extraTime never reaches the output and shows up as a missing key.
    /// </summary>
    [DataContract]
    public class Periods
    {
        /// <summary>
        /// The JSON keys differ from the property names: number and length carry the period count
        /// and the half length.
        /// </summary>
        [DataMember(Name = "number", EmitDefaultValue = false)]
        public int NumberOfRegularTimePeriods { get; set; }
        [DataMember(Name = "length", EmitDefaultValue = false)]
        public int HalfLengthInMinutes { get; set; }
        [DataMember(Name = "extraTime", EmitDefaultValue = false)]
        [JsonConverter(typeof(BooleanJsonConverter), BooleanJsonConverter.WriteStyle.Integer)]
        public bool CanGameGoToExtraTime { get; set; }
        [DataMember(Name = "extraTimeLength", EmitDefaultValue = false)]
        public int ExtraTimeHalfLengthInMinutes { get; set; }
        [DataMember(Name = "halfTimeLength", EmitDefaultValue = false)]
        public int HalfTimeBreakLengthInMinutes { get; set; }
    }

    /// <summary>
    /// Base class for Official, Player and Statistician. The first, nick and family names are
    /// always written, null included; the international names and personId are omitted when null.
    /// </summary>
    [DataContract]
    public class Person
    {
        [DataMember(Name = "firstName")]
        public string FirstName { get; set; }
        [DataMember(Name = "nickName")]
        public string NickName { get; set; }
        [DataMember(Name = "familyName")]
        public string FamilyName { get; set; }
        [DataMember(Name = "internationalFamilyName", EmitDefaultValue = false)]
        public string InternationalFamilyName { get; set; }
        [DataMember(Name = "internationalFirstName", EmitDefaultValue = false)]
        public string InternationalFirstName { get; set; }
        [DataMember(Name = "personId", EmitDefaultValue = false)]
        public int? PersonId { get; set; }
    }

    /// <summary>
    /// A period of play identified by its number and its PeriodType and compared by value.
    /// </summary>
    public class Phase : IEquatable<Phase>
    {
        public int Number { get; }
        public PeriodType Type { get; }

        public Phase(int number, PeriodType type)
        {
            Number = number;
            Type = type;
        }

        /// <summary>
        /// Each access returns a new instance, so compare with == or Equals rather than
        /// ReferenceEquals. First and FirstExtraTime both have Number 1 and differ only in Type.
        /// </summary>
        public static Phase First => new Phase(1, PeriodType.Regular);
        public static Phase FirstExtraTime => new Phase(1, PeriodType.ExtraTime);

        /// <summary>
        /// A non-Phase argument becomes null through the as cast and therefore compares unequal.
        /// </summary>
        public override bool Equals(object obj)
        {
            return Equals(obj as Phase);
        }

        /// <summary>
        /// Combines the same two fields that == compares, so equal phases get equal hashes.
        /// unchecked lets Number * 397 wrap on overflow instead of throwing in a checked build; for
        /// example, Number 2 gives 794 before the XOR with the type's integer value.
        /// </summary>
        public override int GetHashCode()
        {
            unchecked
            {
                return (Number * 397) ^ (int)Type;
            }
        }

        /// <summary>
        /// Delegates to ==, so both equality paths share one rule.
        /// </summary>
        public bool Equals(Phase other)
        {
            return this == other;
        }

        /// <summary>
        /// Two nulls are equal and a single null is not. Otherwise Number and Type must both match,
        /// and the reference check settles a.Equals(a) at once.
        /// </summary>
        public static bool operator ==(Phase left, Phase right)
        {
            if (ReferenceEquals(left, right))
            {
                return true;
            }

            if (left is null)
            {
                return false;
            }

            if (right is null)
            {
                return false;
            }

            return left.Number == right.Number && left.Type == right.Type;
        }

        public static bool operator !=(Phase left, Phase right)
        {
            return !(left == right);
        }
    }

    /// <summary>
    /// A squad member. pno is always written, while a height of 0, a null shirt number or position,
    /// and false flags are omitted. IsOnCourt goes out under the key active.
    /// </summary>
    [DataContract]
    public sealed class Player : Person
    {
        [DataMember(Name = "pno")]
        public int Pno { get; set; }
        [DataMember(Name = "height", EmitDefaultValue = false)]
        public double Height { get; set; }
        [DataMember(Name = "shirtNumber", EmitDefaultValue = false)]
        public string ShirtNumber { get; set; }
        [DataMember(Name = "playingPosition", EmitDefaultValue = false)]
        public PlayingPosition? PlayingPosition { get; set; }
        [DataMember(Name = "starter", EmitDefaultValue = false)]
        [JsonConverter(typeof(BooleanJsonConverter), BooleanJsonConverter.WriteStyle.Integer)]
        public bool IsStarter { get; set; }
        [DataMember(Name = "captain", EmitDefaultValue = false)]
        [JsonConverter(typeof(BooleanJsonConverter), BooleanJsonConverter.WriteStyle.Integer)]
        public bool IsCaptain { get; set; }
        [DataMember(Name = "active", EmitDefaultValue = false)]
        [JsonConverter(typeof(BooleanJsonConverter), BooleanJsonConverter.WriteStyle.Integer)]
        public bool IsOnCourt { get; set; }
    }

    /// <summary>
    /// A named qualifier with an optional string value. The class-level JsonConverter attribute
    /// sends every Qualifier through QualifierJsonConverter, so it is written in that converter's
    /// name or name:value form rather than as an object.
    /// </summary>
    [DataContract]
    [JsonConverter(typeof(Serialization.QualifierJsonConverter))]
    [DebuggerDisplay("Name: {Name}, Value: {Value}")]
    public class Qualifier
    {
        /// <summary>
        /// Can be set only through the constructor, while Value can still be changed afterwards.
        /// </summary>
        public ActionQualifierName Name { get; }
        public string Value { get; set; }

        public Qualifier(ActionQualifierName name, string value = null)
        {
            Name = name;
            Value = value;
        }
    }

    /// <summary>
    /// The game setup message, internal to this assembly because it has no access modifier.
    /// Nullable flags are written when false and omitted only when null. UsePenaltyShootOuts has no
    /// converter, so it uses the serializer's default boolean form.
    /// </summary>
    [DataContract]
    class SetupMessage : IdMessageBase
    {
        public override string Type => "setup";
        [DataMember(Name = "periods", EmitDefaultValue = false)]
        public Periods Periods { get; set; }
        [DataMember(Name = "usePenaltyShootOuts", EmitDefaultValue = false)]
        public bool UsePenaltyShootOuts { get; set; }
        [DataMember(Name = "numberOfPlayers", EmitDefaultValue = false)]
        public int NumberOfPlayers { get; set; }
        [DataMember(Name = "sinBinTime", EmitDefaultValue = false)]
        public int SinBinTimeInSeconds { get; set; }
        [DataMember(Name = "warmupTime", EmitDefaultValue = false)]
        public int WarmupTimeInSeconds { get; set; }
        [DataMember(Name = "customEfficiencyFormula", EmitDefaultValue = false)]
        public string CustomEfficiencyFormula { get; set; }
        [DataMember(Name = "goldenGoalsAllowed", EmitDefaultValue = false)]
        [JsonConverter(typeof(BooleanJsonConverter), BooleanJsonConverter.WriteStyle.Integer)]
        public bool GoldenGoalsAllowed { get; set; }
        [DataMember(EmitDefaultValue = false, Name = "atNeutralVenue")]
        [JsonConverter(typeof(BooleanJsonConverter), BooleanJsonConverter.WriteStyle.Integer)]
        public bool? AtNeutralVenue { get; set; }
        [DataMember(EmitDefaultValue = false, Name = "inConference")]
        [JsonConverter(typeof(BooleanJsonConverter), BooleanJsonConverter.WriteStyle.Integer)]
        public bool? InConference { get; set; }
    }

    /// <summary>
    /// statisticianId and statisticianType are always written, even at 0.
    /// </summary>
    [DataContract]
    public sealed class Statistician : Person
    {
        [DataMember(Name = "statisticianId")]
        public int StatisticianId { get; set; }
        [DataMember(Name = "statisticianType")]
        public StatisticianType StatisticianType { get; set; }
    }

    /// <summary>
    /// Here Type itself is marked as a data member and is written under the key type.
    /// </summary>
    [DataContract]
    public class SummaryMessage : IdMessageBase
    {
        [DataMember(Name = "type")]
        public override string Type => "summary";
        [DataMember(Name = "timeActual")]
        [JsonConverter(typeof(UtcDateTimeConverter))]
        public DateTime TimeActualUtc { get; set; }
        /// <summary>
        /// A plain string written as given, without UtcDateTimeConverter, unlike TimeActualUtc.
        /// </summary>
        [DataMember(Name = "timeEndActual")]
        public string TimeEndActualUtc { get; set; }
        /// <summary>
        /// The durations are non-nullable, so 0 is omitted.
        /// </summary>
        [DataMember(EmitDefaultValue = false, Name = "duration")]
        public int DurationInMinutes { get; set; }
        [DataMember(EmitDefaultValue = false, Name = "durationActual")]
        public int DurationActualInMinutes { get; set; }
        /// <summary>
        /// Nullable, so a real 0 in temperature or attendance is still written; only null is
        /// omitted.
        /// </summary>
        [DataMember(EmitDefaultValue = false, Name = "temperature")]
        public int? TemperatureInDegreesCelsius { get; set; }
        [DataMember(EmitDefaultValue = false, Name = "attendance")]
        public int? Attendance { get; set; }
    }

    /// <summary>
    /// teamNumber, detail and players are always written, null included. The formation, coaching
    /// staff and statistics blocks are omitted when null.
    /// </summary>
    [DataContract]
    public class Team
    {
        [DataMember(Name = "teamNumber")]
        public int TeamNumber { get; set; }
        [DataMember(Name = "detail")]
        public TeamDetail Detail { get; set; }
        [DataMember(Name = "players")]
        public Player[] Players { get; set; }
        [DataMember(Name = "formation", EmitDefaultValue = false)]
        public Formation Formation { get; set; }
        [DataMember(Name = "coach", EmitDefaultValue = false)]
        public Person Coach { get; set; }
        [DataMember(Name = "assistcoach1", EmitDefaultValue = false)]
        public Person AssistantCoachOne { get; set; }
        [DataMember(Name = "assistcoach2", EmitDefaultValue = false)]
        public Person AssistantCoachTwo { get; set; }
        [DataMember(Name = "competitionStatistics", EmitDefaultValue = false)]
        public TeamStatistics CompetitionStatistics { get; set; }
        [DataMember(Name = "conferenceStatistics", EmitDefaultValue = false)]
        public TeamStatistics ConferenceStatistics { get; set; }
    }

    /// <summary>
    /// IsHomeCompetitor is nullable, so false is written and only null is omitted, whereas
    /// IsExhibition drops false.
    /// </summary>
    [DataContract]
    public class TeamDetail
    {
        [DataMember(Name = "teamName")]
        public string TeamName { get; set; }
        [DataMember(Name = "teamId")]
        public int TeamId { get; set; }
        [DataMember(Name = "teamNickname", EmitDefaultValue = false)]
        public string TeamNickname { get; set; }
        [DataMember(Name = "teamCode", EmitDefaultValue = false)]
        public string TeamCode { get; set; }
        [DataMember(Name = "colorCode", EmitDefaultValue = false)]
        public string ColorCode { get; set; }
        [DataMember(Name = "isExhibition", EmitDefaultValue = false)]
        [JsonConverter(typeof(BooleanJsonConverter), BooleanJsonConverter.WriteStyle.Integer)]
        public bool IsExhibition { get; set; }
        [DataMember(Name = "isHomeCompetitor", EmitDefaultValue = false)]
        [JsonConverter(typeof(BooleanJsonConverter), BooleanJsonConverter.WriteStyle.Integer)]
        public bool? IsHomeCompetitor { get; set; }
    }

    /// <summary>
    /// Teams is not initialised here, so it stays null until it is set, and a null list is then
    /// written as null.
    /// </summary>
    [DataContract]
    public class TeamsMessage : IdMessageBase
    {
        public override string Type => "teams";
        [DataMember(Name = "teams")]
        public List<Team> Teams { get; set; }
    }

    /// <summary>
    /// Season counts under the keys sWins, sLosses and sDraws; all three are written, 0 included.
    /// </summary>
    [DataContract]
    public class TeamStatistics
    {
        [DataMember(Name = "sWins")]
        public int Wins { get; set; }
        [DataMember(Name = "sLosses")]
        public int Losses { get; set; }
        [DataMember(Name = "sDraws")]
        public int Draws { get; set; }
    }
}
