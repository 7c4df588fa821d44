namespace QuadeTra.LiveStats.Basketball.Altavel.DataContracts.Events
{
   using LiveStats.DataContracts.Events;
   using System.Runtime.Serialization;

   /// <summary>
   /// Is fired when the statistician has been updated.
   /// </summary>
   [DataContract]
   public class StatisticiansUpdatedEventDto : EventDto
   {
      /// <summary>
      /// An array of StatisticianInfoDto with all statisticians.
      /// </summary>
      [DataMember(Name = "statisticians")]
      public StatisticianInfoDto[] Statisticians { get; set; }
   }
}
