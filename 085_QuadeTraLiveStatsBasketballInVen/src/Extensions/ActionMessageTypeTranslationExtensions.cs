/*
 * Maps location, match and period status, score status, substitution, court area, action subtype
 * and shot type enums onto ActionSide, ActionSubType, ActionArea and ActionQualifier values. Each
 * translation pairs a static lookup table with an extension method that reads it through
 * GetValueOrDefault, so an input with no entry yields the Unspecified member instead of throwing a
 * KeyNotFoundException. The score status method is the exception: it compares against the enum
 * default and uses no table. Match and period status each have two translations, administrative
 * and game, backed by separate tables. An action subtype's full meaning needs two lookups,
 * ToActionSubType and ToActionQualifier, whose results callers combine.
 */
using QuadeTra.LiveStats.Basketball.DataContracts;
using QuadeTra.LiveStats.Basketball.DataContracts.Events;
using QuadeTra.LiveStats.Basketball.InVenueFeed.DataContracts;

namespace QuadeTra.LiveStats.Basketball.InVenueFeed.Extensions;

/// <summary>
/// Holds only stateless lookups. Every table is created once when the type is first used, and the
/// extension methods just read them. Because the tables are internal, other code in the assembly
/// can reach them directly. Any edit to an entry changes the result for every caller of the
/// matching method. Every method except the score status one applies the same rule: a key with no
/// entry falls back to the Unspecified member of the result enum.
/// </summary>
public static class ActionMessageTypeTranslationExtensions
{
    /// <summary>
    /// Left is always drawn on the left and Right on the right. Any LocationDto not listed
    /// here becomes Unspecified through ToActionSide.
    /// </summary>
    internal static readonly Dictionary<LocationDto, ActionSide>
       LocationToActionSideDictionary
            = new() { { LocationDto.Undefined, ActionSide.Unspecified }, { LocationDto.Left, ActionSide.Left }, { LocationDto.Right, ActionSide.Right } };

    /// <summary>
    /// One-to-one by name over five statuses, so every listed period status keeps its own identity
    /// on the administrative side. Pending, for example, stays Pending here, while the game table
    /// has no Pending entry and turns it into Unspecified.
    /// </summary>
    internal static readonly Dictionary<PeriodStatus, ActionSubType>
        PeriodStatusToActionAdminSubTypeDictionary = new() { { PeriodStatus.Unspecified, ActionSubType.Unspecified }, { PeriodStatus.Pending, ActionSubType.Pending }, { PeriodStatus.Started, ActionSubType.Started }, { PeriodStatus.Ended, ActionSubType.Ended }, { PeriodStatus.Confirmed, ActionSubType.Confirmed } };

    /// <summary>
    /// Eleven one-to-one entries keep each listed match status distinct for administrative actions.
    /// A MatchStatus value missing from this list becomes Unspecified in
    /// ToActionAdministrativeSubType rather than raising an error.
    /// </summary>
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
    /// Collapses period status into a start or end marker. Started gives Start, while both Ended
    /// and Confirmed give End, so the game subtype alone cannot tell an ended period from a
    /// confirmed one; only the administrative table keeps them apart. Pending has no entry and
    /// therefore comes out as Unspecified.
    /// </summary>
    internal static readonly Dictionary<PeriodStatus, ActionSubType>
        PeriodStatusToActionGameSubTypeDictionary = new()
        {
            { PeriodStatus.Unspecified, ActionSubType.Unspecified }, { PeriodStatus.Started, ActionSubType.Start }, { PeriodStatus.Ended, ActionSubType.End }, { PeriodStatus.Confirmed, ActionSubType.End }
        };

    /// <summary>
    /// Collapses match status into a start or end marker. InProgress is the only status mapped to
    /// Start, and the seven other listed non-Unspecified statuses all map to End. Ready and
    /// PeriodBreak have no entry, so they fall through to Unspecified. For example, Delayed gives
    /// End, but PeriodBreak gives Unspecified here while the administrative table gives
    /// PeriodBreak.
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
    /// Only In and Out are listed. Any other SubstitutionTypeDto value, including the enum default
    /// if it is neither of these, comes out of Translate as Unspecified.
    /// </summary>
    internal static readonly Dictionary<SubstitutionTypeDto, ActionSubType>
        SubstitutionTypeToActionSubTypeDictionary = new() { { SubstitutionTypeDto.In, ActionSubType.In }, { SubstitutionTypeDto.Out, ActionSubType.Out } };

    /// <summary>
    /// Fourteen one-to-one entries, matched by name. Undefined is listed explicitly as Unspecified,
    /// which is also what Translate returns for an area with no entry, so removing that line would
    /// not change any result.
    /// </summary>
    internal static readonly Dictionary<CourtAreaDto, ActionArea>
        CourtAreaToActionAreaDictionary = new()
        {
            { CourtAreaDto.Undefined, ActionArea.Unspecified },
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
    /// Many-to-one table: several source subtypes collapse onto one feed subtype (the personal
    /// fouls become Personal, the class B technical variants become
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
        { ActionSubtypeDto.Fadeaway, ActionSubType.FadeAway },
        { ActionSubtypeDto.Tipin, ActionSubType.TipIn },
        { ActionSubtypeDto.TipInLayup, ActionSubType.TipInLayup },
        { ActionSubtypeDto.TipInDunk, ActionSubType.TipInDunk },
        { ActionSubtypeDto.Jumpshot, ActionSubType.JumpShot },
        { ActionSubtypeDto.Alleyoop, ActionSubType.AlleyOop },
        { ActionSubtypeDto.OffensiveGoalTending, ActionSubType.OffensiveGoalTending },
        { ActionSubtypeDto.BallHandling, ActionSubType.BallHandling },
        { ActionSubtypeDto.BadPass, ActionSubType.BadPass },
        { ActionSubtypeDto.OverAndBack, ActionSubType.OverAndBack },
        { ActionSubtypeDto.BackCourt, ActionSubType.BackCourt },
        { ActionSubtypeDto.DoubleDribble, ActionSubType.DoubleDribble },
        { ActionSubtypeDto.OutofBounds, ActionSubType.OutOfBounds },
        { ActionSubtypeDto.Travel, ActionSubType.Travel },
        { ActionSubtypeDto.ShotClock, ActionSubType.ShotClock },
        { ActionSubtypeDto.Defensive, ActionSubType.Defensive },
        { ActionSubtypeDto.Offensive, ActionSubType.Offensive },
        { ActionSubtypeDto.Sec3, ActionSubType.ThreeSecond },
        { ActionSubtypeDto.Sec5, ActionSubType.FiveSecond },
        { ActionSubtypeDto.Sec8, ActionSubType.EightSecond },
        { ActionSubtypeDto.Sec24, ActionSubType.TwentyFourSecond },
        { ActionSubtypeDto.Other, ActionSubType.Other },
        { ActionSubtypeDto.Personal,  ActionSubType.Personal },
        { ActionSubtypeDto.NonShooting,  ActionSubType.Personal },
        { ActionSubtypeDto.LooseBall,  ActionSubType.Personal },
        { ActionSubtypeDto.Technical, ActionSubType.Technical },
        { ActionSubtypeDto.TechnicalLifting, ActionSubType.TechnicalLifting },
        { ActionSubtypeDto.Unsportsmanlike, ActionSubType.Unsportsmanlike },
        { ActionSubtypeDto.UnsportsmanlikeShooting, ActionSubType.Unsportsmanlike },
        { ActionSubtypeDto.Disqualifying, ActionSubType.Disqualifying },
        { ActionSubtypeDto.DisqualifyingShooting, ActionSubType.Disqualifying },
        { ActionSubtypeDto.BenchTechnical, ActionSubType.BenchTechnical },
        { ActionSubtypeDto.CoachTechnical, ActionSubType.CoachTechnical },
        { ActionSubtypeDto.CoachDisqualifying, ActionSubType.CoachDisqualifying },
        { ActionSubtypeDto.ThrowIn, ActionSubType.ThrowIn },
        { ActionSubtypeDto.StartPeriod, ActionSubType.StartPeriod },
        { ActionSubtypeDto.Won, ActionSubType.Won },
        { ActionSubtypeDto.Lost, ActionSubType.Lost },
        { ActionSubtypeDto.HeldBall, ActionSubType.HeldBall },
        { ActionSubtypeDto.ContestedRebound, ActionSubType.HeldBall },
        { ActionSubtypeDto.LodgedBall, ActionSubType.LodgedBall },
        { ActionSubtypeDto.OutOfBoundsRebound, ActionSubType.OutOfBoundsRebound },
        { ActionSubtypeDto.OutOfBoundsLooseBall, ActionSubType.OutOfBounds },
        { ActionSubtypeDto.BlockTieUp, ActionSubType.BlockTieUp },
        { ActionSubtypeDto.In, ActionSubType.In },
        { ActionSubtypeDto.Out, ActionSubType.Out },
        { ActionSubtypeDto.Full, ActionSubType.Full },
        { ActionSubtypeDto.Short, ActionSubType.Short },
        { ActionSubtypeDto.Officials, ActionSubType.Officials },
        { ActionSubtypeDto.Commercial, ActionSubType.Commercial },
        { ActionSubtypeDto.LostBall, ActionSubType.LostBall },
        { ActionSubtypeDto.Dribbling, ActionSubType.Dribbling },
        { ActionSubtypeDto.Sec10BackCourt, ActionSubType.Sec10BackCourt },
        { ActionSubtypeDto.LaneViolation, ActionSubType.LaneViolation },
        { ActionSubtypeDto.Flagrant1,  ActionSubType.Personal },
        { ActionSubtypeDto.Flagrant2,  ActionSubType.Personal },
        { ActionSubtypeDto.DoublePersonal,  ActionSubType.Personal },
        { ActionSubtypeDto.Shooting,  ActionSubType.Personal },
        { ActionSubtypeDto.ClassATechnical, ActionSubType.Technical },
        { ActionSubtypeDto.ClassACoachTechnical, ActionSubType.CoachTechnical },
        { ActionSubtypeDto.ClassABenchTechnical, ActionSubType.BenchTechnical },
        { ActionSubtypeDto.ClassBTechnical, ActionSubType.AdministrativeTechnical },
        { ActionSubtypeDto.ClassBCoachTechnical, ActionSubType.AdministrativeTechnical },
        { ActionSubtypeDto.AdministrativeTechnical, ActionSubType.AdministrativeTechnical },
        { ActionSubtypeDto.ClassBBenchTechnical, ActionSubType.AdministrativeTechnical },
        { ActionSubtypeDto.DoubleTechnical, ActionSubType.Technical },
        { ActionSubtypeDto.DoubleCoachTechnical, ActionSubType.CoachTechnical },
        { ActionSubtypeDto.DoubleBenchTechnical, ActionSubType.BenchTechnical },
        { ActionSubtypeDto.Flagrant2Technical, ActionSubType.Technical },
        { ActionSubtypeDto.DirectCoachTechnical, ActionSubType.CoachTechnical },
        { ActionSubtypeDto.ContactDeadBallTechnical, ActionSubType.Technical },
        { ActionSubtypeDto.IndirectCoachTechnical, ActionSubType.AdministrativeTechnical},
        { ActionSubtypeDto.TooManyPlayersParticipatingTechnical, ActionSubType.BenchTechnical },
        { ActionSubtypeDto.ExcessiveTimeoutTechnical, ActionSubType.BenchTechnical },
        { ActionSubtypeDto.PlayerTechnical, ActionSubType.Technical },
        { ActionSubtypeDto.Intentional, ActionSubType.Intentional },
        { ActionSubtypeDto.DelayBoundaryPlaneBenchTechnical, ActionSubType.BenchTechnical },
        { ActionSubtypeDto.DelayCourtNotReadyBenchTechnical, ActionSubType.BenchTechnical },
        { ActionSubtypeDto.DelayHuddlesBenchTechnical, ActionSubType.BenchTechnical },
        { ActionSubtypeDto.DelayInterferingWithBallBenchTechnical, ActionSubType.BenchTechnical },
        { ActionSubtypeDto.FakingBeingFouledBenchTechnical, ActionSubType.BenchTechnical },
        { ActionSubtypeDto.Flagrant, ActionSubType.Flagrant },
        { ActionSubtypeDto.TechnicalCategory1, ActionSubType.Technical },
        { ActionSubtypeDto.TechnicalCategory2, ActionSubType.Technical },
        { ActionSubtypeDto.Disruptive, ActionSubType.Disruptive },
        { ActionSubtypeDto.FlagrantShooting, ActionSubType.Flagrant },
        { ActionSubtypeDto.DisruptiveShooting, ActionSubType.Disruptive },
        { ActionSubtypeDto.BenchTechnicalCategory1, ActionSubType.BenchTechnical },
        { ActionSubtypeDto.CoachTechnicalCategory1, ActionSubType.CoachTechnical },
    };

    /// <summary>
    /// Sparse by design: a subtype absent here gets ActionQualifier.Unspecified from
    /// ToActionQualifier, so only subtypes whose feed code needs extra detail beyond
    /// ToActionSubType are listed. Several entries pair with a broad subtype in the main table, for
    /// example Flagrant1 becomes Personal plus Flagrant1, so both lookups are needed to
    /// carry the full meaning.
    /// </summary>
    internal static readonly Dictionary<ActionSubtypeDto, ActionQualifier> ActionQualifierMappings = new()
    {
        { ActionSubtypeDto.Shooting, ActionQualifier.Shooting },
        { ActionSubtypeDto.ClassATechnical, ActionQualifier.ClassA },
        { ActionSubtypeDto.ClassACoachTechnical, ActionQualifier.ClassA },
        { ActionSubtypeDto.ClassABenchTechnical, ActionQualifier.ClassA },
        { ActionSubtypeDto.ClassBTechnical, ActionQualifier.ClassB },
        { ActionSubtypeDto.ClassBCoachTechnical, ActionQualifier.CoachClassB },
        { ActionSubtypeDto.ClassBBenchTechnical, ActionQualifier.BenchClassB },
        { ActionSubtypeDto.AdministrativeTechnical, ActionQualifier.Administrative },
        { ActionSubtypeDto.DoubleTechnical, ActionQualifier.Double },
        { ActionSubtypeDto.DoubleCoachTechnical, ActionQualifier.Double },
        { ActionSubtypeDto.DoubleBenchTechnical, ActionQualifier.Double },
        { ActionSubtypeDto.Flagrant2Technical, ActionQualifier.Flagrant2 },
        { ActionSubtypeDto.ContactDeadBallTechnical, ActionQualifier.ContactDeadBall },
        { ActionSubtypeDto.IndirectCoachTechnical, ActionQualifier.CoachIndirect },
        { ActionSubtypeDto.DirectCoachTechnical, ActionQualifier.Direct },
        { ActionSubtypeDto.LooseBall, ActionQualifier.LooseBall },
        { ActionSubtypeDto.Flagrant1, ActionQualifier.Flagrant1 },
        { ActionSubtypeDto.Flagrant2, ActionQualifier.Flagrant2 },
        { ActionSubtypeDto.DoublePersonal, ActionQualifier.Double },
        { ActionSubtypeDto.DelayHuddlesBenchTechnical, ActionQualifier.DelayHuddles},
        { ActionSubtypeDto.DelayBoundaryPlaneBenchTechnical, ActionQualifier.DelayBoundaryPlane},
        { ActionSubtypeDto.DelayCourtNotReadyBenchTechnical, ActionQualifier.DelayCourtNotReady},
        { ActionSubtypeDto.DelayInterferingWithBallBenchTechnical, ActionQualifier.DelayInterferingWithBall},
        { ActionSubtypeDto.FakingBeingFouledBenchTechnical, ActionQualifier.FakingBeingFouled},
        { ActionSubtypeDto.ExcessiveTimeoutTechnical, ActionQualifier.ExcessiveTimeout},
        { ActionSubtypeDto.TooManyPlayersParticipatingTechnical, ActionQualifier.TooManyPlayersParticipating},
        { ActionSubtypeDto.TechnicalCategory1, ActionQualifier.Category1},
        { ActionSubtypeDto.TechnicalCategory2, ActionQualifier.Category2},
        { ActionSubtypeDto.FlagrantShooting, ActionQualifier.Shooting},
        { ActionSubtypeDto.DisruptiveShooting, ActionQualifier.Shooting},
        { ActionSubtypeDto.BenchTechnicalCategory1, ActionQualifier.Category1},
        { ActionSubtypeDto.CoachTechnicalCategory1, ActionQualifier.Category1}
    };

    /// <summary>
    /// FloatingJumpShot and FadeawayJumpShot have no feed subtype of the
    /// same name and are folded into the closest one listed. A shot type with no entry becomes
    /// Unspecified.
    /// </summary>
    internal static readonly Dictionary<ShotTypeDto, ActionSubType> ShotTypeDtoToActionSubTypeDictionary = new()
    {
        { ShotTypeDto.None, ActionSubType.Unspecified },
        { ShotTypeDto.Dunk, ActionSubType.Dunk },
        { ShotTypeDto.Layup, ActionSubType.Layup },
        { ShotTypeDto.Fadeaway, ActionSubType.FadeAway },
        { ShotTypeDto.TipIn, ActionSubType.TipIn },
        { ShotTypeDto.TipInLayup, ActionSubType.TipInLayup },
        { ShotTypeDto.TipInDunk, ActionSubType.TipInDunk },
        { ShotTypeDto.JumpShot, ActionSubType.JumpShot },
        { ShotTypeDto.AlleyOop, ActionSubType.AlleyOop },
        { ShotTypeDto.ReverseLayup, ActionSubType.ReverseLayup },
        { ShotTypeDto.EuroStep, ActionSubType.EuroStep },
        { ShotTypeDto.AlleyOopDunk, ActionSubType.AlleyOopDunk },
        { ShotTypeDto.FloatingJumpShot, ActionSubType.JumpShot },
        { ShotTypeDto.FadeawayJumpShot, ActionSubType.FadeAway },
        { ShotTypeDto.TurnaroundJumpShot, ActionSubType.TurnaroundJumpShot },
        { ShotTypeDto.StepBackJumpShot, ActionSubType.StepBackJumpShot },
        { ShotTypeDto.PullUpJumpShot, ActionSubType.PullUpJumpShot },
        { ShotTypeDto.HookShot, ActionSubType.HookShot },
        { ShotTypeDto.DrivingLayup, ActionSubType.DrivingLayup },
        { ShotTypeDto.WrongBasket, ActionSubType.WrongBasket }

    };

    /// <summary>
    /// The explicit Undefined entry and the fallback produce the same Unspecified value, so the
    /// table decides the outcome only for Left and Right.
    /// </summary>
    public static ActionSide ToActionSide(this LocationDto location) =>
        LocationToActionSideDictionary.GetValueOrDefault(location, ActionSide.Unspecified);

    /// <summary>
    /// One of two overloads chosen by the argument's enum type. This match status version keeps
    /// every listed status distinct. For example, MatchStatus.Cancelled returns Cancelled here,
    /// while ToActionGameSubType returns End for the same input.
    /// </summary>
    public static ActionSubType ToActionAdministrativeSubType(this MatchStatus status) =>
        MatchStatusToActionAdminSubTypeDictionary.GetValueOrDefault(status, ActionSubType.Unspecified);

    /// <summary>
    /// Period status version of the administrative translation. Its five table entries map straight
    /// through, and any other value returns Unspecified.
    /// </summary>
    public static ActionSubType ToActionAdministrativeSubType(this PeriodStatus status) =>
        PeriodStatusToActionAdminSubTypeDictionary.GetValueOrDefault(status, ActionSubType.Unspecified);

    /// <summary>
    /// Returns only Start, End or Unspecified, because those are the only values in its table. A
    /// status the table omits, such as Ready, returns the same Unspecified as the explicit
    /// Unspecified entry.
    /// </summary>
    public static ActionSubType ToActionGameSubType(this MatchStatus status) =>
        MatchStatusToActionGameSubTypeDictionary.GetValueOrDefault(status, ActionSubType.Unspecified);

    /// <summary>
    /// Uses no table: only the member whose underlying value equals default(ScoreStatusDto) is
    /// Reliable. Every other value, including a number cast to the enum that has no named member,
    /// is Unreliable. The name is spelled with a lower-case t in Subtype, unlike the other game
    /// overloads, so callers must use this exact spelling for a ScoreStatusDto argument.
    /// </summary>
    public static ActionSubType ToActionGameSubtype(this ScoreStatusDto status) =>
        status == default(ScoreStatusDto) ? ActionSubType.Reliable : ActionSubType.Unreliable;

    /// <summary>
    /// Returns Start, End or Unspecified. Ended and Confirmed both return End, and Pending returns
    /// Unspecified because the table has no entry for it.
    /// </summary>
    public static ActionSubType ToActionGameSubType(this PeriodStatus status) =>
        PeriodStatusToActionGameSubTypeDictionary.GetValueOrDefault(status, ActionSubType.Unspecified);

    /// <summary>
    /// Translate is overloaded on SubstitutionTypeDto and CourtAreaDto, and the argument's static
    /// type decides which table is read. This version returns In, Out or Unspecified.
    /// </summary>
    public static ActionSubType Translate(this SubstitutionTypeDto substitutionType) =>
        SubstitutionTypeToActionSubTypeDictionary.GetValueOrDefault(substitutionType, ActionSubType.Unspecified);

    /// <summary>
    /// Court area version of Translate. It returns an ActionArea rather than an ActionSubType, with
    /// Unspecified for any area the table omits.
    /// </summary>
    public static ActionArea Translate(this CourtAreaDto courtArea) =>
        CourtAreaToActionAreaDictionary.GetValueOrDefault(courtArea, ActionArea.Unspecified);

    /// <summary>
    /// Gives only the broad subtype, so several inputs return the same value and must be paired
    /// with ToActionQualifier to stay distinguishable. For example, ClassBCoachTechnical returns
    /// AdministrativeTechnical here and CoachClassB from the qualifier lookup, while Shooting
    /// returns Personal plus Shooting. NonShooting returns Personal with an Unspecified qualifier,
    /// the same pair as Personal itself, so the two cannot be told apart after translation.
    /// </summary>
    public static ActionSubType ToActionSubType(this ActionSubtypeDto subtypeDto) =>
        ActionSubtypeDtoToActionSubTypeDictionary.GetValueOrDefault(subtypeDto, ActionSubType.Unspecified);

    /// <summary>
    /// Returns Unspecified for every subtype that has no row in the qualifier table, which covers
    /// most subtypes, for example Dunk or Travel. A non-Unspecified result is meaningful only
    /// together with the subtype from ToActionSubType for the same input.
    /// </summary>
    public static ActionQualifier ToActionQualifier(this ActionSubtypeDto subtype) =>
        ActionQualifierMappings.GetValueOrDefault(subtype, ActionQualifier.Unspecified);

    /// <summary>
    /// Overloads ToActionSubType for shot types and returns values from the same ActionSubType enum
    /// as the action subtype version. Some results, such as Layup, HookShot, DrivingLayup and
    /// TurnaroundJumpShot, appear only in the shot type table. FloatingJumpShot returns JumpShot,
    /// the same as JumpShot, so the two cannot be told apart after translation.
    /// </summary>
    public static ActionSubType ToActionSubType(this ShotTypeDto shotType) =>
        ShotTypeDtoToActionSubTypeDictionary.GetValueOrDefault(shotType, ActionSubType.Unspecified);
}
