namespace QuadeTra.LiveStats.Basketball.Altavel.DataContracts.Events.Shots
{
   using System.Runtime.Serialization;

   /// <summary>
   /// Is fired when a rebound was registered automatically as a result of a free throw.
   /// </summary>
   [DataContract]
   public class FreeThrowAutoReboundRegisteredEventDto : GameActionEventDto
   {
      /// <summary>
      /// ID of the shot.
      /// </summary>
      [DataMember(Name = "freeThrowId")]
      public int FreeThrowId { get; set; }
   }
}
