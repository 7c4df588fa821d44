/*
 * Marks an added event as belonging to one rally, by its id.
 */
namespace QuadeTra.eScoresheet.Volleyball.Domain.Events.GameActions;

public interface IRallyActionAddedEvent
{
    public Guid RallyId { get; set; }
}
