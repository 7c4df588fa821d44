namespace QuadeTra.LiveStats.Basketball.Altavel.DataContracts.Events.Shots
{
   using System.Runtime.Serialization;

   /// <summary>
   /// Is fired when a field goal registers.
   /// </summary>
   [DataContract]
   public class FieldGoalRegisteredEventDto : ShotRegisteredEventDto
   {
      /// <summary>
      /// Location of the field goal.
      /// </summary>
      [DataMember(Name = "location")]
      public CourtLocationInfoDto Location { get; set; }

      /// <summary>
      /// A boolean value indicating that fastbreak shot type should be suggested.
      /// </summary>
      [DataMember(Name = "fastBreakSuggested")]
      public bool FastBreakSuggested { get; set; }
   }
}
