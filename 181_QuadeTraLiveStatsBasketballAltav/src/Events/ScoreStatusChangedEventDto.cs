namespace QuadeTra.LiveStats.Basketball.Altavel.DataContracts.Events
{
   using LiveStats.DataContracts.Events;
   using System.Runtime.Serialization;

   /// <summary>
   /// Is fired when the score status changed due to corrections.
   /// </summary>
   [DataContract]
   public class ScoreStatusChangedEventDto : EventDto
   {
      /// <summary>
      /// See <see cref="GameActionTimeInfoDto"/>.
      /// </summary>
      [DataMember(Name = "actionTime")]
      public GameActionTimeInfoDto ActionTime { get; set; }

      /// <summary>
      /// The updated score status when it changes.
      /// </summary>
      [DataMember(Name = "status")]
      public ScoreStatusDto Status { get; set; }
   }
}
