using System.Runtime.Serialization;
using QuadeTra.eScoresheet.Volleyball.UiAggregation.Games.Models.ActionLogging;

namespace QuadeTra.eScoresheet.Volleyball.UiAggregation.Games.Models.Containers;

[DataContract]
public class TimeoutContainer : ActionContainerBase
{
    /// <summary>
    /// Nullable so a timeout can be recorded without a requesting team.
    /// </summary>
    [DataMember(Name = "teamId")]
    public TeamId? TeamId { get; set; }

    /// <summary>
    /// Type and Subtype are always serialised. Duration and Count carry values only for the timeout
    /// kinds described below.
    /// </summary>
    [DataMember(Name = "type")]
    public TimeoutType Type { get; set; }

    [DataMember(Name = "subtype")]
    public TimeoutSubtype Subtype { get; set; }

    /// <summary>
    /// Duration of timeout in seconds. Used only for technical timeout.
    /// </summary>
    /// <remarks>
    /// The dropdown with lists of duration is located in mobile apps and can be configurable in future.
    /// If location of dropdown with available timeouts will be changed then this value probably can be changed to some enumerator.
    /// </remarks>
    [DataMember(Name = "duration")]
    public int? Duration { get; set; }

    /// <summary>
    /// Sequential number of TT or OBR. Used only for TT and OBR.
    /// </summary>
    [DataMember(Name = "count")]
    public int? Count { get; set; }
}
