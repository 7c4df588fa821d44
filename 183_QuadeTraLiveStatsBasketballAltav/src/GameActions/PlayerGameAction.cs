/*
 * Base for actions credited to one player, with an optional player id that the on-court flag check
 * reads.
 */
using QuadeTra.LiveStats.Core;

namespace QuadeTra.LiveStats.Basketball.Altavel.Domain.GameActions
{
  internal abstract class PlayerGameAction : GameAction, IGameActionWithPlayer
  {
    public abstract bool ValidatePlayerId(int? playerId);

    protected PlayerGameAction(int id)
        : base(id)
    {
    }

    public virtual int? PlayerId { get; set; }

    public virtual bool PlayerShouldBeOnCourt => true;

    /// <summary>
    /// Two nulls count as equal, so an action with no player does not differ from a null id.
    /// </summary>
    public bool DoesPlayerDiffer(int? playerId)
    {
      return PlayerId != playerId;
    }
  }
}
