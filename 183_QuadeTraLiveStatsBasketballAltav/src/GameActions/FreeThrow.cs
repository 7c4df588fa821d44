/*
 * Models one free throw within a numbered sequence of one to three attempts, optionally tied to a
 * foul. Its position in the sequence drives most rules: rebounds by the other team, ball
 * possession and missing-rebound flagging all wait for the last throw. ValidateFreeThrow checks a
 * candidate throw against the previously registered throw and the foul.
 */
using System;
using QuadeTra.LiveStats.Basketball.Altavel.Domain.Commands;
using QuadeTra.LiveStats.Basketball.Altavel.Domain.Events.Fouls;
using QuadeTra.LiveStats.Basketball.Altavel.Domain.Events.Shots;
using QuadeTra.LiveStats.Core;

namespace QuadeTra.LiveStats.Basketball.Altavel.Domain.GameActions
{
  using Extensions;
  using Events.Flagging;
  using Properties;

  internal sealed class FreeThrow : Shot
  {
    public override ActionType Type => ActionType.FreeThrow;

    public override int ScoringPoints => 1;

    public int? FoulId { get; set; }
    public Foul Foul { get; set; }

    public int SequenceLength { get; set; }

    public int SequenceNo { get; }
    public Guid SetId { get; }

    public FreeThrow(int id, GameTime gameTime, Team team, int playerId, int sequenceNo, int sequenceLength,
      bool succeeded, int? foulId, Guid setId, Foul foul)
      : base(id, gameTime, team, succeeded) 
    {
      // Length is bounded by 1 and 3, and the number by 1 and the length, so a two-throw sequence
      // numbers its throws 1 and 2.
      Guard.ArgumentWithinRange(sequenceLength, 1, 3, nameof(sequenceLength));
      Guard.ArgumentWithinRange(sequenceNo, 1, sequenceLength, nameof(sequenceNo));
      PlayerId = playerId;
      SequenceNo = sequenceNo;
      SequenceLength = sequenceLength;
      FoulId = foulId;
      SetId = setId;
      Foul = foul;
    }

    public bool IsLastInSequence()
    {
      return SequenceNo == SequenceLength;
    }

    public override void CheckReboundCanBeAdded(TimeSpan gameClockTime, Team reboundTeam)
    {
      base.CheckReboundCanBeAdded(gameClockTime, reboundTeam);
      // Mid-sequence only the shooting team may rebound; a rebound by the other team is rejected
      // until the last throw.
      if (!IsLastInSequence() && reboundTeam != Team)
      {
        EnumExtensions.Throw(ErrorCode.CannotRegisterDefensiveReboundUntilFreeThrowSequenceIsCompleted, Resources.CannotRegisterDefensiveReboundUntilFreeThrowSequenceIsCompleted);
      }
    }

    /// <summary>
    /// True when any of the six attributes differs; game times are compared with CompareTo.
    /// </summary>
    public bool DoAttributesDiffer(int? foulId, bool isFastBreak, int? playerId, bool succeeded, TeamId teamId, GameTime gameTime)
    {
      return FoulId != foulId
             || IsFastBreak != isFastBreak
             || PlayerId != playerId
             || Succeeded != succeeded
             || Team.Id != teamId
             || GameTime.CompareTo(gameTime) != 0;
    }

    public override TeamId? GetBallPosession()
    {
      // A null foul takes the same path as the three listed foul types; any other foul type keeps
      // possession with the shooting team whatever the throw's position.
      if (Foul == null || Foul.FoulType.In(ActionSubtype.NonShooting, ActionSubtype.Shooting, ActionSubtype.Offensive))
      {
        // NB only record possession change for non-shooting, shooting or offensive fouls.
        return IsLastInSequence() ? base.GetBallPosession() : Team.Id;
      }

      return Team.Id;
    }

    /// <summary>
    /// Rejects the throw when the last registered one already ended its sequence, the player isn't
    /// active, the foul awarded no throws, or the foul occurred after the given time.
    /// </summary>
    public static void ValidateFreeThrow(Foul foul, FreeThrow lastRegisteredFreeThrow, ClockTime clockTime, int playerId, Team team)
    {
      // validate sequence
      if (lastRegisteredFreeThrow != null)
      {
        if (lastRegisteredFreeThrow.IsLastInSequence())
        {
          EnumExtensions.Throw(ErrorCode.MaximumFreeThrowsPerForFoulExceeded, Resources.MaximumFreeThrowsPerForFoulExceeded);
        }
      }

      team.CheckPlayerIsActive(playerId);

      if (foul != null)
      {
        if (foul.AwardedFreeThrowCount == 0)
        {
          EnumExtensions.Throw(ErrorCode.NoFreeThrowsAwardedToFoul, Resources.NoFreeThrowsAwardedToFoul);
        }

        if (foul.OccuredAfter(clockTime.GameTime))
        {
          EnumExtensions.Throw(ErrorCode.FreeThrowCannotBeRegisteredPriorFoul, Resources.FreeThrowCannotBeRegisteredPriorFoul);
        }
      }
    }

    public override GameActionsFlagsModifiedEvent HandleMissingRebound(string fixtureId, GameAction nextAction)
    {
      // Unlike GetBallPosession, a null foul here yields no flag change, and None is also accepted
      // as a foul type.
      if (IsLastInSequence() && Foul != null && Foul.FoulType.In(ActionSubtype.Shooting, ActionSubtype.NonShooting, ActionSubtype.Offensive, ActionSubtype.None))
      {
        // only if all free throw are registered
        return base.HandleMissingRebound(fixtureId, nextAction);
      }

      return null;
    }
  }
}
