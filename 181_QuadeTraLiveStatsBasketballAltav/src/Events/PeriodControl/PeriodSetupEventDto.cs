namespace QuadeTra.LiveStats.Basketball.Altavel.DataContracts.Events.PeriodControl
{
   using LiveStats.DataContracts.Events;
   using System.Runtime.Serialization;

   /// <summary>
   /// Is fired when a period is set up.
   /// </summary>
   [DataContract]
   public class PeriodSetupEventDto : EventDto
   {
      /// <summary>
      /// Information about the period.
      /// </summary>
      [DataMember(Name = "period")]
      public PeriodInfoDto Period { get; set; }
   }
}
