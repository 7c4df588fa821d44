/*
 * Data contract for the "status" feed message: match and period status, game clock, possession,
 * possession arrow and per-team scores. A new message has a null clock, so the clock is left out
 * of the output. It also starts with an empty period and two score lines numbered 1 and 2. Clone
 * copies the period and every score object, so the copy can be edited without changing the source
 * message.
 */
using System;
using System.Linq;
using System.Runtime.Serialization;
using QuadeTra.LiveStats.Core.Serialization;
using QuadeTra.LiveStats.InVenueFeed.DataContracts;
using QuadeTra.LiveStats.InVenueFeed.Serialization.Attributes;
using Newtonsoft.Json;

namespace QuadeTra.LiveStats.Basketball.InVenueFeed.DataContracts
{
    [DataContract]
    [KnownType(typeof (StatusMessagePeriod))]
    [KnownType(typeof (TeamScore))]
    [KnownType(typeof (PeriodStatus))]
    [KnownType(typeof (MatchStatus))]
    [MessageType("status")]
    public class StatusMessage : MessageBase
    {
        [DataMember(Name = "status")]
        public MatchStatus Status { get; set; }

        [DataMember(Name = "period")]
        public StatusMessagePeriod Period { get; set; }

        [DataMember(Name = "periodStatus")]
        public PeriodStatus PeriodStatus { get; set; }

        /// <summary>
        /// EmitDefaultValue false means a null clock is dropped from the output rather than written
        /// as null. A set clock goes through TimeSpanConverter.
        /// </summary>
        [DataMember(Name = "clock", EmitDefaultValue = false)]
        [JsonConverter(typeof (TimeSpanConverter))]
        public TimeSpan? Clock { get; set; }

        /// <summary>
        /// BooleanJsonConverter's Integer write style emits this flag as a number instead of
        /// true/false.
        /// </summary>
        [DataMember(Name = "clockRunning")]
        [JsonConverter(typeof (BooleanJsonConverter), BooleanJsonConverter.WriteStyle.Integer)]
        public bool ClockRunning { get; set; }

        [DataMember(Name = "possession")]
        public int Possession { get; set; }

        [DataMember(Name = "possessionArrow")]
        public int PossessionArrow { get; set; }

        [DataMember(Name = "scores")]
        public TeamScore[] Scores { get; set; }

        public StatusMessage()
        {
            Clock = null;
            Period = new StatusMessagePeriod();
            Scores = new[]
            {
                new TeamScore {TeamNumber = 1},
                new TeamScore {TeamNumber = 2}
            };
        }

        public StatusMessage Clone()
        {
            var c = (StatusMessage)MemberwiseClone();
            c.Period = Period?.Clone();
            // Each score line is cloned, and null entries stay null. A null Scores array becomes
            // an empty one, so a clone never has null Scores.
            c.Scores = Scores?.Select(s => s?.Clone()).ToArray() ?? Array.Empty<TeamScore>();
            return c;
        }
    }
}
