namespace QuadeTra.LiveStats.Basketball.Altavel.DataContracts.Events.MatchStateControl
{
   using LiveStats.DataContracts.Events;
   using System.Runtime.Serialization;

   /// <summary>
   /// Is fired when a match will not me officially opened.
   /// </summary>
   [DataContract]
   public class MatchCancelledEventDto : EventDto
   { }
}
