namespace QuadeTra.LiveStats.Basketball.Altavel.DataContracts.Events
{
   using LiveStats.DataContracts.Events;
   using System;
   using System.Runtime.Serialization;

   /// <summary>
   /// Is fired either when the one of the team starts possession arrow (jump ball) or when the team gets possession arrow due to violation.
   /// </summary>
   [DataContract]
   public class PossessionArrowChangedEventDto : EventDto
   {
      /// <summary>
      /// Server time in UTC when the action time has happened.
      /// </summary>
      [DataMember(Name = "timeActualUtc")]
      public DateTime TimeActualUtc { get; set; }

      /// <summary>
      /// The moment of the game clock.
      /// </summary>
      [DataMember(Name = "gameTime")]
      public TimeSpan GameTime { get; set; }

      /// <summary>
      /// Possession arrow: can be `null` for period start (jump ball).
      /// </summary>
      [DataMember(Name = "possessionArrow")]
      public TeamIdDto PossessionArrow { get; set; }
   }
}
