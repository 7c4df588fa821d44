/*
 * Deletion of a video review; all its data comes from the base.
 */
using System.Runtime.Serialization;

namespace QuadeTra.LiveStats.Football.Domain.Events.VideoReviews
{
    [DataContract]
    public class VarDeletedEvent2 : GameActionDeletedEvent
    {
    }
}
