/*
 * Represents a jump ball situation with no owning team, whose reason is restricted to a fixed set
 * of subtypes and whose possession goes to the team recorded as the winner. The constructor routes
 * the reason through SetReason, so an invalid reason prevents the object from being created, and
 * later changes pass the same check.
 */
using System;
using QuadeTra.LiveStats.Core;
using QuadeTra.LiveStats.Basketball.Altavel.Domain.Events.JumpBalls;
using QuadeTra.LiveStats.Basketball.Altavel.Domain.Extensions;

namespace QuadeTra.LiveStats.Basketball.Altavel.Domain.GameActions
{
  internal sealed class JumpBallSituation : JumpBall, IGameActionTimeEdit
  {
    private ActionSubtype reason;

    /// <summary>
    /// No team owns a situation, so Team is always null; possession is taken from TeamWon instead.
    /// </summary>
    public override Team Team => null;

    public override ActionSubtype Reason => reason;

    public JumpBallSituationResolutionPlayerRequest PlayerResolutionRequest { get; }

    public TeamId TeamWon { get; }

    public JumpBallSituation(int id, GameTime gameTime, ActionSubtype reason, JumpBallSituationResolutionPlayerRequest request, TeamId teamWon)
      : base(id, gameTime)
    {
      PlayerResolutionRequest = request;
      SetReason(reason);
      TeamWon = teamWon;
    }

    public void SetReason(ActionSubtype newReason)
    {
      ValidateReason(newReason);
      reason = newReason;
    }

    /// <summary>
    /// Only the jump ball situation subtypes, Other and Lost are accepted; any other subtype throws.
    /// </summary>
    public static void ValidateReason(ActionSubtype reason)
    {
      switch (reason)
      {
        case ActionSubtype.HeldBall:
        case ActionSubtype.LodgedBall:
        case ActionSubtype.ContestedRebound:
        case ActionSubtype.OutOfBoundsRebound:
        case ActionSubtype.OutOfBoundsLooseBall:
        case ActionSubtype.Other:
        case ActionSubtype.Lost:
          break;
        default:
          // The error is raised with a null message, unlike the other errors here, which pass a
          // resource text.
          throw EnumExtensions.Exception(ErrorCode.JumpBallSituationReasonIsInvalid, null);
      }
    }

    public override TeamId? GetBallPosession()
    {
      return TeamWon;
    }
  }
}
