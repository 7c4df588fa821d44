namespace QuadeTra.LiveStats.Basketball.Altavel.DataContracts.Events.Shots
{
   using System.Runtime.Serialization;

   /// <summary>
   /// Is fired when the free throw result is changed as a result of DI.
   /// </summary>
   [DataContract]
   public class FreeThrowResultUpdatedEventDto : GameActionEventDto
   {
      /// <summary>
      /// A boolean value indicating that the outcome shot.
      /// </summary>
      [DataMember(Name = "succeeded")]
      public bool Succeeded { get; set; }
   }
}
