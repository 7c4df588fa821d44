namespace QuadeTra.LiveStats.Basketball.Altavel.DataContracts.Events.Turnovers
{
   using System.Runtime.Serialization;

   /// <summary>
   /// Is fired when a turnover type has been assigned.
   /// </summary>
   [DataContract]
   public class TurnoverTypeAssignedEventDto : GameActionEventDto
   {
      /// <summary>
      /// Type of the turnover.
      /// </summary>
      [DataMember(Name = "turnoverType")]
      public ActionSubtypeDto TurnoverType { get; set; }
   }
}
