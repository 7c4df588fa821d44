namespace QuadeTra.LiveStats.Basketball.Altavel.DataContracts.Events.PeriodControl
{
   using System;
   using System.Runtime.Serialization;

   /// <summary>
   /// Information about the period.
   /// </summary>
   [DataContract]
   public class PeriodInfoDto
   {
      /// <summary>
      /// Index of the period. In case the period is an overtime starts with 5.
      /// </summary>
      [DataMember(Name = "number")]
      public int Number { get; set; }

      /// <summary>
      /// Length of the period (or an overtime).
      /// </summary>
      [DataMember(Name = "length")]
      public TimeSpan Length { get; set; }

      /// <summary>
      /// True if the period is an overtime, otherwise False.
      /// </summary>
      [DataMember(Name = "isOvertime")]
      public bool IsOvertime { get; set; }
   }
}
