/*
 * Game setup timeout settings: a per-half limit and the array of TimeoutType values that may be
 * used.
 */
using System;
using System.Runtime.Serialization;
using QuadeTra.LiveStats.AmericanFootball.Domain.Shared;

namespace QuadeTra.LiveStats.AmericanFootball.Domain.Events.GameSetup.Models
{
    [DataContract(Namespace = "AmericanFootball.Events")]
    public class TimeoutRules
    {
        [DataMember(Name = "limitPerHalf")]
        public int LimitPerHalf { get; set; }

        [DataMember(Name = "availableTypes")]
        public TimeoutType[] AvailableTypes { get; set; }

        public TimeoutRules(int limitPerHalf, TimeoutType[] availableTypes)
        {
            LimitPerHalf = limitPerHalf;
            AvailableTypes = availableTypes;
        }

        /// <summary>
        /// Obsolete as an error to block direct calls; reflection-based deserializers can still
        /// construct through it, leaving AvailableTypes null.
        /// </summary>
        [Obsolete("To support LiteDB deserialization and nullability in the contracts", true)]
        public TimeoutRules()
        {
        }
    }
}
