/*
 * Wraps a single GameActionFlagDto value in a serializable model. Code outside the class gets
 * instances through the named static factories, and each factory sets Type to its matching flag.
 * The private constructor and the private setter keep the flag fixed once a factory has produced
 * it.
 */
using System.Runtime.Serialization;

using QuadeTra.LiveStats.Basketball.DataContracts;

namespace QuadeTra.LiveStats.Basketball.SharedAggregators.ActionLogs.Models.Common
{
    [DataContract]
    public class FlagModel
    {
        /// <summary>
        /// Serialized as "type". The setter is private, so only the factory that built the instance
        /// sets the value.
        /// </summary>
        [DataMember(Name = "type")]
        public GameActionFlagDto Type { get; private set; }

        /// <summary>
        /// Private, so that outside code must pick one of the factories below, and every flag it
        /// creates gets a type.
        /// </summary>
        private FlagModel()
        {
        }

        public static FlagModel User()
        {
            return new()
            {
                Type = GameActionFlagDto.User
            };
        }

        public static FlagModel PlayerNotOnCourt(string shirtNumber, string fullName)
        {
            return new()
            {
                Type = GameActionFlagDto.PlayerNotOnCourt
            };
        }

        public static FlagModel MissingRebound()
        {
            return new FlagModel()
            {
                Type = GameActionFlagDto.MissingRebound
            };
        }

        public static FlagModel InvalidFreeThrowTeam()
        {
            return new FlagModel
            {
                Type = GameActionFlagDto.InvalidFreeThrowTeam
            };
        }

        public static FlagModel FreeThrowNotLinkedToFoul() =>
            new()
            {
                Type = GameActionFlagDto.FreeThrowNotLinkedToFoul
            };

        public static FlagModel PlayerAlreadyOnCourt(string shirtNumber, string fullName) =>
            new()
            {
                Type = GameActionFlagDto.PlayerAlreadyOnCourt,
            };

        public static FlagModel RegisteredAheadGameClock() =>
            new()
            {
                Type = GameActionFlagDto.RegisteredAheadGameClock
            };

        public static FlagModel InvalidBallPossessionForGivenAction() =>
            new()
            {
                Type = GameActionFlagDto.InvalidBallPossessionForGivenAction
            };

        public static FlagModel InvalidGameTimeForThrowInFoulType() =>
            new()
            {
                Type = GameActionFlagDto.InvalidGameTimeForThrowInFoulType
            };
    }
}
