/*
 * Base for a rebound attached to a required shot, which is also its parent.
 */
using QuadeTra.LiveStats.Core;

namespace QuadeTra.LiveStats.Basketball.Altavel.Domain.GameActions
{
  internal abstract class Rebound : GameAction
  {
    public Shot Shot { get; }

    public sealed override ActionType Type => ActionType.Rebound;

    /// <summary>
    /// Defensive when the rebounding team differs from the shot's team, e.g. team 2 rebounding a
    /// team 1 shot.
    /// </summary>
    public bool IsDefensive => Team != Shot.Team;

    protected Rebound(int id, Shot shot) : base(id)
    {
      Guard.ArgumentNotNull(shot, nameof(shot));

      Shot = shot;
    }

    public override GameAction GetParent()
    {
      return Shot;
    }

    public abstract bool DoAttributesDiffer(TeamId teamId, GameTime time, int? playerId);
  }
}
