/*
 * Models one free throw within a numbered set awarded for a foul, worth one point. It decides what
 * follows that throw for possession and for the missing-rebound flag. SequenceNo and
 * SequenceLength give the throw's place in the set, and IsLastInSequence drives the rebound check,
 * possession and flag handling. A throw that is not the last keeps the ball with the shooting
 * team. For the last throw, the linked Foul's type decides the outcome: hand off to the Shot base,
 * give the ball to the shooting team, or follow the fouling side. ValidateFreeThrow is a static
 * check that takes the previous throw of the set.
 */
using System;
using System.Collections.Generic;
using QuadeTra.LiveStats.Basketball.DataContracts;
using QuadeTra.LiveStats.Basketball.DataContracts.Events.Flagging;
using QuadeTra.LiveStats.Basketball.Domain.Extensions;
using QuadeTra.LiveStats.Core;
namespace QuadeTra.LiveStats.Basketball.Domain.GameActions
{
    internal sealed class FreeThrow : Shot
    {
        /// <summary>
        /// Foul types where the last free throw hands possession and the missing-rebound flag to
        /// the Shot base logic, since a rebound is expected.
        /// </summary>
        private readonly ActionSubtypeDto[] _foulSubtypesThatRequireReboundAfterLastFt =
        [
            ActionSubtypeDto.FoulBoxingOut,
            ActionSubtypeDto.Shooting,
            ActionSubtypeDto.NonShooting,
            ActionSubtypeDto.FoulDoubleShooting
        ];
        /// <summary>
        /// Foul types where the shooting team keeps the ball after the last throw.
        /// GetBallPossession checks this array together with the next one, but only the next one
        /// also clears the flag in HandleMissingRebound.
        /// </summary>
        private readonly ActionSubtypeDto[] _fibaFoulSubtypesThatAwardsPossessionToShootingTeam =
        [
            ActionSubtypeDto.FoulClearPath,
            ActionSubtypeDto.FoulReboundingIllegalScreen,
            ActionSubtypeDto.FoulTeamControl
        ];
        private readonly ActionSubtypeDto[] _altavanFoulSubtypesThatAwardsPossessionToShootingTeam =
        [
            ActionSubtypeDto.FoulReboundingGuarding,
            ActionSubtypeDto.FoulDoubleTeam
        ];

        public FreeThrow(int id, GameTime gameTime, Team team, long playerId, int sequenceNo, int sequenceLength, bool succeeded, int? foulId, Guid setId, Foul justificationAction)
            : base(id, gameTime, team, succeeded)
        {
            PlayerId = playerId;
            SequenceNo = sequenceNo;
            SequenceLength = sequenceLength;
            FoulId = foulId;
            SetId = setId;
            Foul = justificationAction;
        }

        public override ActionType Type => ActionType.FreeThrow;
        public override int ScoringPoints => 1;
        public int? FoulId { get; set; }
        public Foul Foul { get; set; }
        public int SequenceLength { get; set; }
        public int SequenceNo { get; }
        public Guid SetId { get; }

        public bool IsLastInSequence()
        {
            // True only when the two numbers match. For example, throw 2 of 2 is last but throw 1
            // of 2 is not. SequenceLength has a setter, so changing it can change this answer.
            return SequenceNo == SequenceLength;
        }

        public override void CheckReboundCanBeAdded(TimeSpan? gameClockTime, Team reboundTeam)
        {
            base.CheckReboundCanBeAdded(gameClockTime, reboundTeam);
            // Before the last throw, a rebound may only go to the shooting team; an opposing-team
            // rebound raises this error once the base checks have passed.
            if (!IsLastInSequence() && reboundTeam != Team)
            {
                ErrorCode.CannotRegisterDefensiveReboundUntilFreeThrowSequenceIsCompleted.Throw(Properties.Resources.CannotRegisterDefensiveReboundUntilFreeThrowSequenceIsCompleted);
            }
        }

        public bool DoAttributesDiffer(int? foulId, bool isFastBreak, long? playerId, bool succeeded, TeamIdDto teamId, GameTime gameTime)
        {
            // True if any single field differs; game time is compared with CompareTo rather than
            // by reference.
            return FoulId != foulId ||
                   IsFastBreak != isFastBreak ||
                   playerId != PlayerId ||
                   Succeeded != succeeded ||
                   Team.Id != teamId ||
                   GameTime.CompareTo(gameTime) != 0;
        }        

        public override TeamIdDto? GetBallPossession()
        {
            // The checks run in order: not last, no foul, rebound-type foul, shooter-possession
            // foul, then the foul's IsInPossession flag, and the first match wins. For example,
            // the last throw after a Shooting foul takes the base Shot result.
            if (!IsLastInSequence())
            {
                return Team.Id;
            }

            if (Foul == null)
            {
                return Team.Id;
            }

            if (Foul.FoulType.In(_foulSubtypesThatRequireReboundAfterLastFt))
            {
                if (!IsLastInSequence())
                {
                    return Team.Id;
                }
                return base.GetBallPossession();
            }

            if (Foul.FoulType.In(_fibaFoulSubtypesThatAwardsPossessionToShootingTeam) || Foul.FoulType.In(_altavanFoulSubtypesThatAwardsPossessionToShootingTeam))
            {
                return Team.Id;
            }

            // If the foul was committed by the team in possession, the ball goes to the fouling
            // team; otherwise the shooting team keeps it.
            if (Foul.IsInPossession)
            {
                return Foul.Team.Id;
            }

            return Team.Id;
        }

        public static void ValidateFreeThrow(Foul foul, FreeThrow lastRegisteredFreeThrow, long playerId, Team team)
        {
            // Once the previous throw has reached SequenceLength, the set is complete and no
            // further throw is accepted.
            if (lastRegisteredFreeThrow != null && lastRegisteredFreeThrow.IsLastInSequence())
            {
                ErrorCode.MaximumFreeThrowsPerForFoulExceeded.Throw(Properties.Resources.MaximumFreeThrowsPerForFoulExceeded);
            }
            
            team.CheckPlayerIsActive(playerId);

            if (foul != null)
            {
                // A null award count is treated as None, so a foul with no recorded award is
                // rejected.
                if ((foul.AwardedFreeThrowCount ?? AwardedFreeThrows.None) == AwardedFreeThrows.None)
                {
                    ErrorCode.NoFreeThrowsAwardedToFoul.Throw(Properties.Resources.NoFreeThrowsAwardedToFoul);
                }
            }
        }

        public override GameActionsFlagsModifiedEventDto HandleMissingRebound(string fixtureId, GameAction nextAction)
        {
            // Without a linked foul, no flag change is made and null is returned.
            if (Foul == null)
            {
                return null;
            }

            // The ALTAVAN possession fouls clear the flag first, and the later branches still run.
            if (Foul.FoulType.In(_altavanFoulSubtypesThatAwardsPossessionToShootingTeam))
            {
                RemoveMissingReboundFlag(fixtureId);
            }

            // Only the last throw after a rebound-type foul keeps the base missing-rebound
            // handling; every other case goes on to clear the flag.
            if (IsLastInSequence() && Foul.FoulType.In(_foulSubtypesThatRequireReboundAfterLastFt))
            {
                return base.HandleMissingRebound(fixtureId, nextAction);
            }

            return RemoveMissingReboundFlag(fixtureId);
        }

        private GameActionsFlagsModifiedEventDto RemoveMissingReboundFlag(string fixtureId)
        {
            // An event is produced only when the flag is currently set, so an action without it
            // yields null.
            if (IsFlagSet(GameActionFlagDto.MissingRebound))
            {
                return new GameActionsFlagsModifiedEventDto(fixtureId, new[]
                {
                    new GameActionFlagsDto(Id, Flags.Remove(GameActionFlagDto.MissingRebound))
                });
            }

            return null;
        }
    }
}
