/*
 * Translates basketball values between the domain model and the data-contract classes, in both
 * directions, as one part of the partial EventDtoTranslator. Each enum overload is a switch that
 * pairs members by name, so the numeric values of the two enums never need to agree. Any value
 * without its own case throws NotSupportedException naming the enum type and the value. The
 * options overload copies properties one to one and passes null through. All methods are private
 * static overloads with no shared state, so they need no call order, and the compiler picks one
 * from the argument's type.
 */
using System;
using QuadeTra.LiveStats.Basketball.DataContracts;
using QuadeTra.LiveStats.Basketball.Domain;
using QuadeTra.LiveStats.Core.Translators;
using QuadeTra.LiveStats.DataContracts.Events;
using QuadeTra.LiveStats.Domain.Events;
using Event = QuadeTra.LiveStats.Domain.Events.Event;
namespace QuadeTra.LiveStats.Basketball.Translators
{
    public partial class EventDtoTranslator : TwoWayTranslatorBase<Event, EventDto>
    {
        #region Model to DTO
        /// <summary>
        /// Converts a domain team member role into its contract form; the role passed in must
        /// already be one of the two coach roles listed below.
        /// </summary>
        private static TeamMemberTypeDto ToDto(TeamMemberType model)
        {
            // Mapping is by member name, so the numeric values of TeamMemberType and
            // TeamMemberTypeDto do not need to line up. Any value outside Coach and AssistantCoach
            // throws.
            switch (model)
            {
                case TeamMemberType.Coach:
                    return TeamMemberTypeDto.Coach;
                case TeamMemberType.AssistantCoach:
                    return TeamMemberTypeDto.AssistantCoach;
                default:
                    // The message names the domain enum, since nameof gives the plain type name.
                    // For example, a value cast from an undefined 7 prints as "Specified
                    // TeamMemberType value is not supported: 7.", because an enum with no matching
                    // member formats as its number.
                    throw new NotSupportedException(string.Format("Specified {0} value is not supported: {1}.", nameof(TeamMemberType), model));
            }
        }
        /// <summary>
        /// Maps the domain rule for how timeouts are counted to the contract enum; each of the
        /// three styles has a contract member of the same name.
        /// </summary>
        private static TimeoutCountingStyleDto ToDto(TimeoutCountingStyle model)
        {
            // Unlimited is a real member with its own case, not a fallback. Only values outside the
            // three named styles reach the default branch and throw.
            switch (model)
            {
                case TimeoutCountingStyle.Half:
                    return TimeoutCountingStyleDto.Half;
                case TimeoutCountingStyle.Period:
                    return TimeoutCountingStyleDto.Period;
                case TimeoutCountingStyle.Unlimited:
                    return TimeoutCountingStyleDto.Unlimited;
                default:
                    // Like the other model-to-contract mappings, the error names the domain enum,
                    // so a failure here points at the outgoing model value rather than at the
                    // contract.
                    throw new NotSupportedException(string.Format("Specified {0} value is not supported: {1}.", nameof(TimeoutCountingStyle), model));
            }
        }
        /// <summary>
        /// Builds the contract copy of the license settings. Unlike the enum overloads, this one
        /// can receive a missing object, and it handles that without throwing.
        /// </summary>
        private static LicenseOptionsDto ToDto(LicenseOptions model)
        {
            // A missing options object stays missing in the contract, so callers must allow a null
            // LicenseOptionsDto instead of expecting an empty one.
            if (model == null) return null;
            // A new contract object is built on every call, and each property is taken from the
            // model property of the same name with no conversion. A property added to both classes
            // must also be added here; otherwise it keeps whatever value the new LicenseOptionsDto
            // starts with.
            return new LicenseOptionsDto
            {
                AllowChangeRulesets = model.AllowChangeRulesets,
                TurnoverLocationRequired = model.TurnoverLocationRequired,
                FoulLocationRequired = model.FoulLocationRequired,
                ApplyAutoTeamReboundsForFreeThrows = model.ApplyAutoTeamReboundsForFreeThrows,
                ApplyAutoDeadReboundsForFreeThrows = model.ApplyAutoDeadReboundsForFreeThrows,
                IncludeFreeThrowsAsSecondChancePoints = model.IncludeFreeThrowsAsSecondChancePoints,
                IncludeFreeThrowsAsPointsFromTurnovers = model.IncludeFreeThrowsAsPointsFromTurnovers,
                IncludeFreeThrowsAsFastBreakPoints = model.IncludeFreeThrowsAsFastBreakPoints,
                SetReportHeader = model.SetReportHeader,
                SetReportFooter = model.SetReportFooter,
                SetBoxScore = model.SetBoxScore,
                AllowChangeEfficiencyDisplay = model.AllowChangeEfficiencyDisplay,
                ChangeReportLanguage = model.ChangeReportLanguage,
                ChangeReportPack = model.ChangeReportPack,
                ShowEfficiency = model.ShowEfficiency,
                NameDisplayInternationalFormat = model.NameDisplayInternationalFormat,
                Scoreboard = model.Scoreboard,
                Tvfeed = model.Tvfeed,
                AllowUnregisteredPlayers = model.AllowUnregisteredPlayers,
                AllowEditingPlayers = model.AllowEditingPlayers,
                AllowAddingPlayers = model.AllowAddingPlayers,
                AllowEditingOfficials = model.AllowEditingOfficials,
                AllowAddingOfficials = model.AllowAddingOfficials,
                AllowEditingGameDetails = model.AllowEditingGameDetails,
                AllowEditingPlayerDetails = model.AllowEditingPlayerDetails
            };
        }
        #endregion
        #region DTO to Model
        /// <summary>
        /// Converts an incoming action subtype into the domain enum. Every case pairs members by
        /// name, so adding a member to ActionSubtypeDto without a case here makes any incoming
        /// value carrying it throw, not map to a fallback.
        /// </summary>
        private static ActionSubtype ToModel(ActionSubtypeDto dto)
        {
            switch (dto)
            {
                // None is a real member with its own case, so an action without a subtype is
                // translated rather than rejected.
                case ActionSubtypeDto.None:
                    return ActionSubtype.None;
                case ActionSubtypeDto.Dunk:
                    return ActionSubtype.Dunk;
                case ActionSubtypeDto.Layup:
                    return ActionSubtype.Layup;
                case ActionSubtypeDto.Fadeaway:
                    return ActionSubtype.Fadeaway;
                case ActionSubtypeDto.Tipin:
                    return ActionSubtype.Tipin;
                case ActionSubtypeDto.Jumpshot:
                    return ActionSubtype.Jumpshot;
                case ActionSubtypeDto.Alleyoop:
                    return ActionSubtype.Alleyoop;
                case ActionSubtypeDto.OffensiveGoalTending:
                    return ActionSubtype.OffensiveGoalTending;
                case ActionSubtypeDto.BallHandling:
                    return ActionSubtype.BallHandling;
                case ActionSubtypeDto.BadPass:
                    return ActionSubtype.BadPass;
                case ActionSubtypeDto.OverAndBack:
                    return ActionSubtype.OverAndBack;
                case ActionSubtypeDto.BackCourt:
                    return ActionSubtype.BackCourt;
                case ActionSubtypeDto.DoubleDribble:
                    return ActionSubtype.DoubleDribble;
                case ActionSubtypeDto.OutofBounds:
                    return ActionSubtype.OutofBounds;
                case ActionSubtypeDto.Travel:
                    return ActionSubtype.Travel;
                case ActionSubtypeDto.ShotClock:
                    return ActionSubtype.ShotClock;
                case ActionSubtypeDto.Defensive:
                    return ActionSubtype.Defensive;
                case ActionSubtypeDto.Offensive:
                    return ActionSubtype.Offensive;
                case ActionSubtypeDto.Sec3:
                    return ActionSubtype.Sec3;
                case ActionSubtypeDto.Sec5:
                    return ActionSubtype.Sec5;
                case ActionSubtypeDto.Sec8:
                    return ActionSubtype.Sec8;
                case ActionSubtypeDto.Sec24:
                    return ActionSubtype.Sec24;
                case ActionSubtypeDto.Shooting:
                    return ActionSubtype.Shooting;
                case ActionSubtypeDto.NonShooting:
                    return ActionSubtype.NonShooting;
                case ActionSubtypeDto.Technical:
                    return ActionSubtype.Technical;
                case ActionSubtypeDto.Unsportsmanlike:
                    return ActionSubtype.Unsportsmanlike;
                case ActionSubtypeDto.UnsportsmanlikeShooting:
                    return ActionSubtype.UnsportsmanlikeShooting;
                case ActionSubtypeDto.Disqualifying:
                    return ActionSubtype.Disqualifying;
                case ActionSubtypeDto.DisqualifyingShooting:
                    return ActionSubtype.DisqualifyingShooting;
                case ActionSubtypeDto.BenchTechnical:
                    return ActionSubtype.BenchTechnical;
                case ActionSubtypeDto.CoachTechnical:
                    return ActionSubtype.CoachTechnical;
                case ActionSubtypeDto.CoachDisqualifying:
                    return ActionSubtype.CoachDisqualifying;
                case ActionSubtypeDto.StartPeriod:
                    return ActionSubtype.StartPeriod;
                case ActionSubtypeDto.Won:
                    return ActionSubtype.Won;
                case ActionSubtypeDto.Lost:
                    return ActionSubtype.Lost;
                case ActionSubtypeDto.HeldBall:
                    return ActionSubtype.HeldBall;
                case ActionSubtypeDto.LodgedBall:
                    return ActionSubtype.LodgedBall;
                case ActionSubtypeDto.ContestedRebound:
                    return ActionSubtype.ContestedRebound;
                case ActionSubtypeDto.OutOfBoundsRebound:
                    return ActionSubtype.OutOfBoundsRebound;
                case ActionSubtypeDto.OutOfBoundsLooseBall:
                    return ActionSubtype.OutOfBoundsLooseBall;
                case ActionSubtypeDto.In:
                    return ActionSubtype.In;
                case ActionSubtypeDto.Out:
                    return ActionSubtype.Out;
                case ActionSubtypeDto.Full:
                    return ActionSubtype.Full;
                case ActionSubtypeDto.Short:
                    return ActionSubtype.Short;
                case ActionSubtypeDto.Officials:
                    return ActionSubtype.Officials;
                case ActionSubtypeDto.Commercial:
                    return ActionSubtype.Commercial;
                case ActionSubtypeDto.Other:
                    return ActionSubtype.Other;
                case ActionSubtypeDto.LostBall:
                    return ActionSubtype.LostBall;
                case ActionSubtypeDto.Sec10BackCourt:
                    return ActionSubtype.Sec10BackCourt;
                case ActionSubtypeDto.LaneViolation:
                    return ActionSubtype.LaneViolation;
                case ActionSubtypeDto.Dribbling:
                    return ActionSubtype.Dribbling;
                case ActionSubtypeDto.PlayerOutOfBounds:
                    return ActionSubtype.PlayerOutOfBounds;
                case ActionSubtypeDto.JumpBall:
                    return ActionSubtype.JumpBall;
                case ActionSubtypeDto.Personal:
                    return ActionSubtype.Personal;
                case ActionSubtypeDto.LooseBall:
                    return ActionSubtype.LooseBall;
                case ActionSubtypeDto.DoublePersonal:
                    return ActionSubtype.DoublePersonal;
                case ActionSubtypeDto.Flagrant1:
                    return ActionSubtype.Flagrant1;
                case ActionSubtypeDto.Flagrant2:
                    return ActionSubtype.Flagrant2;
                case ActionSubtypeDto.ClassATechnical:
                    return ActionSubtype.ClassATechnical;
                case ActionSubtypeDto.ClassACoachTechnical:
                    return ActionSubtype.ClassACoachTechnical;
                case ActionSubtypeDto.ClassABenchTechnical:
                    return ActionSubtype.ClassABenchTechnical;
                case ActionSubtypeDto.ClassBTechnical:
                    return ActionSubtype.ClassBTechnical;
                case ActionSubtypeDto.ClassBCoachTechnical:
                    return ActionSubtype.ClassBCoachTechnical;
                case ActionSubtypeDto.ClassBBenchTechnical:
                    return ActionSubtype.ClassBBenchTechnical;
                case ActionSubtypeDto.AdministrativeTechnical:
                    return ActionSubtype.AdministrativeTechnical;
                case ActionSubtypeDto.DoubleTechnical:
                    return ActionSubtype.DoubleTechnical;
                case ActionSubtypeDto.DoubleCoachTechnical:
                    return ActionSubtype.DoubleCoachTechnical;
                case ActionSubtypeDto.DoubleBenchTechnical:
                    return ActionSubtype.DoubleBenchTechnical;
                case ActionSubtypeDto.Flagrant2Technical:
                    return ActionSubtype.Flagrant2Technical;
                case ActionSubtypeDto.ContactDeadBallTechnical:
                    return ActionSubtype.ContactDeadBallTechnical;
                case ActionSubtypeDto.IndirectCoachTechnical:
                    return ActionSubtype.IndirectCoachTechnical;
                case ActionSubtypeDto.DirectCoachTechnical:
                    return ActionSubtype.DirectCoachTechnical;
                case ActionSubtypeDto.PlayerTechnical:
                    return ActionSubtype.PlayerTechnical;
                case ActionSubtypeDto.BlockTieUp:
                    return ActionSubtype.BlockTieUp;
                // In this direction the message names the contract enum, ActionSubtypeDto, because
                // the faulty value arrives from outside, whereas the ToDto overloads name the
                // domain type.
                default:
                    throw new NotSupportedException(string.Format("Specified {0} value is not supported: {1}.", nameof(ActionSubtypeDto), dto));
            }
        }
        /// <summary>
        /// Converts the court location of an incoming action. Undefined is a listed case and maps
        /// to CourtArea.Undefined, so an unset location is accepted; only a value matching none of
        /// the fourteen listed members throws.
        /// </summary>
        private static CourtArea ToModel(CourtAreaDto dto)
        {
            switch (dto)
            {
                case CourtAreaDto.Undefined:
                    return CourtArea.Undefined;
                case CourtAreaDto.UnderBasket:
                    return CourtArea.UnderBasket;
                case CourtAreaDto.InThePaint:
                    return CourtArea.InThePaint;
                case CourtAreaDto.InsideRightWing:
                    return CourtArea.InsideRightWing;
                case CourtAreaDto.InsideRight:
                    return CourtArea.InsideRight;
                case CourtAreaDto.InsideCenter:
                    return CourtArea.InsideCenter;
                case CourtAreaDto.InsideLeft:
                    return CourtArea.InsideLeft;
                case CourtAreaDto.InsideLeftWing:
                    return CourtArea.InsideLeftWing;
                case CourtAreaDto.OutsideRightWing:
                    return CourtArea.OutsideRightWing;
                case CourtAreaDto.OutsideRight:
                    return CourtArea.OutsideRight;
                case CourtAreaDto.OutsideCenter:
                    return CourtArea.OutsideCenter;
                case CourtAreaDto.OutsideLeft:
                    return CourtArea.OutsideLeft;
                case CourtAreaDto.OutsideLeftWing:
                    return CourtArea.OutsideLeftWing;
                case CourtAreaDto.BackCourt:
                    return CourtArea.BackCourt;
                default:
                    // For example, a location value added to CourtAreaDto but not listed here
                    // fails with a message naming CourtAreaDto and that value, and the whole
                    // translation call fails with it.
                    throw new NotSupportedException(string.Format("Specified {0} value is not supported: {1}.", nameof(CourtAreaDto), dto));
            }
        }
        /// <summary>
        /// The switch compares the whole value, so only a value equal to exactly one of the nine
        /// listed members is translated. Anything else throws, including a bitwise combination of
        /// members that does not itself equal a listed member. No none-style case is listed.
        /// </summary>
        private static GameActionFlag ToModel(GameActionFlagDto dto)
        {
            switch (dto)
            {
                case GameActionFlagDto.User:
                    return GameActionFlag.User;
                case GameActionFlagDto.PlayerNotOnCourt:
                    return GameActionFlag.PlayerNotOnCourt;
                case GameActionFlagDto.MissingRebound:
                    return GameActionFlag.MissingRebound;
                case GameActionFlagDto.InvalidFreeThrowTeam:
                    return GameActionFlag.InvalidFreeThrowTeam;
                case GameActionFlagDto.FreeThrowNotLinkedToFoul:
                    return GameActionFlag.FreeThrowNotLinkedToFoul;
                case GameActionFlagDto.PlayerAlreadyOnCourt:
                    return GameActionFlag.PlayerAlreadyOnCourt;
                case GameActionFlagDto.RegisteredAheadGameClock:
                    return GameActionFlag.RegisteredAheadGameClock;
                case GameActionFlagDto.InvalidBallPossessionForGivenAction:
                    return GameActionFlag.InvalidBallPossessionForGivenAction;
                case GameActionFlagDto.EjectedPlayer:
                    return GameActionFlag.EjectedPlayer;
                default:
                    throw new NotSupportedException(string.Format("Specified {0} value is not supported: {1}.", nameof(GameActionFlagDto), dto));
            }
        }
        /// <summary>
        /// Converts the reason given for interrupting a match. Unspecified is an accepted member
        /// and maps to its domain twin rather than counting as missing input.
        /// </summary>
        private static MatchInterruptionReason ToModel(MatchInterruptionReasonDto dto)
        {
            switch (dto)
            {
                case MatchInterruptionReasonDto.Unspecified:
                    return MatchInterruptionReason.Unspecified;
                case MatchInterruptionReasonDto.Equipment:
                    return MatchInterruptionReason.Equipment;
                case MatchInterruptionReasonDto.Venue:
                    return MatchInterruptionReason.Venue;
                case MatchInterruptionReasonDto.Weather:
                    return MatchInterruptionReason.Weather;
                case MatchInterruptionReasonDto.Spectator:
                    return MatchInterruptionReason.Spectator;
                case MatchInterruptionReasonDto.Medical:
                    return MatchInterruptionReason.Medical;
                case MatchInterruptionReasonDto.PlayUnderReview:
                    return MatchInterruptionReason.PlayUnderReview;
                default:
                    throw new NotSupportedException(string.Format("Specified {0} value is not supported: {1}.", nameof(MatchInterruptionReasonDto), dto));
            }
        }
        /// <summary>
        /// Converts the reason a match start was delayed. Several member names also appear in the
        /// interruption reasons, but the two enums and their mappings are separate, so a value of
        /// one can never be passed to the other's overload.
        /// </summary>
        private static MatchStartDelayReason ToModel(MatchStartDelayReasonDto dto)
        {
            switch (dto)
            {
                case MatchStartDelayReasonDto.Unspecified:
                    return MatchStartDelayReason.Unspecified;
                case MatchStartDelayReasonDto.PreviousGame:
                    return MatchStartDelayReason.PreviousGame;
                case MatchStartDelayReasonDto.TeamLate:
                    return MatchStartDelayReason.TeamLate;
                case MatchStartDelayReasonDto.Early:
                    return MatchStartDelayReason.Early;
                case MatchStartDelayReasonDto.Equipment:
                    return MatchStartDelayReason.Equipment;
                case MatchStartDelayReasonDto.Venue:
                    return MatchStartDelayReason.Venue;
                case MatchStartDelayReasonDto.Weather:
                    return MatchStartDelayReason.Weather;
                case MatchStartDelayReasonDto.Spectator:
                    return MatchStartDelayReason.Spectator;
                case MatchStartDelayReasonDto.Medical:
                    return MatchStartDelayReason.Medical;
                default:
                    throw new NotSupportedException(string.Format("Specified {0} value is not supported: {1}.", nameof(MatchStartDelayReasonDto), dto));
            }
        }
        /// <summary>
        /// Converts the role of a match official. Only the seven listed roles translate; a role
        /// present in OfficialTypeDto but absent here makes the incoming value throw.
        /// </summary>
        private static OfficialType ToModel(OfficialTypeDto dto)
        {
            switch (dto)
            {
                case OfficialTypeDto.Referee:
                    return OfficialType.Referee;
                case OfficialTypeDto.Umpire:
                    return OfficialType.Umpire;
                case OfficialTypeDto.Commissioner:
                    return OfficialType.Commissioner;
                case OfficialTypeDto.Scorekeeper:
                    return OfficialType.Scorekeeper;
                case OfficialTypeDto.AsstScorekeeper:
                    return OfficialType.AsstScorekeeper;
                case OfficialTypeDto.Timekeeper:
                    return OfficialType.Timekeeper;
                case OfficialTypeDto.TechnicalDelegate:
                    return OfficialType.TechnicalDelegate;
                default:
                    throw new NotSupportedException(string.Format("Specified {0} value is not supported: {1}.", nameof(OfficialTypeDto), dto));
            }
        }
        /// <summary>
        /// Converts the reliability marker attached to a score.
        /// </summary>
        private static ScoreStatus ToModel(ScoreStatusDto dto)
        {
            switch (dto)
            {
                // Only two outcomes are accepted. An out-of-range status value throws
                // rather than being read as unreliable.
                case ScoreStatusDto.Reliable:
                    return ScoreStatus.Reliable;
                case ScoreStatusDto.Unreliable:
                    return ScoreStatus.Unreliable;
                default:
                    throw new NotSupportedException(string.Format("Specified {0} value is not supported: {1}.", nameof(ScoreStatusDto), dto));
            }
        }
        /// <summary>
        /// Converts the point value of a scoring action. Only the Two and Three members have cases,
        /// so any other ScoringPointsDto value, whatever its name, reaches the default branch and
        /// throws.
        /// </summary>
        private static ScoringPoints ToModel(ScoringPointsDto dto)
        {
            switch (dto)
            {
                case ScoringPointsDto.Two:
                    return ScoringPoints.Two;
                case ScoringPointsDto.Three:
                    return ScoringPoints.Three;
                default:
                    // As with the other DTO-to-model overloads, the exception names the contract
                    // enum and the raw value, and nothing is returned in that case.
                    throw new NotSupportedException(string.Format("Specified {0} value is not supported: {1}.", nameof(ScoringPointsDto), dto));
            }
        }
        #endregion
    }
}
