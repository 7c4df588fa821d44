namespace QuadeTra.LiveStats.Basketball.Altavel.DataContracts.Events.Shots
{
   using System.Runtime.Serialization;

   /// <summary>
   /// Is fired when a shot event has been allocated to a player.
   /// </summary>
   [DataContract]
   public class FieldGoalAllocatedToPlayerEventDto : GameActionEventDto
   {
      /// <summary>
      /// A player ID.
      /// </summary>
      [DataMember(Name = "playerId")]
      public int PlayerId { get; set; }
   }
}
