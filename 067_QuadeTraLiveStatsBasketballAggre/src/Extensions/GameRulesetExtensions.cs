using System;
using System.Linq;
using QuadeTra.LiveStats.Basketball.Aggregators.Common.FoulTracking;
using QuadeTra.LiveStats.Basketball.DataContracts;
using QuadeTra.LiveStats.Basketball.Rulesets.Models.Actions;
using QuadeTra.LiveStats.Basketball.Rulesets.Rules.Actions.Fouls;
using EjectionReason = QuadeTra.LiveStats.Basketball.Aggregators.Common.FoulTracking.EjectionReason;

namespace QuadeTra.LiveStats.Basketball.Aggregators.Common.Extensions
{
    public static class GameRulesetExtensions
    {
        /// <summary>
        /// Flattens the nested groups into one array in order: each inner array's items in turn,
        /// outer order kept. Duplicates are kept, and empty inner arrays add nothing, so { {A, B},
        /// {}, {C} } gives three subtypes. A null outer or inner array throws from LINQ, and one
        /// unmapped subtype makes the whole call throw.
        /// </summary>
        public static ActionSubtypeDto[] ToActionSubtypes(this FoulSubtype[][] foulSubtypes)
        {
            return foulSubtypes.SelectMany(x => x).Select(s => s.ToActionSubtype()).ToArray();
        }

        /// <summary>
        /// Maps a rules-engine foul subtype to the stats feed's subtype of the same name. A value
        /// with no namesake throws ArgumentOutOfRangeException, so a member added to FoulSubtype
        /// needs its namesake in ActionSubtypeDto (or an arm here and the reverse in ToRuleSubtype).
        /// </summary>
        public static ActionSubtypeDto ToActionSubtype(this FoulSubtype value)
        {
            // The feed names every foul subtype as the rules engine does, except Double, which the
            // feed calls DoublePersonal.
            if (value == FoulSubtype.Double)
                return ActionSubtypeDto.DoublePersonal;

            if (Enum.IsDefined(value) && Enum.TryParse(value.ToString(), out ActionSubtypeDto result))
                return result;

            throw new ArgumentOutOfRangeException(nameof(value), value, null);
        }

        /// <summary>
        /// This is the exact inverse of ToActionSubtype, so a value converted one way and then back
        /// returns unchanged.
        /// </summary>
        public static FoulSubtype ToRuleSubtype(this ActionSubtypeDto value)
        {
            if (value == ActionSubtypeDto.DoublePersonal)
                return FoulSubtype.Double;

            // A feed subtype that is not a foul, or a foul subtype with no rules-engine
            // counterpart, throws.
            if (Enum.IsDefined(value) && Enum.TryParse(value.ToString(), out FoulSubtype result))
                return result;

            throw new ArgumentOutOfRangeException(nameof(value), value, null);
        }

        public static FoulNotationType ToModelNotation(this FoulNotation notation)
        {
            // Circled is a modifier bit, not a category of its own, so it is masked off before
            // matching: a value like Technical | Circled must land on the Technical arm, not the
            // discard. Any other combination of bits, or a value with no category bit, maps to
            // Unknown.
            var result = (notation & ~FoulNotation.Circled) switch
            {
                FoulNotation.Personal => FoulNotationType.Personal,
                FoulNotation.Technical => FoulNotationType.Technical,
                FoulNotation.Unsportsmanlike => FoulNotationType.Unsportsmanlike,
                FoulNotation.Disqualifying => FoulNotationType.Disqualifying,
                FoulNotation.Bench => FoulNotationType.Bench,
                FoulNotation.Coach => FoulNotationType.Coach,
                FoulNotation.GameDisqualification => FoulNotationType.GameDisqualification,
                FoulNotation.FightingDisqualification => FoulNotationType.Fighting,
                FoulNotation.Disruptive => FoulNotationType.Disruptive,
                FoulNotation.Flagrant => FoulNotationType.Flagrant,
                FoulNotation.BenchDisqualifying => FoulNotationType.BenchDisqualifying,
                _ => FoulNotationType.Unknown,
            };

            // The circled bit is carried over after the category is chosen, so a circled foul
            // keeps its category and gains the flag. For example, Personal | Circled becomes
            // FoulNotationType.Personal | FoulNotationType.Circled, and a bare Circled becomes
            // Unknown | Circled. This relies on FoulNotationType being usable as a bit set
            // alongside its category values.
            if ((notation & FoulNotation.Circled) == FoulNotation.Circled)
            {
                result |= FoulNotationType.Circled;
            }

            return result;
        }

        /// <summary>
        /// The fully qualified parameter type is needed because EjectionReason is aliased at the
        /// top of the file to the FoulTracking enum, which is the return type. Both enums share the
        /// same member names, so each arm maps a reason to its namesake.
        /// </summary>
        public static EjectionReason ToEjectionReason(this Rulesets.Rules.Actions.Fouls.EjectionReason value)
        {
            // Unlike the foul subtype mappings, this one never throws: any rules-engine reason
            // without an arm here is reported as None, which reads the same as a player who was
            // not ejected. A reason added to the rules engine must get an arm here, or its
            // ejections show up as None in the stats.
            return value switch
           {
               Rulesets.Rules.Actions.Fouls.EjectionReason.None => EjectionReason.None,
               Rulesets.Rules.Actions.Fouls.EjectionReason.Disqualified => EjectionReason.Disqualified,
               Rulesets.Rules.Actions.Fouls.EjectionReason.MaxFoulCount => EjectionReason.MaxFoulCount,
               Rulesets.Rules.Actions.Fouls.EjectionReason.UnsportsmanlikeMaxCount => EjectionReason.UnsportsmanlikeMaxCount,
               Rulesets.Rules.Actions.Fouls.EjectionReason.TwoPlayerTechnical => EjectionReason.TwoPlayerTechnical,
               Rulesets.Rules.Actions.Fouls.EjectionReason.OneAAndTwoBRule => EjectionReason.OneAAndTwoBRule,
               Rulesets.Rules.Actions.Fouls.EjectionReason.ThreeBRule => EjectionReason.ThreeBRule,
               Rulesets.Rules.Actions.Fouls.EjectionReason.TwoARule => EjectionReason.TwoARule,
               Rulesets.Rules.Actions.Fouls.EjectionReason.FlagrantTwo => EjectionReason.FlagrantTwo,
               Rulesets.Rules.Actions.Fouls.EjectionReason.TechnicalMaxCount => EjectionReason.TechnicalMaxCount,
               Rulesets.Rules.Actions.Fouls.EjectionReason.OneTechnicalAndOneUnsportsmanlike => EjectionReason.OneTechnicalAndOneUnsportsmanlike,
               Rulesets.Rules.Actions.Fouls.EjectionReason.Fighting => EjectionReason.Fighting,
               Rulesets.Rules.Actions.Fouls.EjectionReason.BenchTechnicalMaxCount => EjectionReason.BenchTechnicalMaxCount,
               Rulesets.Rules.Actions.Fouls.EjectionReason.CoachTechnicalMaxCount => EjectionReason.CoachTechnicalMaxCount,
               Rulesets.Rules.Actions.Fouls.EjectionReason.TwoBOneCRule => EjectionReason.TwoBOneCRule,
               Rulesets.Rules.Actions.Fouls.EjectionReason.PlayerAsCoachDisqualification => EjectionReason.PlayerAsCoachDisqualification,
               Rulesets.Rules.Actions.Fouls.EjectionReason.TechnicalCategory1MaxCount => EjectionReason.TechnicalCategory1MaxCount,
               Rulesets.Rules.Actions.Fouls.EjectionReason.FlagrantMaxCount => EjectionReason.FlagrantMaxCount,
               Rulesets.Rules.Actions.Fouls.EjectionReason.OneTechnicalCategory1AndOneFlagrant => EjectionReason.OneTechnicalCategory1AndOneFlagrant,
               Rulesets.Rules.Actions.Fouls.EjectionReason.FlagrantAndTechnical => EjectionReason.FlagrantAndTechnical,
               _ => EjectionReason.None
           };
        }
    }
}
