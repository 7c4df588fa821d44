/*
 * Groups a foul with its optional foul-on, turnover and linked foul actions into one logged
 * container, and decides when that container is complete and which team gets the ball after it.
 * Completeness is judged against static subtype tables that all instances share. The tables start
 * empty and must be assigned from outside before those checks can match any subtype. The two
 * possession methods use the foul subtype and, for double fouls or fouls after a shot, ask the
 * previous possession-changing container.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.Serialization;
using QuadeTra.LiveStats.Basketball.DataContracts;
using QuadeTra.LiveStats.Basketball.Hubs.Match.ActionLogging.ActionViewModels;
using QuadeTra.LiveStats.Basketball.Hubs.Match.ActionLogging.ActionViewModels.Foul;
using QuadeTra.LiveStats.Basketball.Hubs.Match.ActionLogging.ActionViewModels.Turnover;
using QuadeTra.LiveStats.Core;

namespace QuadeTra.LiveStats.Basketball.Hubs.Match.ActionLogging.ContainerViewModels
{
    [DataContract]
    public sealed class FoulContainerViewModel : GameActionContainerViewModel, IPossessionChangingActionContainer
    {
        /// <summary>
        /// Subtypes after which no team is given possession: both possession methods return
        /// Unspecified for these, and None is included, so an unset subtype gives no possession.
        /// </summary>
        private readonly FoulSubtype[] _foulSubTypesWithNoPossession =
        {
            FoulSubtype.None,
            FoulSubtype.Technical,
            FoulSubtype.TechnicalLifting,
            FoulSubtype.Disqualifying,
            FoulSubtype.Unsportsmanlike,
            FoulSubtype.BenchTechnical,
            FoulSubtype.CoachTechnical,
            FoulSubtype.BenchTechnicalCategory1,
            FoulSubtype.CoachTechnicalCategory1,
            FoulSubtype.CoachDisqualifying,
            FoulSubtype.ClassATechnical,
            FoulSubtype.ClassACoachTechnical,
            FoulSubtype.ClassABenchTechnical,
            FoulSubtype.ClassBTechnical,
            FoulSubtype.ClassBCoachTechnical,
            FoulSubtype.ClassBBenchTechnical,
            FoulSubtype.DelayCourtNotReadyBenchTechnical,
            FoulSubtype.DelayBoundaryPlaneBenchTechnical,
            FoulSubtype.DelayHuddlesBenchTechnical,
            FoulSubtype.DelayInterferingWithBallBenchTechnical,
            FoulSubtype.FakingBeingFouledBenchTechnical,
            FoulSubtype.ExcessiveTimeoutTechnical,
            FoulSubtype.TooManyPlayersParticipatingTechnical,
            FoulSubtype.AdministrativeTechnical,
            FoulSubtype.DoubleTechnical,
            FoulSubtype.DoubleCoachTechnical,
            FoulSubtype.DoubleBenchTechnical,
            FoulSubtype.Flagrant1,
            FoulSubtype.Flagrant2,
            FoulSubtype.Flagrant2Technical,
            FoulSubtype.ContactDeadBallTechnical,
            FoulSubtype.IndirectCoachTechnical,
            FoulSubtype.DirectCoachTechnical,
            FoulSubtype.PlayerTechnical,
            FoulSubtype.Flagrant,
            FoulSubtype.Disruptive,
            FoulSubtype.TechnicalCategory1,
            FoulSubtype.TechnicalCategory2
        };

        /// <summary>
        /// Each slot holds at most one action; RemoveAction clears a slot only when it holds the
        /// very same instance.
        /// </summary>
        private FoulViewModel _foul;
        private FoulOnViewModel _foulOn;
        private TurnoverViewModel _turnover;

        /// <summary>
        /// <c>true</c> if the container is visible in the Match Action panel, otherwise, <c>false</c>. 
        /// </summary>
        [DataMember(IsRequired = true, Name = "isVisible")]
        public bool IsVisible { get; set; } = true;

        /// <summary>
        /// The jagged tables are flattened with SelectMany in IsComplete, so the grouping into
        /// inner arrays does not affect the completeness checks.
        /// </summary>
        [IgnoreDataMember] public static FoulSubtype[][] PersonalFouls { get; set; } = Array.Empty<FoulSubtype[]>();

        [IgnoreDataMember] public static FoulSubtype[][] TeamTechnicalFouls { get; set; } = Array.Empty<FoulSubtype[]>();

        [IgnoreDataMember] public static FoulSubtype[] RequiredFoulOnTypes { get; set; } = Array.Empty<FoulSubtype>();

        [IgnoreDataMember] public static FoulSubtype[] FoulsWithNoFoulOn { get; set; } = Array.Empty<FoulSubtype>();

        [DataMember(IsRequired = true, Name = "foul")]
        public FoulViewModel Foul
        {
            get => _foul;
            set => SetMemberAction(out _foul, value);
        }

        [DataMember(IsRequired = false, Name = "foulOn")]
        public FoulOnViewModel FoulOn
        {
            get => _foulOn;
            set => SetMemberAction(out _foulOn, value);
        }

        [DataMember(IsRequired = false, Name = "turnover")]
        public TurnoverViewModel Turnover
        {
            get => _turnover;
            set => SetMemberAction(out _turnover, value);
        }

        public override ContainerType Type => ContainerType.Foul;

        [DataMember(IsRequired = false, Name = "linkedFoul")]
        public FoulViewModel LinkedFoul { get; set; }

        [DataMember(IsRequired = false, Name = "linkedFoulOn")]
        public FoulOnViewModel LinkedFoulOn { get; set; }

        /// <summary>
        /// Has no DataMember and is not yielded by GetActions, so it is neither serialized nor
        /// reported among the container's actions.
        /// </summary>
        internal FoulViewModel CompensationFoul { get; set; }

        /// <summary>
        ///     Gets the game time.
        /// </summary>
        /// <value>
        ///     The game time.
        /// </value>
        public override InGameTimeViewModel GameTime => _foul?.InGameTime;

        /// <summary>
        ///     Gets a value indicating whether this instance is complete.
        /// </summary>
        /// <value>
        ///     <c>true</c> if this instance is complete; otherwise, <c>false</c>.
        /// </value>
        public override bool IsComplete
        {
            // The order of the checks decides the result. For example, a foul with a player whose
            // subtype is in both FoulsWithNoFoulOn and RequiredFoulOnTypes returns true at the
            // third check, even when FoulOn is null.
            get
            {
                if (Foul == null)
                {
                    return false;
                }

                // A personal-type foul must name the fouling player.
                if (Foul?.Player == null && Foul.Subtype.In(PersonalFouls.SelectMany(x => x).AsQueryable()))
                {
                    return false;
                }

                if (Foul?.Player != null && Foul.Subtype.In(FoulsWithNoFoulOn))
                {
                    return true;
                }

                // Also fails when FoulOn exists but has no player.
                if (FoulOn?.Player == null && Foul.Subtype.In(RequiredFoulOnTypes))
                {
                    return false;
                }

                // A subtype listed only among team technicals, and not among personal fouls, must
                // not carry a player; with a player, the container is treated as incomplete.
                if (Foul?.Player != null)
                {
                    if (Foul.Subtype.In(TeamTechnicalFouls.SelectMany(x => x).AsQueryable()))
                    {
                        if (Foul.Subtype.NotIn(PersonalFouls.SelectMany(x => x).AsQueryable()))
                        {
                            return false;
                        }
                    }
                }

                // Foul is known to be non-null here, so this yields true.
                return Foul != null;
            }
        }

        /// <summary>
        ///     Gets the master action identifier.
        /// </summary>
        /// <returns></returns>
        protected override int GetMasterActionId()
        {
            // 0 while no foul is set.
            return Foul?.Id ?? default;
        }

        /// <summary>
        /// Yields in a fixed order (foul, foul-on, turnover, linked foul, linked foul-on) and skips
        /// empty slots, so the first item is the foul whenever one is set.
        /// </summary>
        internal override IEnumerable<ActionViewModel> GetActions()
        {
            if (_foul != null)
            {
                yield return _foul;
            }

            if (_foulOn != null)
            {
                yield return _foulOn;
            }

            if (_turnover != null)
            {
                yield return _turnover;
            }

            if (LinkedFoul != null)
            {
                yield return LinkedFoul;
            }

            if (LinkedFoulOn != null)
            {
                yield return LinkedFoulOn;
            }
        }

        /// <summary>
        /// Matches by reference, not by equality. Only the first matching slot in the order below
        /// is cleared, and false means the action is not held here.
        /// </summary>
        internal override bool RemoveAction(ActionViewModel action)
        {
            if (ReferenceEquals(_foul, action))
            {
                _foul = null;
            }
            else if (ReferenceEquals(_foulOn, action))
            {
                _foulOn = null;
            }
            else if (ReferenceEquals(_turnover, action))
            {
                _turnover = null;
            }
            else if (ReferenceEquals(LinkedFoul, action))
            {
                LinkedFoul = null;
            }
            else if (ReferenceEquals(LinkedFoulOn, action))
            {
                LinkedFoulOn = null;
            }
            else
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// Foul must be set, because it is read without a null check. The second container argument
        /// is ignored.
        /// </summary>
        public TeamIdDto? GetBallPossessionAfterAction(IPossessionChangingActionContainer previousContainer,
            IPossessionChangingActionContainer _)
        {
            // None fouls for technical violation
            if (Foul.Subtype.In(_foulSubTypesWithNoPossession)) return TeamIdDto.Unspecified;
            // Double foul - both of 2 opponents, the previous action determines the possession
            if (Foul.Subtype == FoulSubtype.Double)
            {
                // Returns null (unknown) rather than Unspecified when there is no earlier action.
                // The earlier container is asked with nulls, so the lookup goes back only one
                // step.
                if (previousContainer == null) return null;
                return previousContainer.GetBallPossessionAfterAction(null, null);
            }

            // For all other subtypes, possession is taken from Foul.TeamId.Opponent().
            return Foul.TeamId.Opponent();
        }

        /// <summary>
        /// Like GetBallPossessionAfterAction, but it also returns the action that settles
        /// possession. A missing previous container gives Unspecified instead of null. The
        /// no-possession list is checked first, then Offensive, then Double, and only after those
        /// is a preceding shot considered.
        /// </summary>
        public override (ActionViewModel action, TeamIdDto team) GetActionAndBallPossession(
            IPossessionChangingActionContainer previousActionContainer)
        {
            // None fouls for technical violation
            if (Foul.Subtype.In(_foulSubTypesWithNoPossession)) return (null, TeamIdDto.Unspecified);
            // Offensive foul - a turnover
            if (Foul.Subtype == FoulSubtype.Offensive) return (Foul, Foul.TeamId);
            // Double foul - both of 2 opponents, the previous action determines the possession
            if (Foul.Subtype == FoulSubtype.Double)
                return (Foul, previousActionContainer?.GetBallPossessionAfterAction(null, null) ?? TeamIdDto.Unspecified);
            // The previous action is a shot, the shot determines the possession
            if (previousActionContainer is ShotContainerViewModel)
                return (Foul, previousActionContainer.GetBallPossessionAfterAction(null, null) ?? TeamIdDto.Unspecified);
            // Default case: the foul itself is the deciding action.
            return (Foul, Foul.TeamId.Opponent());
        }

        /// <summary>
        /// Null while no foul is set, and GetMasterActionId then falls back to 0.
        /// </summary>
        internal override ActionViewModel GetMasterAction() => Foul;
    }
}
