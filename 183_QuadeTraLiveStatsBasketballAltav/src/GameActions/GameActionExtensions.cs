/*
 * Recomputes the on-court warning flags of an action that names a player, comparing the team's
 * on-court set with whether the player is expected there.
 */
using System.Linq;
using QuadeTra.LiveStats.Basketball.Altavel.Domain.Events.Flagging;
using QuadeTra.LiveStats.Core;

namespace QuadeTra.LiveStats.Basketball.Altavel.Domain.GameActions
{
  internal static class GameActionExtensions
  {
    public static ReadOnlySet<GameActionFlag> RecalculatePlayerOnCourtFlags(this GameAction gameAction)
    {
      if (!(gameAction is IGameActionWithPlayer withPlayer))
      {
        return gameAction.Flags;
      }

      // Both on-court flags are stripped first, so a stale one disappears once the mismatch is
      // gone; with null Flags this stays null until a flag must be added.
      var flags = gameAction.Flags?.Except(new[] {GameActionFlag.PlayerNotOnCourt, GameActionFlag.PlayerAlreadyOnCourt});

      if (gameAction.Team != null)
      {
        if (withPlayer.PlayerId != null)
        {
          var shouldBeOnCourt = gameAction.PlayersOnCourt[gameAction.Team.Id].Contains(withPlayer.PlayerId.Value);
          if (shouldBeOnCourt != withPlayer.PlayerShouldBeOnCourt)
          {
            flags ??= new ReadOnlySet<GameActionFlag>();
            // A player found on court who should not be there gets PlayerAlreadyOnCourt; a missing
            // player who should be there gets PlayerNotOnCourt.
            flags = flags.Add(shouldBeOnCourt ? GameActionFlag.PlayerAlreadyOnCourt : GameActionFlag.PlayerNotOnCourt);
          }
        }
      }
      return flags;
    }
  }
}
