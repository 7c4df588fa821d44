/*
 * Groups up to three free throws with the foul that awarded them, plus an optional rebound and
 * assist, and works out from them the expected number of throws, whether the set is complete,
 * whether a rebound must follow, the score change and which team holds the ball afterwards. Shots
 * are placed into slots by their subtype through SetShot, and the Shot properties pass through the
 * base class's SetMemberAction. The expected count comes from AwardedShotsCount, which for
 * one-and-one depends on whether the first throw went in. Completeness, rebound need and
 * possession all build on that count and on the last shot present. A container is created either
 * from a first shot or from a foul alone, with shots added later.
 */
using QuadeTra.LiveStats.Basketball.DataContracts;
using QuadeTra.LiveStats.Basketball.Hubs.Match.ActionLogging.ActionViewModels;
using QuadeTra.LiveStats.Basketball.Hubs.Match.ActionLogging.ActionViewModels.FreeThrow;
using QuadeTra.LiveStats.Basketball.Hubs.Match.ActionLogging.ActionViewModels.Foul;
using QuadeTra.LiveStats.Core;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Diagnostics.CodeAnalysis;
using QuadeTra.LiveStats.Basketball.Hubs.Match.ActionLogging.ActionViewModels.Turnover;
using System.Runtime.Serialization;

namespace QuadeTra.LiveStats.Basketball.Hubs.Match.ActionLogging.ContainerViewModels;

[DataContract]
[SuppressMessage("csharpsquid", "S107", Justification = "")]
public sealed class FreeThrowContainerViewModel : ScoringActionContainerViewModel, IPossessionChangingActionContainer
{
    /// <summary>
    /// Both flags feed GetShouldBeFollowedByRebound: with _areReboundsEnabled false no rebound is
    /// ever expected, and _isNoReboundEnabled decides whether the foul-subtype and
    /// IsNoReboundAllowed checks apply at all.
    /// </summary>
    private readonly bool _isNoReboundEnabled;
    private readonly bool _areReboundsEnabled;
    private FreeThrowViewModel? _shot1;
    private FreeThrowViewModel? _shot2;
    private FreeThrowViewModel? _shot3;
    /// <summary>
    /// Gives each container its own SetId until Shot1 exists and supplies the real set id.
    /// </summary>
    private readonly Guid _emptySetId;

    [DataMember(IsRequired = false, Name = "awardedShotsCount")]
    public AwardedFreeThrows? AwardedShotsCount { get; set; }

    [DataMember(IsRequired = false, Name = "shot1")]
    public FreeThrowViewModel? Shot1
    {
        get => _shot1;
        set => SetMemberAction(out _shot1, value);
    }

    [DataMember(IsRequired = false, Name = "shot2")]
    public FreeThrowViewModel? Shot2
    {
        get => _shot2;
        set => SetMemberAction(out _shot2, value);
    }

    [DataMember(IsRequired = false, Name = "shot3")]
    public FreeThrowViewModel? Shot3
    {
        get => _shot3;
        set => SetMemberAction(out _shot3, value);
    }
    
    [DataMember(IsRequired = true, Name = "fastBreak")]    
    public bool FastBreak { get; set; }

    /// <summary>
    /// Serialized as a computed value, so it reflects the current foul and settings each time it is
    /// read.
    /// </summary>
    [DataMember(IsRequired = true, Name = "shouldBeFollowedByRebound")]
    public bool ShouldBeFollowedByRebound => GetShouldBeFollowedByRebound();

    public override ContainerType Type => ContainerType.FreeThrows;
    /// <summary>
    /// A container made from a foul alone has no Shot1 yet, so its game time falls back to the
    /// foul's time.
    /// </summary>
    public override InGameTimeViewModel? GameTime => Shot1?.InGameTime ?? Foul?.InGameTime;
    protected override int GetMasterActionId()
    {
        return Shot1?.Id ?? 0;
    }

    internal override ActionViewModel? GetMasterAction()
    {
        return Shot1;
    }

    [DataMember(IsRequired = true, Name = "foulId")]
    public int FoulId => Foul?.Id ?? 0;

    [DataMember(IsRequired = false, Name = "foulOnPlayerId")]
    public long? FoulOnPlayerId { get; set; }
    internal FoulViewModel? Foul { get; set; }

    [DataMember(IsRequired = true, Name = "setId")]
    public Guid SetId => Shot1?.SetId ?? _emptySetId;

    [DataMember(IsRequired = true, Name = "teamId")]
    public TeamIdDto TeamId { get; set; }

    [DataMember(IsRequired = true, Name = "amountOfFreeThrows")]
    public int AmountOfFreeThrows => GetAmountOfFreeThrows() ;
    
    /// <summary>
    /// Foul subtypes after which the shooting team keeps the ball; GetBallPossessionAfterAction
    /// checks these and the next list before the no-possession list.
    /// </summary>
    private readonly FoulSubtype[] _fibaFoulSubtypesThatAwardsPossessionToShootingTeam =
    {
        FoulSubtype.Disqualifying,
        FoulSubtype.DisqualifyingShooting,
        FoulSubtype.CoachDisqualifying,
        FoulSubtype.Unsportsmanlike,
        FoulSubtype.UnsportsmanlikeShooting,
        FoulSubtype.Flagrant,
        FoulSubtype.FlagrantShooting,
        FoulSubtype.Disruptive,
        FoulSubtype.DisruptiveShooting
    };
    
    private readonly FoulSubtype[] _altavanFoulSubtypesThatAwardsPossessionToShootingTeam =
    {
        FoulSubtype.Intentional,
        FoulSubtype.Flagrant1,
        FoulSubtype.Flagrant2,
        FoulSubtype.ContactDeadBallTechnical,
        FoulSubtype.Flagrant2Technical
    };
    
    /// <summary>
    /// Foul subtypes for which GetBallPossessionAfterAction reports Unspecified instead of handing
    /// the ball to either team.
    /// </summary>
    private readonly FoulSubtype[] _foulSubTypesWithNoPossession = 
    {
        FoulSubtype.None,
        FoulSubtype.Technical,
        FoulSubtype.TechnicalCategory1,
        FoulSubtype.TechnicalCategory2,
        FoulSubtype.TechnicalLifting,
        FoulSubtype.BenchTechnical,
        FoulSubtype.CoachTechnical,
        FoulSubtype.BenchTechnicalCategory1,
        FoulSubtype.CoachTechnicalCategory1,
        FoulSubtype.ClassATechnical,
        FoulSubtype.ClassACoachTechnical,
        FoulSubtype.ClassABenchTechnical,
        FoulSubtype.ClassBTechnical,
        FoulSubtype.ClassBCoachTechnical,
        FoulSubtype.ClassBBenchTechnical,
        FoulSubtype.DelayBoundaryPlaneBenchTechnical,
        FoulSubtype.DelayCourtNotReadyBenchTechnical,
        FoulSubtype.DelayHuddlesBenchTechnical,
        FoulSubtype.DelayInterferingWithBallBenchTechnical,
        FoulSubtype.FakingBeingFouledBenchTechnical,
        FoulSubtype.ExcessiveTimeoutTechnical,
        FoulSubtype.TooManyPlayersParticipatingTechnical,
        FoulSubtype.AdministrativeTechnical,
        FoulSubtype.DoubleTechnical,
        FoulSubtype.DoubleCoachTechnical,
        FoulSubtype.DoubleBenchTechnical,
        FoulSubtype.IndirectCoachTechnical,
        FoulSubtype.DirectCoachTechnical,
        FoulSubtype.PlayerTechnical,
        FoulSubtype.ThrowIn
    };
    
    internal FreeThrowContainerViewModel(
        FreeThrowViewModel shot,
        FoulViewModel? foul,
        bool isNoReboundEnabled,
        bool areReboundsEnabled)
    {
        _isNoReboundEnabled = isNoReboundEnabled;
        _areReboundsEnabled = areReboundsEnabled;
        SetShot(shot);
        FastBreak = shot.FastBreak;
        Foul = foul;
        // Without a foul, the shot's sequence length is cast straight to AwardedFreeThrows, so it
        // must match a defined value or GetMaximumFreeThrowsPerAwarded throws later.
        AwardedShotsCount = foul?.AwardedFreeThrowsCount ?? (AwardedFreeThrows)shot.SequenceLength;
        TeamId = shot.TeamId;
        _emptySetId = Guid.NewGuid();
    }

    /// <summary>
    /// Constructor for making an empty container for solely assigning a
    /// foul
    /// </summary>
    internal FreeThrowContainerViewModel(
        FoulViewModel foul,
        long? foulOnPlayerId,
        bool isNoReboundEnabled,       
        bool areReboundsEnabled)
    {
        _isNoReboundEnabled = isNoReboundEnabled;
        _areReboundsEnabled = areReboundsEnabled;
        AwardedShotsCount = foul.AwardedFreeThrowsCount;
        Foul = foul;
        // The shooting team is the opponent of the team that committed the foul.
        TeamId = foul.TeamId.Opponent();
        FoulOnPlayerId = foulOnPlayerId;
        _emptySetId = Guid.NewGuid();
    }

    /// <summary>
    /// Shots are yielded in slot order before the rebound and assist, and GetLastFreeThrow depends
    /// on that order to find the latest throw.
    /// </summary>
    internal override IEnumerable<ActionViewModel> GetActions()
    {
        if (_shot1 != null)
        {
            yield return _shot1;
        }

        if (_shot2 != null)
        {
            yield return _shot2;
        }

        if (_shot3 != null)
        {
            yield return _shot3;
        }

        if (Rebound != null)
        {
            yield return Rebound;
        }

        if (Assist != null)
        {
            yield return Assist;
        }
    }

    internal IEnumerable<int> GetShotIds()
    {
        if (_shot1 != null)
        {
            yield return _shot1.Id;
        }

        if (_shot2 != null)
        {
            yield return _shot2.Id;
        }

        if (_shot3 != null)
        {
            yield return _shot3.Id;
        }
    }

    public override bool IsComplete
    {
        get
        {
            // A set without its foul is never complete, even when all throws are recorded.
            if (Foul == null)
            {
                return false;
            }

            if (!AreAllFreeThrowsCompleted())
            {
                return false;
            }

            var lastFreeThrow = GetLastFreeThrow();
            if (lastFreeThrow == null)
            {
                return false;
            }

            // Example: two throws awarded, the second missed, rebounds expected and no rebound
            // recorded, so the set stays incomplete until a rebound is added.
            return lastFreeThrow.Succeeded || !ShouldBeFollowedByRebound || Rebound != null;
        }
    }

    private bool AreAllFreeThrowsCompleted()
    {
        // Counts the filled slots against the expected total; for one-and-one with a missed first
        // throw, one shot already matches the expected count of 1.
        return GetAmountOfFreeThrows() == GetShotIds().Count();
    } 
    
    internal override Score GetScoreChange()
    {
        // Each made throw adds one point, credited to Shot1's team, or to Unspecified when there
        // is no Shot1.
        return new Score(GetActions().OfType<FreeThrowViewModel>().Count(s => s.Succeeded), Shot1?.TeamId ?? TeamIdDto.Unspecified);
    }

    public void SetShot(FreeThrowViewModel shot)
    {
        ArgumentNullException.ThrowIfNull(shot, nameof(shot));

        // Throw1OfN fills slot 1, Throw2OfN slot 2 and Throw3Of3 slot 3, so a second shot of the
        // same subtype replaces the earlier one.
        switch (shot.Subtype)
        {
            case FreeThrowSubtype.Throw1Of1:
            case FreeThrowSubtype.Throw1Of2:
            case FreeThrowSubtype.Throw1Of3:
                Shot1 = shot;
                break;

            case FreeThrowSubtype.Throw2Of2:
            case FreeThrowSubtype.Throw2Of3:
                Shot2 = shot;
                break;

            case FreeThrowSubtype.Throw3Of3:
                Shot3 = shot;
                break;

            default:
                throw new InvalidOperationException($"Unexpected free throw subtype encountered: {shot.Subtype}.");
        }
        // FastBreak always follows the most recently set shot.
        FastBreak = shot.FastBreak;
    }

    /// <summary>
    /// Shot slots are cleared through their backing fields, bypassing SetMemberAction; anything
    /// else, such as the rebound or assist, is handed to the base class.
    /// </summary>
    internal override bool RemoveAction(ActionViewModel action)
    {
        if (_shot1 == action)
        {
            _shot1 = null;
        }
        else if (_shot2 == action)
        {
            _shot2 = null;
        }
        else if (_shot3 == action)
        {
            _shot3 = null;
        }
        else
        {
            return base.RemoveAction(action);
        }

        return true;
    }

    /// <summary>
    /// A rebound is needed only when none is recorded yet, the latest throw missed and the rebound
    /// rules apply to this foul.
    /// </summary>
    internal override bool NeedsRebound()
    {
        if (Rebound != null)
        {
            return false;
        }
        var shot = GetLastFreeThrow();
        if (shot == null)
        {
            return false;
        }

        return !shot.Succeeded && GetShouldBeFollowedByRebound();
    }
  
    internal override bool IsShotBlocked => false;

    private FreeThrowViewModel? GetLastFreeThrow()
    {
        // Because shots come in slot order, the last element is the highest slot filled; with shot
        // 1 and shot 3 set but not shot 2, that is shot 3.
        var shots = GetActions().OfType<FreeThrowViewModel>().ToArray();
        return shots.Any() ? shots[^1] : null;
    }

    /// <summary>
    /// Checks run in order: rebounds switched off gives false, the no-rebound feature switched off
    /// gives true, and a no-rebound allowance from the base class gives false.
    /// </summary>
    private bool GetShouldBeFollowedByRebound()
    {
        if (!_areReboundsEnabled)
        {
            return false;
        }

        if (!_isNoReboundEnabled)
        {
            return true;
        }

        if (IsNoReboundAllowed)
        {
            return false;
        }

        // Otherwise only a set with no foul, or with one of these ordinary foul subtypes, expects
        // a rebound; a technical foul, for example, does not.
        return Foul == null || Foul.Subtype.In(FoulSubtype.Shooting, FoulSubtype.NonShooting,
            FoulSubtype.None, FoulSubtype.Personal, FoulSubtype.LooseBall);
    }

    private int GetAmountOfFreeThrows()
    {
        // One-and-one before the first throw expects the maximum of 2; afterwards a made first
        // throw keeps 2 and a miss lowers it to 1.
        if (_shot1 == null || AwardedShotsCount != AwardedFreeThrows.OneAndOne)
        {
            return GetMaximumFreeThrowsPerAwarded();
        }

        return _shot1.Succeeded ? 2 : 1;
    }

    private int GetMaximumFreeThrowsPerAwarded()
    {
        // Null and None both give 0, and any value outside the listed ones throws.
        return AwardedShotsCount switch
        {
            null => 0,
            AwardedFreeThrows.None => 0,
            AwardedFreeThrows.One => 1,
            AwardedFreeThrows.Two => 2,
            AwardedFreeThrows.Three => 3,
            AwardedFreeThrows.OneAndOne => 2,
            _ => throw new ArgumentOutOfRangeException()
        };
    }

    /// <summary>
    /// Yields Shot1 and its team only when the previous container is not another free-throw set;
    /// after a free-throw set, or when Shot1 is not set, it yields (null, None).
    /// </summary>
    public override (ActionViewModel?, TeamIdDto) GetActionAndBallPossession(IPossessionChangingActionContainer? previousActionContainer)
    {
        // Consecutive free-throw sets therefore report a possession action only for the first set
        // in the run.
        var (previousFreeThrowViewModel, previousTeamId) = previousActionContainer is not FreeThrowContainerViewModel && Shot1 != null
            ? (Shot1, Shot1.TeamId)
            : ((FreeThrowViewModel?)null, TeamIdDto.Unspecified);
        return (previousFreeThrowViewModel, previousTeamId);
    }

    public TeamIdDto? GetBallPossessionAfterAction(IPossessionChangingActionContainer? previousActionContainer, IPossessionChangingActionContainer? nextActionContainer)
    {
        // A recorded rebound decides possession before any foul rule.
        if (Rebound != null)
        {
            return Rebound.TeamId;
        }

        if (Shot1 == null)
        {
            return null;
        }

        // Free throws without a foul send the ball to the team that did not shoot.
        if (Foul == null)
        {
            return Shot1.TeamId.Opponent();
        }

        if (Foul.Subtype.In(_fibaFoulSubtypesThatAwardsPossessionToShootingTeam)
            || Foul.Subtype.In(_altavanFoulSubtypesThatAwardsPossessionToShootingTeam))
        {
            return Shot1.TeamId;
        }

        if (Foul.Subtype.In(_foulSubTypesWithNoPossession))
        {
            // Unspecified here differs from the null returned above, which means no shot has been
            // taken yet.
            return TeamIdDto.Unspecified;
        }

        // When the next container is a lane-violation turnover, the shooting team keeps the ball
        // instead of handing it to the opponent.
        if (nextActionContainer is TurnoverContainerViewModel
            {
                Turnover.Subtype: TurnoverSubtype.LaneViolation
            })
        {
            return Shot1.TeamId;
        }

        // Any other foul that results in free throws and doesn't match more specific rules
        // above will grant possession to the opposing team after the free throws are taken.
        return Shot1.TeamId.Opponent();
    }
}
