namespace QuadeTra.LiveStats.Basketball.Altavel.DataContracts.Events.MatchStateControl
{
   using LiveStats.DataContracts.Events;
   using System.Runtime.Serialization;

   /// <summary>
   /// Is fired when an match delay has been cancelled.
   /// </summary>
   [DataContract]
   public class MatchDelayCanceledEventDto : EventDto
   { }
}
