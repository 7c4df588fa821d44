namespace QuadeTra.LiveStats.Basketball.Altavel.DataContracts.Events
{
   using LiveStats.DataContracts.Events;
   using System.Runtime.Serialization;

   /// <summary>
   /// Is fired for each team when playes on court get substituted.
   /// </summary>
   [DataContract]
   public class PlayersOnCourtChangedEventDto : EventDto
   {
      /// <summary>
      /// ID of the team.
      /// </summary>
      [DataMember(Name = "teamId")]
      public TeamIdDto TeamId { get; set; }

      /// <summary>
      /// All players on court during game clock timestamped.
      /// </summary>
      [DataMember(Name = "playerOnCourtIds")]
      public int[] PlayerOnCourtIds { get; set; }
   }
}
