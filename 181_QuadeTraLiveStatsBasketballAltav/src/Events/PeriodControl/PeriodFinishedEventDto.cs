namespace QuadeTra.LiveStats.Basketball.Altavel.DataContracts.Events.PeriodControl
{
   using LiveStats.DataContracts.Events;
   using System.Runtime.Serialization;

   /// <summary>
   /// Is fired when a period has been officially finished.
   /// </summary>
   [DataContract]
   public class PeriodFinishedEventDto : EventDto
   {
      /// <summary>
      /// Information about the period.
      /// </summary>
      [DataMember(Name = "period")]
      public PeriodInfoDto Period { get; set; }
   }
}
