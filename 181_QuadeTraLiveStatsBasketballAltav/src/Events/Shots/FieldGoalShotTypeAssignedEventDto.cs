namespace QuadeTra.LiveStats.Basketball.Altavel.DataContracts.Events.Shots
{
   using System.Runtime.Serialization;

   /// <summary>
   /// Is fired when a shot type has been assigned.
   /// </summary>
   [DataContract]
   public class FieldGoalShotTypeAssignedEventDto : GameActionEventDto
   {
      /// <summary>
      /// Shot type
      /// </summary>
      [DataMember(Name = "shotType")]
      public ShotTypeDto ShotType { get; set; }

      /// <summary>
      /// A boolean value indicating that the field goal was a fast break.
      /// </summary>
      [DataMember(Name = "isFastBreak")]
      public bool IsFastBreak { get; set; }
   }
}
