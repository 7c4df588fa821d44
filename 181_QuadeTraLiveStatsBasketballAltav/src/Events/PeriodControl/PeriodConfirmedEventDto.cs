namespace QuadeTra.LiveStats.Basketball.Altavel.DataContracts.Events.PeriodControl
{
   using LiveStats.DataContracts.Events;
   using System.Runtime.Serialization;

   /// <summary>
   /// Is fired when the period is confirmed.
   /// </summary>
   [DataContract]
   public class PeriodConfirmedEventDto : EventDto
   {
      /// <summary>
      /// Information about the period.
      /// </summary>
      [DataMember(Name = "period")]
      public PeriodInfoDto Period { get; set; }
   }
}
