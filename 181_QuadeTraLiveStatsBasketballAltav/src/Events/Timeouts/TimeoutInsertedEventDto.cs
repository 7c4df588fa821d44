namespace QuadeTra.LiveStats.Basketball.Altavel.DataContracts.Events.Timeouts
{
   using System.Runtime.Serialization;

   /// <summary>
   /// Is fired when a timeout is finally registered
   /// </summary>
   [DataContract]
   public class TimeoutInsertedEventDto : GameActionInsertedEventDto
   {
      /// <summary>
      /// Game clock time stamped.
      /// </summary>
      [DataMember(Name = "gameTime")]
      public GameActionTimeInfoDto GameTime { get; set; }

      /// <summary>
      /// Type of the timeout.
      /// </summary>
      [DataMember(Name = "timeoutType")]
      public ActionSubtypeDto TimeoutType { get; set; }

      /// <summary>
      /// ID of the team which requested the timeout.
      /// </summary>
      [DataMember(Name = "teamId")]
      public TeamIdDto TeamId { get; set; }

      /// <summary>
      /// Value indicating if this was a Blood Rule timeout.
      /// </summary>
      [DataMember(Name = "isBloodRule")]
      public bool IsBloodRule { get; set; }

      /// <summary>
      /// Value indicating if this was a Call Review timeout.
      /// </summary>
      [DataMember(Name = "isCallReview")]
      public bool IsCallReview { get; set; }
   }
}
