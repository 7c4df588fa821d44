/*
 * Describes a game's timeout rules: a style enum, allowed counts per period, per half and for
 * extra time, and a TimeoutsAllowed string. Every count is nullable, so an unset count stays null
 * rather than 0, and nothing here decides which counts apply to a style.
 */
using System.Runtime.Serialization;
using QuadeTra.LiveStats.Basketball.LocalStorage.Converters;
using Newtonsoft.Json;

namespace QuadeTra.LiveStats.Basketball.LocalStorage.Models.V2
{
    [DataContract]
    public sealed class Timeouts
    {
        [DataMember(Name = "timeoutsStyle")]
        [JsonConverter(typeof(EnumSerializer))]
        public TimeoutsStyle? TimeoutsStyle { get; set; }

        [DataMember(Name = "timeoutsPeriod1")]
        public int? TimeoutsPeriod1 { get; set; }

        [DataMember(Name = "timeoutsPeriod2")]
        public int? TimeoutsPeriod2 { get; set; }

        [DataMember(Name = "timeoutsPeriod3")]
        public int? TimeoutsPeriod3 { get; set; }

        [DataMember(Name = "timeoutsPeriod4")]
        public int? TimeoutsPeriod4 { get; set; }

        [DataMember(Name = "timeoutsHalf1")]
        public int? TimeoutsHalf1 { get; set; }

        [DataMember(Name = "timeoutsHalf2")]
        public int? TimeoutsHalf2 { get; set; }

        [DataMember(Name = "timeoutsExtraTime")]
        public int? TimeoutsExtraTime { get; set; }

        /// <summary>
        /// Held as a string rather than an int, so it is kept exactly as read.
        /// </summary>
        [DataMember(Name = "timeoutsAllowed")]
        public string TimeoutsAllowed { get; set; }
    }
}
