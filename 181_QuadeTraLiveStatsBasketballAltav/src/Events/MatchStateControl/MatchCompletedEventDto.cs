namespace QuadeTra.LiveStats.Basketball.Altavel.DataContracts.Events.MatchStateControl
{
   using LiveStats.DataContracts.Events;
   using System.Runtime.Serialization;

   /// <summary>
   /// Is fired when a match has been officially closed.
   /// </summary>
   [DataContract]
   public class MatchCompletedEventDto : EventDto
   { }
}
