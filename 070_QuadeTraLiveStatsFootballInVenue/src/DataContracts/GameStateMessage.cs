/*
 * Data contracts for game-state messages sent as JSON: match information, status and summary
 * messages, a parameters message, and the Period, Person and TeamScore parts they carry. Wire
 * names come from the DataMember names. EmitDefaultValue = false drops a member whose value is its
 * type's default, such as null, 0 or false. Game-state and sequential messages expose their
 * MessageType and a Clone. Clones start from MemberwiseClone, which is shallow, so StatusMessage
 * also copies its Period and Scores to keep the clone apart from the original.
 */
using System;
using System.Linq;
using System.Runtime.Serialization;
using QuadeTra.LiveStats.Core.Serialization;
using QuadeTra.LiveStats.InVenueFeed.DataContracts;
using QuadeTra.LiveStats.InVenueFeed.Serialization.Attributes;
using Newtonsoft.Json;

namespace QuadeTra.LiveStats.Football.InVenueFeed.DataContracts
{
    public abstract class GameStateMessage : MessageBase
    {
        public abstract MessageType MessageType { get; }

        /// <summary>
        /// Each subclass returns a copy of its own type. The copy is independent of the original
        /// only as far as that subclass copies its reference members.
        /// </summary>
        public abstract GameStateMessage Clone();
    }

    [DataContract]
    [MessageType("matchInformation")]
    public class MatchInformationMessage : GameStateMessage
    {
        public override MessageType MessageType => MessageType.MatchInformation;

        public override GameStateMessage Clone()
        {
            return (MatchInformationMessage)MemberwiseClone();
        }
    }

    [DataContract]
    [MessageType("parameters")]
    public class ParametersMessage : MessageBase
    {
        /// <summary>
        /// Lists the message types being asked for, written as an array through the enum-array
        /// converter.
        /// </summary>
        [DataMember(Name="types")]
        [JsonConverter(typeof(LiveStats.InVenueFeed.Serialization.Converters.EnumArrayJsonConverter<MessageType>))]
        public MessageType[] Types { get; set; }
        /// <summary>
        /// A null value leaves fromMessageId out of the JSON.
        /// </summary>
        [DataMember(Name="fromMessageId", EmitDefaultValue = false)]
        public int? FromMessageId { get; set; }
        /// <summary>
        /// Because EmitDefaultValue is false, false is omitted and the key appears only when the
        /// value is true.
        /// </summary>
        [DataMember(Name="playbyplayOnConnect", EmitDefaultValue = false)]
        [JsonConverter(typeof(BooleanJsonConverter))]
        public bool PlayByPlayOnConnect  { get; set; }

        public ParametersMessage()
        {
        }
    }

    [DataContract]
    public class Period
    {
        [DataMember(Name="current")]
        public int Current { get; set; }
        [DataMember(Name="periodType")]
        public Action.PeriodType PeriodType { get; set; }

        public Period Clone()
        {
            return (Period) MemberwiseClone();
        }
    }

    [DataContract]
    public class Person
    {
        /// <summary>
        /// A null PersonId is omitted from the JSON. The string members have no such setting.
        /// </summary>
        [DataMember(Name="personId", EmitDefaultValue = false)]
        public int? PersonId { get; set; }

        [DataMember(Name="familyName")]
        public string FamilyName { get; set; }

        [DataMember(Name="firstName")]
        public string FirstName { get; set; }

        [DataMember(Name="internationalFamilyName")]
        public string InternationalFamilyName { get; set; }

        [DataMember(Name="internationalFirstName")]
        public string InternationalFirstName { get; set; }

        [DataMember(Name="TVName")]
        public string TvName { get; set; }

        [DataMember(Name="nickName")]
        public string NickName { get; set; }

        [DataMember(Name="externalId")]
        public string ExternalId { get; set; }

        [DataMember(Name="nationalityCode")]
        public string NationalityCode { get; set; }

        [DataMember(Name="nationalityCodeIOC")]
        public string NationalityCodeIoc { get; set; }

        [DataMember(Name="nationality")]
        public string Nationality { get; set; }
    }

    /// <summary>
    /// Counterpart to GameStateMessage for messages built on MessageSequenceBase, with the same
    /// MessageType and Clone contract.
    /// </summary>
    public abstract class SequentialMessage : MessageSequenceBase
    {
        public abstract MessageType MessageType { get; }
        public abstract SequentialMessage Clone();
    }

    [DataContract]
    [MessageType("status")]
    public class StatusMessage : GameStateMessage
    {
        [DataMember(Name = "status")]
        public MatchStatus Status { get; set; }

        [DataMember(Name="period")]
        public Period Period { get; set; }

        [DataMember(Name="periodStatus")]
        public PeriodStatus PeriodStatus { get; set; }

        [DataMember(Name="clock")]
        public TimeSpan Clock { get; set; }

        [DataMember(Name="clockRunning")]
        [JsonConverter(typeof(BooleanJsonConverter), BooleanJsonConverter.WriteStyle.Integer)]
        public bool ClockRunning { get; set; }

        [DataMember(Name = "possession")]
        public int Possession { get; set; }

        [DataMember(Name = "possessionArrow")]
        public int PossessionArrow { get; set; }

        [DataMember(Name="scores")]
        public TeamScore[] Scores { get; set; }

        /// <summary>
        /// Starts with the clock at zero, an empty Period, and two TeamScore entries numbered 1 and
        /// 2 with zero score, timeouts and fouls. This lets Scores be read by team before any
        /// update arrives.
        /// </summary>
        public StatusMessage()
        {
            Clock = TimeSpan.Zero;
            Period = new Period();
            Scores = new TeamScore[2]
            {
                new TeamScore
                {
                    TeamNumber = 1,
                },
                new TeamScore
                {
                    TeamNumber = 2
                }
            };
        }

        public override MessageType MessageType => MessageType.Status;

        public override GameStateMessage Clone()
        {
            // Period and each TeamScore are copied, so edits to the clone do not reach the
            // original. A null Scores becomes an empty array, and null entries stay null.
            var clone = (StatusMessage) MemberwiseClone();
            clone.Period = Period?.Clone();
            clone.Scores = Scores?.Select(s => s?.Clone()).ToArray() ?? Array.Empty<TeamScore>();
            return clone;
        }
    }

    [DataContract]
    [MessageType("summary")]
    public class SummaryMessage : GameStateMessage
    {
        [DataMember(Name="timeActual")]
        [JsonConverter(typeof(UtcDateTimeConverter))]
        public DateTime TimeActual { get; set; }

        [DataMember(Name="timeEndActual")]
        [JsonConverter(typeof(UtcDateTimeConverter))]
        public DateTime TimeEndActual { get; set; }

        /// <summary>
        /// A zero duration, zero actual duration, null temperature or zero attendance is omitted
        /// from the JSON.
        /// </summary>
        [DataMember(Name ="duration", EmitDefaultValue = false)]
        public int Duration { get; set; }

        [DataMember(Name="durationActual", EmitDefaultValue = false)]
        public int DurationActual { get; set; }

        [DataMember(Name="temperature", EmitDefaultValue = false)]
        public int? Temperature { get; set; }

        [DataMember(Name="attendance", EmitDefaultValue = false)]
        public int Attendance {get; set; }

        public override MessageType MessageType => MessageType.Summary;

        public override GameStateMessage Clone()
        {
            // Its own members are all value types, so the shallow copy shares none of them with
            // the original.
            return (SummaryMessage)MemberwiseClone();
        }
    }

    [DataContract]
    public class TeamScore
    {
        [DataMember(Name="teamNumber")]
        public int TeamNumber { get; set; }
        [DataMember(Name="score")]
        public int Score { get; set; }
        [DataMember(Name="timeoutsRemaining")]
        public int TimeoutsRemaining { get; set; }
        [DataMember(Name = "fouls")]
        public int Fouls { get; set; }

        public TeamScore Clone()
        {
            // All four members are ints, so MemberwiseClone yields a complete copy.
            return (TeamScore) MemberwiseClone();
        }
    }
}
