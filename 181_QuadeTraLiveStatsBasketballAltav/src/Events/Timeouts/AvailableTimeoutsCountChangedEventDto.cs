namespace QuadeTra.LiveStats.Basketball.Altavel.DataContracts.Events.Timeouts
{
   using LiveStats.DataContracts.Events;
   using System.Runtime.Serialization;

   /// <summary>
   /// Is fired when the available timeouts count is updated.
   /// </summary>
   [DataContract]
   public class AvailableTimeoutsCountChangedEventDto : EventDto
   {
      /// <summary>
      /// Number of timeouts available for the home team.
      /// </summary>
      [DataMember(Name = "team1TimeoutsCount")]
      public int Team1TimeoutsCount { get; set; }

      /// <summary>
      /// Number of timeouts available for the away team.
      /// </summary>
      [DataMember(Name = "team2TimeoutsCount")]
      public int Team2TimeoutsCount { get; set; }
   }
}
