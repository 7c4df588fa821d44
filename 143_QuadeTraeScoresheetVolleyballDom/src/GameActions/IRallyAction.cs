namespace QuadeTra.eScoresheet.Volleyball.Domain.GameActions;

/// <summary>
/// models an aggregate which belongs to a rally ID.
/// </summary>
public interface IRallyAction
{
    /// <summary>
    /// The RallyID.
    /// </summary>
    Guid RallyId { get; set; }
    
}
