/*
 * Event recording a change in score reliability status, together with the game clock at the time
 * of the change.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using System.Runtime.Serialization;
using QuadeTra.LiveStats.IceHockey.Domain.Shared.Enums;

namespace QuadeTra.LiveStats.IceHockey.Domain.Events.GameControls.Score
{
    [DataContract(
       Namespace = "IceHockey.Events"
    )]
    public class ScoreReliabilityStatusChangedEvent: IceHockeyEvent
    {
        [ExcludeFromCodeCoverage]
        public ScoreReliabilityStatusChangedEvent() { }

        /// <summary>
        /// Both values are stored as given. Nothing here compares the status with an earlier one,
        /// so an event may carry the same status as the last.
        /// </summary>
        public ScoreReliabilityStatusChangedEvent(ScoreReliabilityStatus scoreReliabilityStatus, 
                                                   TimeSpan gameClock) 
        {
            ScoreReliabilityStatus = scoreReliabilityStatus;
            GameClock = gameClock;
        }

        [DataMember(Name = "scoreReliabilityStatus")]
        public ScoreReliabilityStatus ScoreReliabilityStatus { get; set; }

        [DataMember(Name = "gameClock")]
        public TimeSpan GameClock { get; set; }
    }
}
