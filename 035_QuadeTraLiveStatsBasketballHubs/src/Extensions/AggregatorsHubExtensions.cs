/*
 * Converts the foul-tracking EjectionReason enum into the hub EjectionType enum so ejection state
 * from the aggregators can be exposed through the hub layer. Each member maps to the EjectionType
 * member of the same name.
 */
using System;
using QuadeTra.LiveStats.Basketball.Aggregators.Common.FoulTracking;
using QuadeTra.LiveStats.Basketball.Hubs.Match;

namespace QuadeTra.LiveStats.Basketball.Hubs.Extensions
{
    public static class AggregatorsHubExtensions
    {
        /// <summary>
        /// Called as an extension, for example EjectionReason.FlagrantTwo.ToHubEjectionReason()
        /// returns EjectionType.FlagrantTwo; a new EjectionReason member added without a matching
        /// case compiles but throws at runtime.
        /// </summary>
        public static EjectionType ToHubEjectionReason(this EjectionReason value)
        {
            switch (value)
            {
                case EjectionReason.None:
                    return EjectionType.None;
                case EjectionReason.Disqualified:
                    return EjectionType.Disqualified;
                case EjectionReason.MaxFoulCount:
                    return EjectionType.MaxFoulCount;
                case EjectionReason.UnsportsmanlikeMaxCount:
                    return EjectionType.UnsportsmanlikeMaxCount;
                case EjectionReason.TwoPlayerTechnical:
                    return EjectionType.TwoPlayerTechnical;
                case EjectionReason.OneAAndTwoBRule:
                    return EjectionType.OneAAndTwoBRule;
                case EjectionReason.ThreeBRule:
                    return EjectionType.ThreeBRule;
                case EjectionReason.TwoARule:
                    return EjectionType.TwoARule;
                case EjectionReason.FlagrantTwo:
                    return EjectionType.FlagrantTwo;
                case EjectionReason.TechnicalMaxCount:
                    return EjectionType.TechnicalMaxCount;
                case EjectionReason.OneTechnicalAndOneUnsportsmanlike:
                    return EjectionType.OneTechnicalAndOneUnsportsmanlike;
                case EjectionReason.Fighting:
                    return EjectionType.Fighting;
                case EjectionReason.BenchTechnicalMaxCount:
                    return EjectionType.BenchTechnicalMaxCount;
                case EjectionReason.CoachTechnicalMaxCount:
                    return EjectionType.CoachTechnicalMaxCount;
                case EjectionReason.TwoBOneCRule:
                    return EjectionType.TwoBOneCRule;
                case EjectionReason.PlayerAsCoachDisqualification:
                    return EjectionType.PlayerAsCoachDisqualification;
                case EjectionReason.TechnicalCategory1MaxCount:
                    return EjectionType.TechnicalCategory1MaxCount;
                case EjectionReason.FlagrantMaxCount:
                    return EjectionType.FlagrantMaxCount;
                case EjectionReason.OneTechnicalCategory1AndOneFlagrant:
                    return EjectionType.OneTechnicalCategory1AndOneFlagrant;
                case EjectionReason.FlagrantAndTechnical:
                    return EjectionType.FlagrantAndTechnical;
            }

            // Any unmatched value, including an undefined integer cast to EjectionReason, ends
            // here; the exception records only the parameter name, not the offending value.
            throw new ArgumentOutOfRangeException("value");
        }
    }
}
