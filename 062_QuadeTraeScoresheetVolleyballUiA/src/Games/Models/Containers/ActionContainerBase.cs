/*
 * Base class giving derived types one serialized boolean, isUserFlagged.
 */
using System.Runtime.Serialization;

namespace QuadeTra.eScoresheet.Volleyball.UiAggregation.Games.Models.Containers;

public class ActionContainerBase
{
    [DataMember(Name = "isUserFlagged")]
    public bool IsUserFlagged {get;set;}
}
