namespace QuadeTra.LiveStats.Basketball.Altavel.DataContracts.Events.Shots
{
   using System.Runtime.Serialization;

   /// <summary>
   /// Is fired when a shot action was inserted into the sequence of actions.
   /// </summary>
   [DataContract]
   public class FieldGoalInsertedEventDto : ShotInsertedEventDto
   {
      /// <summary>
      /// Location of the field goal.
      /// </summary>
      [DataMember(Name = "location")]
      public CourtLocationInfoDto Location { get; set; }

      /// <summary>
      /// Shot type
      /// </summary>
      [DataMember(Name = "shotType")]
      public ShotTypeDto ShotType { get; set; }
   }
}
