/*
 * Turnover derived from an offensive foul: its time, player and location are read from the foul,
 * and the player and location can't be set directly.
 */
using System;
using QuadeTra.LiveStats.Basketball.Altavel.Domain.Extensions;
using QuadeTra.LiveStats.Basketball.Altavel.Domain.Properties;
using QuadeTra.LiveStats.Core;

namespace QuadeTra.LiveStats.Basketball.Altavel.Domain.GameActions
{
  internal sealed class OffensiveFoulTurnover : Turnover
  {
    public Foul Foul { get; set; }

    public override GameTime GameTime => Foul.GameTime;

    public override int? PlayerId
    {
      get => Foul.PlayerId;
      // Any assignment throws, so the player can only change through the foul.
      set => throw EnumExtensions.Exception(ErrorCode.TurnoverOfGivenTypeCannotBeAllocatedToPlayer, string.Format(Resources.TurnoverOfGivenTypeCannotBeAllocatedToPlayer, "Offensive Foul"));
    }

    public override CourtLocation Location
    {
      get => Foul.Location;
      set => throw EnumExtensions.Exception(ErrorCode.CannotChangeLocationForOffensiveFoulTurnover, Resources.CannotChangeLocationForOffensiveFoulTurnover);
    }

    public OffensiveFoulTurnover(int id, Foul foul)
      : base(id, foul.Team)
    {
      Foul = foul;
    }

    public override bool ValidatePlayerId(int? playerId)
    {
      // Always throws, so no player id is ever accepted for this turnover type.
      throw EnumExtensions.Exception(ErrorCode.TurnoverOfGivenTypeCannotBeAllocatedToPlayer, string.Format(Resources.TurnoverOfGivenTypeCannotBeAllocatedToPlayer, "Offensive Foul"));
    }

    public override GameAction GetParent()
    {
      return Foul;
    }
  }
}
