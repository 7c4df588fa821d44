using QuadeTra.LiveStats.Basketball.DataContracts;
using QuadeTra.LiveStats.Basketball.DataContracts.Events;
using QuadeTra.LiveStats.Basketball.InVenueFeed.DataContracts;

namespace QuadeTra.LiveStats.Basketball.InVenueFeed.Extensions;

/// <summary>
/// Lookup tables plus extension methods translating the basketball data contracts into in-venue
/// feed codes. Every method uses GetValueOrDefault, so a value with no entry never throws and
/// always falls back to the target enum's Unspecified member. The one exception is the score-status
/// method, which has no table.
/// </summary>
public static class ActionMessageTypeTranslationExtensions
{
    /// <summary>
    /// HomeTeam is always drawn on the left and AwayTeam on the right. Any LocationDto not listed
    /// here becomes Unspecified through ToActionSide.
    /// </summary>
    internal static readonly Dictionary<LocationDto, ActionSide>
       LocationToActionSideDictionary
            = new() { { LocationDto.Unspecified, ActionSide.Unspecified }, { LocationDto.HomeTeam, ActionSide.Left }, { LocationDto.AwayTeam, ActionSide.Right } };

    /// <summary>
    /// Administrative subtypes mirror each PeriodStatus one to one, unlike the game table further
    /// down, which folds them into Start and End.
    /// </summary>
    internal static readonly Dictionary<PeriodStatus, ActionSubType>
        PeriodStatusToActionAdminSubTypeDictionary = new() { { PeriodStatus.Unspecified, ActionSubType.Unspecified }, { PeriodStatus.Pending, ActionSubType.Pending }, { PeriodStatus.Started, ActionSubType.Started }, { PeriodStatus.Ended, ActionSubType.Ended }, { PeriodStatus.Confirmed, ActionSubType.Confirmed } };

    internal static readonly Dictionary<MatchStatus, ActionSubType> MatchStatusToActionAdminSubTypeDictionary =
        new()
        {
            { MatchStatus.Unspecified, ActionSubType.Unspecified },
            { MatchStatus.Ready, ActionSubType.Ready },
            { MatchStatus.InProgress, ActionSubType.InProgress },
            { MatchStatus.PeriodBreak, ActionSubType.PeriodBreak },
            { MatchStatus.Interrupted, ActionSubType.Interrupted },
            { MatchStatus.Cancelled, ActionSubType.Cancelled },
            { MatchStatus.Finished, ActionSubType.Finished },
            { MatchStatus.Protested, ActionSubType.Protested },
            { MatchStatus.Complete, ActionSubType.Complete },
            { MatchStatus.Rescheduled, ActionSubType.Rescheduled },
            { MatchStatus.Delayed, ActionSubType.Delayed }
        };

    /// <summary>
    /// Game subtypes only mark starts and ends: Confirmed reports End just as Ended does, and
    /// Pending has no entry, so it yields Unspecified through the fallback in ToActionGameSubType.
    /// </summary>
    internal static readonly Dictionary<PeriodStatus, ActionSubType>
        PeriodStatusToActionGameSubTypeDictionary = new()
        {
            { PeriodStatus.Unspecified, ActionSubType.Unspecified }, { PeriodStatus.Started, ActionSubType.Start }, { PeriodStatus.Ended, ActionSubType.End }, { PeriodStatus.Confirmed, ActionSubType.End }
        };

    /// <summary>
    /// Ready and PeriodBreak are absent and so translate to Unspecified. Every terminal or halted
    /// state, including Interrupted, Rescheduled and Delayed, is reported as End.
    /// </summary>
    internal static readonly Dictionary<MatchStatus, ActionSubType> MatchStatusToActionGameSubTypeDictionary = new()
    {
        { MatchStatus.Unspecified, ActionSubType.Unspecified },
        { MatchStatus.InProgress, ActionSubType.Start },
        { MatchStatus.Interrupted, ActionSubType.End },
        { MatchStatus.Cancelled, ActionSubType.End },
        { MatchStatus.Finished, ActionSubType.End },
        { MatchStatus.Protested, ActionSubType.End },
        { MatchStatus.Complete, ActionSubType.End },
        { MatchStatus.Rescheduled, ActionSubType.End },
        { MatchStatus.Delayed, ActionSubType.End }
    };

    /// <summary>
    /// No Unspecified key is listed, so any other substitution value also ends up as Unspecified
    /// through the fallback in Translate.
    /// </summary>
    internal static readonly Dictionary<SubstitutionTypeDto, ActionSubType>
        SubstitutionTypeToActionSubTypeDictionary = new() { { SubstitutionTypeDto.In, ActionSubType.In }, { SubstitutionTypeDto.Out, ActionSubType.Out } };

    /// <summary>
    /// One to one by name. A CourtAreaDto added later with no entry here is sent as Unspecified.
    /// </summary>
    internal static readonly Dictionary<CourtAreaDto, ActionArea>
        CourtAreaToActionAreaDictionary = new()
        {
            { CourtAreaDto.Unspecified, ActionArea.Unspecified },
            { CourtAreaDto.UnderBasket, ActionArea.UnderBasket },
            { CourtAreaDto.InThePaint, ActionArea.InThePaint },
            { CourtAreaDto.InsideRightWing, ActionArea.InsideRightWing },
            { CourtAreaDto.InsideRight, ActionArea.InsideRight },
            { CourtAreaDto.InsideCenter, ActionArea.InsideCenter },
            { CourtAreaDto.InsideLeft, ActionArea.InsideLeft },
            { CourtAreaDto.InsideLeftWing, ActionArea.InsideLeftWing },
            { CourtAreaDto.OutsideRightWing, ActionArea.OutsideRightWing },
            { CourtAreaDto.OutsideRight, ActionArea.OutsideRight },
            { CourtAreaDto.OutsideCenter, ActionArea.OutsideCenter },
            { CourtAreaDto.OutsideLeft, ActionArea.OutsideLeft },
            { CourtAreaDto.OutsideLeftWing, ActionArea.OutsideLeftWing },
            { CourtAreaDto.BackCourt, ActionArea.BackCourt }
        };

    /// <summary>
    /// Many-to-one table: several source subtypes collapse onto one feed subtype (all Personal*
    /// fouls become Personal, the AdministrativeTechnicalFoul variants become
    /// AdministrativeTechnical), so the reverse direction cannot be rebuilt from this map. Whatever
    /// detail is lost here is carried, where it exists, by ActionQualifierMappings, and the two
    /// tables should be edited together.
    /// </summary>
    internal static readonly Dictionary<ActionSubtypeDto, ActionSubType> ActionSubtypeDtoToActionSubTypeDictionary = new()
    {
        { ActionSubtypeDto.None, ActionSubType.Unspecified },
        { ActionSubtypeDto.Dunk, ActionSubType.Dunk },
        { ActionSubtypeDto.ReverseLayup, ActionSubType.ReverseLayup },
        { ActionSubtypeDto.EuroStep, ActionSubType.EuroStep },
        { ActionSubtypeDto.AlleyOopDunk, ActionSubType.AlleyOopDunk },
        { ActionSubtypeDto.FadeAway, ActionSubType.FadeAway },
        { ActionSubtypeDto.TipIn, ActionSubType.TipIn },
        { ActionSubtypeDto.TipInLayup, ActionSubType.TipInLayup },
        { ActionSubtypeDto.TipInDunk, ActionSubType.TipInDunk },
        { ActionSubtypeDto.JumpShot, ActionSubType.JumpShot },
        { ActionSubtypeDto.AlleyOop, ActionSubType.AlleyOop },
        { ActionSubtypeDto.OffensiveGoalTending, ActionSubType.OffensiveGoalTending },
        { ActionSubtypeDto.BallHandling, ActionSubType.BallHandling },
        { ActionSubtypeDto.BadPass, ActionSubType.BadPass },
        { ActionSubtypeDto.OverAndBack, ActionSubType.OverAndBack },
        { ActionSubtypeDto.BackCourt, ActionSubType.BackCourt },
        { ActionSubtypeDto.DoubleDribble, ActionSubType.DoubleDribble },
        { ActionSubtypeDto.OutOfBounds, ActionSubType.OutOfBounds },
        { ActionSubtypeDto.Travel, ActionSubType.Travel },
        { ActionSubtypeDto.ShotClock, ActionSubType.ShotClock },
        { ActionSubtypeDto.Defensive, ActionSubType.Defensive },
        { ActionSubtypeDto.Offensive, ActionSubType.Offensive },
        { ActionSubtypeDto.ThreeSecond, ActionSubType.ThreeSecond },
        { ActionSubtypeDto.FiveSecond, ActionSubType.FiveSecond },
        { ActionSubtypeDto.EightSecond, ActionSubType.EightSecond },
        { ActionSubtypeDto.TwentyFourSecond, ActionSubType.TwentyFourSecond },
        { ActionSubtypeDto.Other, ActionSubType.Other },
        { ActionSubtypeDto.PersonalBlock,  ActionSubType.Personal },
        { ActionSubtypeDto.PersonalCharge,  ActionSubType.Personal },
        { ActionSubtypeDto.PersonalSideLineFoul,  ActionSubType.Personal },
        { ActionSubtypeDto.Technical, ActionSubType.Technical },
        { ActionSubtypeDto.TechnicalLifting, ActionSubType.TechnicalLifting },
        { ActionSubtypeDto.Unsportsmanlike, ActionSubType.Unsportsmanlike },
        { ActionSubtypeDto.UnsportsmanlikeHandGesture, ActionSubType.Unsportsmanlike },
        { ActionSubtypeDto.Disqualifying, ActionSubType.Disqualifying },
        { ActionSubtypeDto.DisqualifyingBlow, ActionSubType.Disqualifying },
        { ActionSubtypeDto.BenchTechnical, ActionSubType.BenchTechnical },
        { ActionSubtypeDto.CoachTechnical, ActionSubType.CoachTechnical },
        { ActionSubtypeDto.CoachDisqualifying, ActionSubType.CoachDisqualifying },
        { ActionSubtypeDto.ThrowIn, ActionSubType.ThrowIn },
        { ActionSubtypeDto.StartPeriod, ActionSubType.StartPeriod },
        { ActionSubtypeDto.Won, ActionSubType.Won },
        { ActionSubtypeDto.Lost, ActionSubType.Lost },
        { ActionSubtypeDto.HeldBall, ActionSubType.HeldBall },
        { ActionSubtypeDto.PossessionArrowWon, ActionSubType.HeldBall },
        { ActionSubtypeDto.LodgedBall, ActionSubType.LodgedBall },
        { ActionSubtypeDto.OutOfBoundsRebound, ActionSubType.OutOfBoundsRebound },
        { ActionSubtypeDto.OutOfBoundsOff, ActionSubType.OutOfBounds },
        { ActionSubtypeDto.JumpBallNonCompete, ActionSubType.BlockTieUp },
        { ActionSubtypeDto.Substitute, ActionSubType.In },
        { ActionSubtypeDto.Replaced, ActionSubType.Out },
        { ActionSubtypeDto.Full, ActionSubType.Full },
        { ActionSubtypeDto.Short, ActionSubType.Short },
        { ActionSubtypeDto.Officials, ActionSubType.Officials },
        { ActionSubtypeDto.Commercial, ActionSubType.Commercial },
        { ActionSubtypeDto.LostBall, ActionSubType.LostBall },
        { ActionSubtypeDto.Dribbling, ActionSubType.Dribbling },
        { ActionSubtypeDto.Sec10BackCourt, ActionSubType.Sec10BackCourt },
        { ActionSubtypeDto.KeyViolation, ActionSubType.LaneViolation },
        { ActionSubtypeDto.PersonalFlagrant1,  ActionSubType.Personal },
        { ActionSubtypeDto.PersonalFlagrant2,  ActionSubType.Personal },
        { ActionSubtypeDto.PersonalFlagrant,  ActionSubType.Personal },
        { ActionSubtypeDto.PersonalTakeFoul,  ActionSubType.Personal },
        { ActionSubtypeDto.TechnicalFoul, ActionSubType.Technical },
        { ActionSubtypeDto.TechnicalFoulCoach, ActionSubType.CoachTechnical },
        { ActionSubtypeDto.TechnicalFoulBenchPersonnel, ActionSubType.BenchTechnical },
        { ActionSubtypeDto.AdministrativeTechnicalFoul, ActionSubType.AdministrativeTechnical },
        { ActionSubtypeDto.AdministrativeTechnicalFoulCoach, ActionSubType.AdministrativeTechnical },
        { ActionSubtypeDto.AdministrativeTechnicalFoulPlayer, ActionSubType.AdministrativeTechnical },
        { ActionSubtypeDto.AdministrativeTechnicalFoulBench, ActionSubType.AdministrativeTechnical },
        { ActionSubtypeDto.UnsportsTechnicalFoul, ActionSubType.Technical },
        { ActionSubtypeDto.UnsportsTechnicalFoulCoach, ActionSubType.CoachTechnical },
        { ActionSubtypeDto.UnsportsTechnicalFoulBenchPersonnel, ActionSubType.BenchTechnical },
        { ActionSubtypeDto.DisqualifyingHandGesture, ActionSubType.Technical },
        { ActionSubtypeDto.DisqualifyingFoulCoach, ActionSubType.CoachTechnical },
        { ActionSubtypeDto.DisqualifyingFoulBench, ActionSubType.Technical },
        { ActionSubtypeDto.DisqualifyingFoulPlayer, ActionSubType.AdministrativeTechnical},
        { ActionSubtypeDto.PersonalFlagrantHarderImprobable, ActionSubType.BenchTechnical },
        { ActionSubtypeDto.PersonalFlagrantHarderProbable, ActionSubType.BenchTechnical },
        { ActionSubtypeDto.PersonalContinuation, ActionSubType.Technical },
        { ActionSubtypeDto.PersonalUpperBodyContinuation, ActionSubType.Intentional },
        { ActionSubtypeDto.BenchTechnicalFoulReplacedStaff, ActionSubType.BenchTechnical },
        { ActionSubtypeDto.BenchTechnicalFoulReplacedCoach, ActionSubType.BenchTechnical },
        { ActionSubtypeDto.BenchTechnicalFoulReplacedSwitchPlayers, ActionSubType.BenchTechnical },
        { ActionSubtypeDto.BenchClassCPersonnel, ActionSubType.BenchTechnical },
        { ActionSubtypeDto.BenchClassCCoach, ActionSubType.BenchTechnical },
        { ActionSubtypeDto.PersonalFlagrant1FirstFoul, ActionSubType.Flagrant },
        { ActionSubtypeDto.PersonalFlagrant2FirstFoul, ActionSubType.Technical },
        { ActionSubtypeDto.BenchUnsporting, ActionSubType.Technical },
        { ActionSubtypeDto.BenchDisruptive, ActionSubType.Disruptive },
        { ActionSubtypeDto.PersonalFlagrant1SameGame, ActionSubType.Flagrant },
        { ActionSubtypeDto.Disruptive, ActionSubType.Disruptive },
        { ActionSubtypeDto.TechFoulOldUnspecifiedPlayer, ActionSubType.BenchTechnical },
        { ActionSubtypeDto.TechFoulOldUnspecifiedCoach, ActionSubType.CoachTechnical },
    };

    /// <summary>
    /// Sparse by design: a subtype absent here gets ActionQualifier.Unspecified from
    /// ToActionQualifier, so only subtypes whose feed code needs extra detail beyond
    /// ToActionSubType are listed. Several entries pair with a broad subtype in the main table, for
    /// example PersonalFlagrant1 becomes Personal plus Flagrant1, so both lookups are needed to
    /// carry the full meaning.
    /// </summary>
    internal static readonly Dictionary<ActionSubtypeDto, ActionQualifier> ActionQualifierMappings = new()
    {
        { ActionSubtypeDto.PersonalTakeFoul, ActionQualifier.Shooting },
        { ActionSubtypeDto.TechnicalFoul, ActionQualifier.ClassA },
        { ActionSubtypeDto.TechnicalFoulCoach, ActionQualifier.ClassA },
        { ActionSubtypeDto.TechnicalFoulBenchPersonnel, ActionQualifier.ClassA },
        { ActionSubtypeDto.AdministrativeTechnicalFoul, ActionQualifier.ClassB },
        { ActionSubtypeDto.AdministrativeTechnicalFoulCoach, ActionQualifier.CoachClassB },
        { ActionSubtypeDto.AdministrativeTechnicalFoulBench, ActionQualifier.BenchClassB },
        { ActionSubtypeDto.AdministrativeTechnicalFoulPlayer, ActionQualifier.Administrative },
        { ActionSubtypeDto.UnsportsTechnicalFoul, ActionQualifier.Double },
        { ActionSubtypeDto.UnsportsTechnicalFoulCoach, ActionQualifier.Double },
        { ActionSubtypeDto.UnsportsTechnicalFoulBenchPersonnel, ActionQualifier.Double },
        { ActionSubtypeDto.DisqualifyingHandGesture, ActionQualifier.Flagrant2 },
        { ActionSubtypeDto.DisqualifyingFoulBench, ActionQualifier.ContactDeadBall },
        { ActionSubtypeDto.DisqualifyingFoulPlayer, ActionQualifier.CoachIndirect },
        { ActionSubtypeDto.DisqualifyingFoulCoach, ActionQualifier.Direct },
        { ActionSubtypeDto.PersonalSideLineFoul, ActionQualifier.LooseBall },
        { ActionSubtypeDto.PersonalFlagrant1, ActionQualifier.Flagrant1 },
        { ActionSubtypeDto.PersonalFlagrant2, ActionQualifier.Flagrant2 },
        { ActionSubtypeDto.PersonalFlagrant, ActionQualifier.Double },
        { ActionSubtypeDto.BenchTechnicalFoulReplacedSwitchPlayers, ActionQualifier.DelayHuddles},
        { ActionSubtypeDto.BenchTechnicalFoulReplacedStaff, ActionQualifier.DelayBoundaryPlane},
        { ActionSubtypeDto.BenchTechnicalFoulReplacedCoach, ActionQualifier.DelayCourtNotReady},
        { ActionSubtypeDto.BenchClassCPersonnel, ActionQualifier.DelayInterferingWithBall},
        { ActionSubtypeDto.BenchClassCCoach, ActionQualifier.FakingBeingFouled},
        { ActionSubtypeDto.PersonalFlagrantHarderProbable, ActionQualifier.ExcessiveTimeout},
        { ActionSubtypeDto.PersonalFlagrantHarderImprobable, ActionQualifier.TooManyPlayersParticipating},
        { ActionSubtypeDto.PersonalFlagrant2FirstFoul, ActionQualifier.Category1},
        { ActionSubtypeDto.BenchUnsporting, ActionQualifier.Category2},
        { ActionSubtypeDto.PersonalFlagrant1SameGame, ActionQualifier.Shooting},
        { ActionSubtypeDto.Disruptive, ActionQualifier.Shooting},
        { ActionSubtypeDto.TechFoulOldUnspecifiedPlayer, ActionQualifier.Category1},
        { ActionSubtypeDto.TechFoulOldUnspecifiedCoach, ActionQualifier.Category1}
    };

    /// <summary>
    /// TripleThreat, RunAndGun, TurnAround, StepBack and PullUpShot have no feed subtype of the
    /// same name and are folded into the closest one listed. A shot type with no entry becomes
    /// Unspecified.
    /// </summary>
    internal static readonly Dictionary<ShotTypeDto, ActionSubType> ShotTypeDtoToActionSubTypeDictionary = new()
    {
        { ShotTypeDto.Undefined, ActionSubType.Unspecified },
        { ShotTypeDto.Dunk, ActionSubType.Dunk },
        { ShotTypeDto.Layup, ActionSubType.Layup },
        { ShotTypeDto.FadeAway, ActionSubType.FadeAway },
        { ShotTypeDto.TipIn, ActionSubType.TipIn },
        { ShotTypeDto.TipInLayup, ActionSubType.TipInLayup },
        { ShotTypeDto.TipInDunk, ActionSubType.TipInDunk },
        { ShotTypeDto.JumpShot, ActionSubType.JumpShot },
        { ShotTypeDto.AlleyOop, ActionSubType.AlleyOop },
        { ShotTypeDto.ReverseLayup, ActionSubType.ReverseLayup },
        { ShotTypeDto.EuroStep, ActionSubType.EuroStep },
        { ShotTypeDto.AlleyOopDunk, ActionSubType.AlleyOopDunk },
        { ShotTypeDto.TripleThreat, ActionSubType.JumpShot },
        { ShotTypeDto.RunAndGun, ActionSubType.FadeAway },
        { ShotTypeDto.TurnAround, ActionSubType.TurnaroundJumpShot },
        { ShotTypeDto.StepBack, ActionSubType.StepBackJumpShot },
        { ShotTypeDto.PullUpShot, ActionSubType.PullUpJumpShot },
        { ShotTypeDto.HookShot, ActionSubType.HookShot },
        { ShotTypeDto.DrivingLayup, ActionSubType.DrivingLayup },
        { ShotTypeDto.WrongBasket, ActionSubType.WrongBasket }

    };

    public static ActionSide ToActionSide(this LocationDto location) =>
        LocationToActionSideDictionary.GetValueOrDefault(location, ActionSide.Unspecified);

    /// <summary>
    /// Administrative and game translations of the same status can differ, for example InProgress
    /// gives InProgress here but Start in ToActionGameSubType, so callers must choose the method
    /// that suits the message kind.
    /// </summary>
    public static ActionSubType ToActionAdministrativeSubType(this MatchStatus status) =>
        MatchStatusToActionAdminSubTypeDictionary.GetValueOrDefault(status, ActionSubType.Unspecified);

    public static ActionSubType ToActionAdministrativeSubType(this PeriodStatus status) =>
        PeriodStatusToActionAdminSubTypeDictionary.GetValueOrDefault(status, ActionSubType.Unspecified);

    public static ActionSubType ToActionGameSubType(this MatchStatus status) =>
        MatchStatusToActionGameSubTypeDictionary.GetValueOrDefault(status, ActionSubType.Unspecified);

    /// <summary>
    /// Only the enum's default value, zero, counts as reliable; every other ScoreStatusDto value,
    /// including ones added later, yields Unreliable, with no Unspecified fallback as the
    /// dictionary-backed methods have.
    /// </summary>
    public static ActionSubType ToActionGameSubtype(this ScoreStatusDto status) =>
        status == default(ScoreStatusDto) ? ActionSubType.Reliable : ActionSubType.Unreliable;

    public static ActionSubType ToActionGameSubType(this PeriodStatus status) =>
        PeriodStatusToActionGameSubTypeDictionary.GetValueOrDefault(status, ActionSubType.Unspecified);

    public static ActionSubType Translate(this SubstitutionTypeDto substitutionType) =>
        SubstitutionTypeToActionSubTypeDictionary.GetValueOrDefault(substitutionType, ActionSubType.Unspecified);

    public static ActionArea Translate(this CourtAreaDto courtArea) =>
        CourtAreaToActionAreaDictionary.GetValueOrDefault(courtArea, ActionArea.Unspecified);

    /// <summary>
    /// Generic action subtype only. Pair it with ToActionQualifier for foul detail that this
    /// mapping drops.
    /// </summary>
    public static ActionSubType ToActionSubType(this ActionSubtypeDto subtypeDto) =>
        ActionSubtypeDtoToActionSubTypeDictionary.GetValueOrDefault(subtypeDto, ActionSubType.Unspecified);

    public static ActionQualifier ToActionQualifier(this ActionSubtypeDto subtype) =>
        ActionQualifierMappings.GetValueOrDefault(subtype, ActionQualifier.Unspecified);

    public static ActionSubType ToActionSubType(this ShotTypeDto shotType) =>
        ShotTypeDtoToActionSubTypeDictionary.GetValueOrDefault(shotType, ActionSubType.Unspecified);
}
