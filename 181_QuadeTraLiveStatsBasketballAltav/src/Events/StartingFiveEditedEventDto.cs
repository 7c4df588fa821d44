namespace QuadeTra.LiveStats.Basketball.Altavel.DataContracts.Events
{
   using LiveStats.DataContracts.Events;
   using System.Runtime.Serialization;

   /// <summary>
   /// Is fired when the starting five has been edited.
   /// </summary>
   [DataContract]
   public class StartingFiveEditedEventDto : EventDto
   {
      /// <summary>
      /// An array containing the ids of players in the starting five of team 1.
      /// </summary>
      [DataMember(Name = "team1StartingFive")]
      public int[] Team1StartingFive { get; set; }

      /// <summary>
      /// An array containing the ids of players in the starting five of team 2.
      /// </summary>
      [DataMember(Name = "team2StartingFive")]
      public int[] Team2StartingFive { get; set; }
   }
}
