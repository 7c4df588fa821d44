/*
 * Base for shot actions such as FreeThrow: it keeps an editable game time, a replaceable team, and
 * the optional assist and rebound attached as children. Check methods guard adding an assist (made
 * shot only) or a rebound (missed shot only, not before the shot). HandleMissingRebound turns the
 * shot's state and the following action into a flag event, returning null when the flag already
 * matches.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using QuadeTra.LiveStats.Basketball.Altavel.Domain.Events.Flagging;
using QuadeTra.LiveStats.Core;

namespace QuadeTra.LiveStats.Basketball.Altavel.Domain.GameActions
{
  using Extensions;
  using Properties;

  internal abstract class Shot : PlayerGameAction, IGameActionTimeEdit
  {
    private Team team;

    private readonly GameActionTime gameTime;

    public sealed override GameTime GameTime => gameTime;

    public abstract int ScoringPoints { get; }

    public override Team Team => team;

    public Assist Assist { get; set; }

    public bool Succeeded { get; set; }

    public bool IsFastBreak { get; set; }

    public bool IsSecondChance { get; set; }

    public bool IsFromTurnover { get; set; }

    public Rebound Rebound { get; set; }

    protected Shot(int id, GameTime gameTime, Team team, bool succeeded)
      : base(id)
    {
      Guard.ArgumentNotNull(gameTime, nameof(gameTime));
      Guard.ArgumentNotNull(team, nameof(team));
      // The cast requires a GameActionTime, which SetGameClockTime relies on to edit the clock.
      this.gameTime = (GameActionTime)gameTime;
      this.team = team;
      Succeeded = succeeded;
    }

    public void SetGameClockTime(TimeSpan value)
    {
      gameTime.SetGameClockTime(value);
    }

    public void SetTeam(Team newTeam)
    {
      Guard.ArgumentNotNull(newTeam, nameof(newTeam));

      team = newTeam;
    }

    /// <summary>
    /// Null is rejected and the player must be active; true means the id differs from the current
    /// shooter.
    /// </summary>
    public override bool ValidatePlayerId(int? playerId)
    {
      if (playerId == null) throw new ArgumentNullException(nameof(playerId));

      CheckPlayerIsActive(playerId);

      return PlayerId != playerId;
    }

    public override IEnumerable<GameAction> GetChildren()
    {
      // The assist and rebound come first, followed by whatever the base reports.
      return GetDeclaredChildren().Concat(base.GetChildren());
    }

    private IEnumerable<GameAction> GetDeclaredChildren()
    {
      if (Assist != null)
        yield return Assist;
      if (Rebound != null)
        yield return Rebound;
    }

    public override void RemoveChild(GameAction gameAction)
    {
      // Both slots are checked independently, so removing the assist leaves the rebound in place
      // and vice versa.
      base.RemoveChild(gameAction);

      if (Assist == gameAction)
      {
        Assist = null;
      }

      if (Rebound == gameAction)
      {
        Rebound = null;
      }
    }

    public void CheckAssistCanBeAdded(int playerId)
    {
      if (!Succeeded)
      {
        EnumExtensions.Throw(ErrorCode.AssistCannotBeRegisteredForMissedShot, Resources.AssistCannotBeRegisteredForMissedShot);
      }

      if (Assist != null)
      {
        EnumExtensions.Throw(ErrorCode.AssistAlreadyRegisteredForSpecifiedShot, Resources.AssistAlreadyRegisteredForSpecifiedShot);
      }

      ValidateAssistPlayer(playerId);
    }

    public void ValidateAssistPlayer(int? assistPlayerId)
    {
      CheckPlayerIsActive(assistPlayerId);

      if (PlayerId == assistPlayerId)
      {
        EnumExtensions.Throw(ErrorCode.AssistCannotBeAwaredForThePlayerWhoMadeTheShot, Resources.AssistCannotBeAwaredForThePlayerWhoMadeTheShot);
      }
    }

    public virtual void CheckReboundCanBeAdded(TimeSpan gameClockTime, Team reboundTeam)
    {
      if (Succeeded)
      {
        throw EnumExtensions.Exception(ErrorCode.ReboundCannotBeRegisteredForMadeShot, Resources.ReboundCannotBeRegisteredForMadeShot);
      }

      if (Rebound != null)
      {
        EnumExtensions.Throw(ErrorCode.ReboundAlreadyRegisteredForSpecifiedShotAction, Resources.ReboundAlreadyRegisteredForSpecifiedShotAction);
      }

      ValidateReboundClockTime(gameClockTime);
    }

    /// <summary>
    /// The clock value is first checked against the period, then rejected if the shot occurred
    /// after it.
    /// </summary>
    public void ValidateReboundClockTime(TimeSpan gameClock)
    {
      Period.ValidateGameClockTime(gameClock);

      if (OccuredAfter(gameClock))
      {
        throw EnumExtensions.Exception(ErrorCode.CannotRegisterReboundPriorToShot, Resources.CannotRegisterReboundPriorToShot);
      }
    }

    /// <summary>
    /// A made shot, a next action that is missing or in another period, a 24-second turnover by the
    /// same team, or an existing rebound all clear the flag; otherwise the flag is added once.
    /// </summary>
    public virtual GameActionsFlagsModifiedEvent HandleMissingRebound(string fixtureId, GameAction nextAction)
    {
      if (Succeeded)
        return RemoveMissingReboundFlag(fixtureId);

      if (nextAction?.GameTime?.Period != GameTime.Period)
        return RemoveMissingReboundFlag(fixtureId);

      // if the next action is a 24 second turnover for the same team, we don't need to flag it as missing rebound
      if ((nextAction as UserTurnover) is { TurnoverType: ActionSubtype.Sec24 } turnover && turnover.Team.Id == team.Id)
        return RemoveMissingReboundFlag(fixtureId);

      if (Rebound != null)
        return RemoveMissingReboundFlag(fixtureId);

      // Null is returned when the flag is already set, so repeated calls emit no duplicate event.
      if (Rebound == null && !IsFlagSet(GameActionFlag.MissingRebound))
      {
        return new GameActionsFlagsModifiedEvent(fixtureId, new[] { new GameActionFlags(Id, Flags.Add(GameActionFlag.MissingRebound)) });
      }

      return null;
    }

    /// <summary>
    /// Yields null when there is no flag to remove, so callers get an event only on an actual
    /// change.
    /// </summary>
    private GameActionsFlagsModifiedEvent RemoveMissingReboundFlag(string fixtureId)
    {
      if (!IsFlagSet(GameActionFlag.MissingRebound))
      {
        return null;
      }

      return new GameActionsFlagsModifiedEvent(fixtureId, new[] { new GameActionFlags(Id, Flags.Remove(GameActionFlag.MissingRebound)) });
    }

    public override TeamId? GetBallPosession()
    {
      // A made shot hands possession to the opponent; a missed one returns default(TeamId), not
      // null.
      return Succeeded ? Team.Opponent.Id : default(TeamId);
    }
  }
}
