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
        /// Each mapper below converts a ruleset enum to its event contract enum one case at a time
        /// and throws on any unlisted value, so a new enum member needs a case here before it can
        /// reach an event.
        /// </summary>
        public static LocationDto ToEventLocation(this Location value)
        {
            switch (value)
            {
                case Location.Home:
                    return LocationDto.Home;
                case Location.Team:
                    return LocationDto.Team;
                case Location.Away:
                    return LocationDto.Away;
                default:
                    throw new ArgumentOutOfRangeException(nameof(value), value, null);
            }
        }

        public static TeamMemberTypeDto ToEventTeamMemberType(this TeamMemberType value)
        {
            switch (value)
            {
                case TeamMemberType.Player:
                    return TeamMemberTypeDto.Player;
                case TeamMemberType.Coach:
                    return TeamMemberTypeDto.Coach;
                case TeamMemberType.AssistantCoach:
                    return TeamMemberTypeDto.AssistantCoach;
                case TeamMemberType.TeamOfficialOther:
                    return TeamMemberTypeDto.TeamOfficialOther;
                default:
                    throw new ArgumentOutOfRangeException(nameof(value), value, null);
            }
        }

        /// <summary>
        /// Not all names match one to one: Scorer and AssistantScorer become StatisticianScorer1
        /// and StatisticianScorer2, and Timer, AssistantTimer and ShotClockOperator become
        /// Statistician values, while OfficialScorer and OfficialTimer keep their own names.
        /// </summary>
        public static OfficialTypeDto ToEventOfficialType(this OfficialType value)
        {
            switch (value)
            {
                case OfficialType.Unknown:
                    return OfficialTypeDto.Unknown;
                case OfficialType.Referee:
                    return OfficialTypeDto.Referee;
                case OfficialType.TableOfficialOther:
                    return OfficialTypeDto.TableOfficialOther;
                case OfficialType.Scorer:
                    return OfficialTypeDto.StatisticianScorer1;
                case OfficialType.AssistantScorer:
                    return OfficialTypeDto.StatisticianScorer2;
                case OfficialType.Timer:
                    return OfficialTypeDto.StatisticianTimekeeper;
                case OfficialType.AssistantTimer:
                    return OfficialTypeDto.StatisticianAssistantTimekeeper;
                case OfficialType.ShotClockOperator:
                    return OfficialTypeDto.StatisticianShotClockOperator;
                case OfficialType.OfficialScorer:
                    return OfficialTypeDto.OfficialScorer;
                case OfficialType.OfficialTimer:
                    return OfficialTypeDto.OfficialTimer;
                default:
                    throw new ArgumentOutOfRangeException(nameof(value), value, null);
            }
        }

        public static TimeoutCountingStyleDto ToEventTimeoutCountingStyle(this TimeoutCountingStyle value)
        {
            switch (value)
            {
                case TimeoutCountingStyle.Period:
                    return TimeoutCountingStyleDto.Period;
                case TimeoutCountingStyle.Halves:
                    return TimeoutCountingStyleDto.Halves;
                case TimeoutCountingStyle.Game:
                    return TimeoutCountingStyleDto.Game;
                default:
                    throw new ArgumentOutOfRangeException(nameof(value), value, null);
            }
        }

        public static PossessionHandlingDto ToEventPossessionHandling(this PossessionHandling value)
        {
            switch (value)
            {
                case PossessionHandling.JumpBallToStart:
                    return PossessionHandlingDto.JumpBallToStart;
                case PossessionHandling.AlternatingPossession:
                    return PossessionHandlingDto.AlternatingPossession;
                case PossessionHandling.NoPossessionArrow:
                    return PossessionHandlingDto.NoPossessionArrow;
                default:
                    throw new ArgumentOutOfRangeException(nameof(value), value, null);
            }
        }

        /// <summary>
        /// Keeps the order of the configured court types; an empty configuration gives an empty
        /// array, and an unmapped court type throws for the whole call.
        /// </summary>
        public static CourtTypeDto[] ToEventAvailableCourtTypes(this GameRules value)
        {
            return value.Configuration.AvailableCourtTypes.Select(x => x.ToEventCourtType()).ToArray();
        }

        public static CourtTypeDto ToEventCourtType(this CourtType value)
        {
            switch (value)
            {
                case CourtType.FullCourt:
                    return CourtTypeDto.FullCourt;
                case CourtType.HalfCourt:
                    return CourtTypeDto.HalfCourt;
                case CourtType.ThreePointPlayAreaOnly:
                    return CourtTypeDto.ThreePointPlayAreaOnly;
                default:
                    throw new ArgumentOutOfRangeException(nameof(value), value, null);
            }
        }
    }
}
