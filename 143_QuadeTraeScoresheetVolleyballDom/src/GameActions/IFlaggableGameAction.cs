/*
 * Game action aggregate that a user can flag, exposing its flag state.
 */
namespace QuadeTra.eScoresheet.Volleyball.Domain.GameActions;

public interface IFlaggableGameAction : IVolleyballAggregateRoot
{
    bool IsUserFlagged { get; }
    void UserFlagAction();
}
