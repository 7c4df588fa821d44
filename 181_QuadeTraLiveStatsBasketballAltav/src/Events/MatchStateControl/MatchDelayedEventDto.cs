namespace QuadeTra.LiveStats.Basketball.Altavel.DataContracts.Events.MatchStateControl
{
   using LiveStats.DataContracts.Events;
   using System;
   using System.Runtime.Serialization;

   /// <summary>
   /// Is fired when a match start is delayed.
   /// </summary>
   [DataContract]
   public class MatchDelayedEventDto : EventDto
   {
      /// <summary>
      /// Time interval from no later than 20 minutes, no sooner than 5 minutes from OfficialStartTime / ActualStartTime
      /// </summary>
      [DataMember(Name = "delay")]
      public TimeSpan Delay { get; set; }

      /// <summary>
      /// Reason for the delay
      /// </summary>
      [DataMember(Name = "delayReason")]
      public MatchStartDelayReasonDto DelayReason { get; set; }
   }
}
