namespace QuadeTra.LiveStats.Basketball.Altavel.DataContracts.Events.Turnovers
{
   using System.Runtime.Serialization;

   /// <summary>
   /// Is fired when a turnover has been allocated on a specific player.
   /// </summary>
   [DataContract]
   public class TurnoverAllocatedEventDto : GameActionEventDto
   {
      /// <summary>
      /// Player ID of the player who committed the turnover.
      /// </summary>
      [DataMember(Name = "playerId")]
      public int? PlayerId { get; set; }
   }
}
