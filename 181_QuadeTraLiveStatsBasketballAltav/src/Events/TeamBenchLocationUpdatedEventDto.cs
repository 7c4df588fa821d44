namespace QuadeTra.LiveStats.Basketball.Altavel.DataContracts.Events
{
   using LiveStats.DataContracts.Events;
   using System.Runtime.Serialization;

   /// <summary>
   /// Is fired when the team bench location is updated.
   /// </summary>
   [DataContract]
   public class TeamBenchLocationUpdatedEventDto : EventDto
   {
      /// <summary>
      /// Location info object for the home team bench.
      /// </summary>
      [DataMember(Name = "team1BenchLocation")]
      public LocationDto Team1BenchLocation { get; set; }

      /// <summary>
      /// Location info object for the away team bench.
      /// </summary>
      [DataMember(Name = "team2BenchLocation")]
      public LocationDto Team2BenchLocation { get; set; }
   }
}
