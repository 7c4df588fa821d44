namespace QuadeTra.LiveStats.Basketball.Altavel.DataContracts.Events.Timeouts
{
   using System.Runtime.Serialization;

   /// <summary>
   /// Is fired when an Official's Time Out is registered.
   /// </summary>
   [DataContract]
   public class TimeoutRegisteredEventDto : GameActionEventDto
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
   }
}
