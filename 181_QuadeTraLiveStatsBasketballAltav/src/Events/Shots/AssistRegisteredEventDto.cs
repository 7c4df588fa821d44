namespace QuadeTra.LiveStats.Basketball.Altavel.DataContracts.Events.Shots
{
   using System.Runtime.Serialization;
   /// <summary>
   /// Is fired when an assist by a player registered.
   /// </summary>
   [DataContract]
   public class AssistRegisteredEventDto : GameActionEventDto
   {
      /// <summary>
      /// ID of the shot assisted.
      /// </summary>
      [DataMember(Name = "shotId")]
      public int ShotId { get; set; }

      /// <summary>
      /// ID of the player who delivered the assist.
      /// </summary>
      [DataMember(Name = "playerId")]
      public int PlayerId { get; set; }
   }
}
