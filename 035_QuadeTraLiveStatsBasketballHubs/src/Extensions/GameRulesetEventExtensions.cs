/*
 * Translates ruleset model enums into the DataContracts DTO enums used in events. Every method is
 * a switch from a ruleset value to the DTO member of the same name, throwing
 * ArgumentOutOfRangeException for anything not listed, so the two enum sets must be kept in step.
 * ToEventAvailableCourtTypes builds on ToEventCourtType to convert a whole list, and
 * GameRulesetExtensions.SetRules also uses ToEventTimeoutCountingStyle when it fills a setup view
 * model.
 */
using System;
using System.Linq;
using QuadeTra.LiveStats.Basketball.DataContracts;
using QuadeTra.LiveStats.Basketball.DataContracts.Events;
using QuadeTra.LiveStats.Basketball.Rulesets.Models.Actions;
using QuadeTra.LiveStats.Basketball.Rulesets.Models.Games;
using QuadeTra.LiveStats.Basketball.Rulesets.Models.Setups;
using QuadeTra.LiveStats.Basketball.Rulesets.Rules.Games;

namespace QuadeTra.LiveStats.Basketball.Hubs.Extensions
{
    public static class GameRulesetEventExtensions
    {
        /// <summary>
        /// Undefined is a real member that maps to LocationDto.Undefined and is not treated as an
        /// error; only values outside the three listed throw.
        /// </summary>
        public static LocationDto ToEventLocation(this Location value)
        {
            switch (value)
            {
                case Location.Undefined:
                    return LocationDto.Undefined;
                case Location.Left:
                    return LocationDto.Left;
                case Location.Right:
                    return LocationDto.Right;
                default:
                    throw new ArgumentOutOfRangeException(nameof(value), value, null);
            }
        }

        /// <summary>
        /// Only staff kinds are mapped: PlayerAsCoach, Coach, AssistantCoach and
        /// AccompanyingDelegationMember. Any other TeamMemberType throws.
        /// </summary>
        public static TeamMemberTypeDto ToEventTeamMemberType(this TeamMemberType value)
        {
            switch (value)
            {
                case TeamMemberType.PlayerAsCoach:
                    return TeamMemberTypeDto.PlayerAsCoach;
                case TeamMemberType.Coach:
                    return TeamMemberTypeDto.Coach;
                case TeamMemberType.AssistantCoach:
                    return TeamMemberTypeDto.AssistantCoach;
                case TeamMemberType.AccompanyingDelegationMember:
                    return TeamMemberTypeDto.AccompanyingDelegationMember;
                default:
                    throw new ArgumentOutOfRangeException(nameof(value), value, null);
            }
        }

        /// <summary>
        /// Covers ten official roles. Umpire and the numbered Umpire1 and Umpire2 are distinct
        /// members, and each maps to its own DTO value.
        /// </summary>
        public static OfficialTypeDto ToEventOfficialType(this OfficialType value)
        {
            switch (value)
            {
                case OfficialType.Umpire:
                    return OfficialTypeDto.Umpire;
                case OfficialType.Referee:
                    return OfficialTypeDto.Referee;
                case OfficialType.Commissioner:
                    return OfficialTypeDto.Commissioner;
                case OfficialType.Scorekeeper:
                    return OfficialTypeDto.Scorekeeper;
                case OfficialType.AsstScorekeeper:
                    return OfficialTypeDto.AsstScorekeeper;
                case OfficialType.Timekeeper:
                    return OfficialTypeDto.Timekeeper;
                case OfficialType.TechnicalDelegate:
                    return OfficialTypeDto.TechnicalDelegate;
                case OfficialType.ShotClockOperator:
                    return OfficialTypeDto.ShotClockOperator;
                case OfficialType.Umpire1:
                    return OfficialTypeDto.Umpire1;
                case OfficialType.Umpire2:
                    return OfficialTypeDto.Umpire2;
                default:
                    throw new ArgumentOutOfRangeException(nameof(value), value, null);
            }
        }

        /// <summary>
        /// Unlimited passes through as its own DTO value rather than being expressed as a count.
        /// </summary>
        public static TimeoutCountingStyleDto ToEventTimeoutCountingStyle(this TimeoutCountingStyle value)
        {
            switch (value)
            {
                case TimeoutCountingStyle.Period:
                    return TimeoutCountingStyleDto.Period;
                case TimeoutCountingStyle.Half:
                    return TimeoutCountingStyleDto.Half;
                case TimeoutCountingStyle.Unlimited:
                    return TimeoutCountingStyleDto.Unlimited;
                default:
                    throw new ArgumentOutOfRangeException(nameof(value), value, null);
            }
        }

        /// <summary>
        /// Here PossessionHandling is the ruleset enum from Rulesets.Models.Games, not the command
        /// enum that GameRulesetCommandExtensions aliases to that name.
        /// </summary>
        public static PossessionHandlingDto ToEventPossessionHandling(this PossessionHandling value)
        {
            switch (value)
            {
                case PossessionHandling.Fiba:
                    return PossessionHandlingDto.Fiba;
                case PossessionHandling.Meltania:
                    return PossessionHandlingDto.Meltania;
                case PossessionHandling.None:
                    return PossessionHandlingDto.None;
                default:
                    throw new ArgumentOutOfRangeException(nameof(value), value, null);
            }
        }

        /// <summary>
        /// Converts every court type the ruleset configuration allows and keeps their order.
        /// ToArray runs the projection at once, so an unmapped court type throws here rather than
        /// when the result is later read. An empty list gives an empty array.
        /// </summary>
        public static CourtTypeDto[] ToEventAvailableCourtTypes(this GameRules value)
        {
            return value.Configuration.AvailableCourtTypes.Select(x => x.ToEventCourtType()).ToArray();
        }

        /// <summary>
        /// Altavan3PtLineExtended is a separate court type from AltavanDefault and keeps its own
        /// DTO value.
        /// </summary>
        public static CourtTypeDto ToEventCourtType(this CourtType value)
        {
            switch (value)
            {
                case CourtType.FibaDefault:
                    return CourtTypeDto.FibaDefault;
                case CourtType.AltavanDefault:
                    return CourtTypeDto.AltavanDefault;
                case CourtType.Altavan3PtLineExtended:
                    return CourtTypeDto.Altavan3PtLineExtended;
                default:
                    throw new ArgumentOutOfRangeException(nameof(value), value, null);
            }
        }
    }
}
