/*
 * Translates foul data between the rules engine's enums and the stats feed's DTO and foul-tracking
 * enums. ToActionSubtypes flattens grouped rule subtypes and sends each through ToActionSubtype,
 * and ToRuleSubtype maps the other way; both throw for any value they have no arm for.
 * ToModelNotation splits a flag-style notation into a base kind plus a Circled marker and rebuilds
 * it in the model enum. ToEjectionReason copies ejection reasons across by name and falls back to
 * None instead of throwing. The methods keep no state, so they can be called in any order and from
 * any thread.
 */
using System;
using System.Linq;
using QuadeTra.LiveStats.Basketball.Aggregators.Common.FoulTracking;
using QuadeTra.LiveStats.Basketball.DataContracts;
using QuadeTra.LiveStats.Basketball.Rulesets.Models.Actions;
using QuadeTra.LiveStats.Basketball.Rulesets.Rules.Actions.Fouls;
using EjectionReason = QuadeTra.LiveStats.Basketball.Aggregators.Common.FoulTracking.EjectionReason;

namespace QuadeTra.LiveStats.Basketball.Aggregators.Common.Extensions
{
    /// <summary>
    /// Stateless extension methods only; every conversion is a pure function of its argument, so
    /// results depend on nothing but the enum arms written here.
    /// </summary>
    public static class GameRulesetExtensions
    {
        /// <summary>
        /// Flattens the jagged array group by group, keeping order and duplicates, then converts
        /// each element. For example, [[Personal, Shooting], [Technical]] becomes [Personal,
        /// Shooting, Technical], and [[Personal], [Personal]] becomes [Personal, Personal]. An
        /// empty outer array, or one holding only empty groups, gives an empty array. A null outer
        /// array makes SelectMany throw ArgumentNullException. If any single subtype has no arm in
        /// ToActionSubtype, the whole call throws and no partial array is returned.
        /// </summary>
        public static ActionSubtypeDto[] ToActionSubtypes(this FoulSubtype[][] foulSubtypes)
        {
            // ToArray forces the whole sequence to be evaluated here. Any
            // ArgumentOutOfRangeException from an unmapped subtype therefore surfaces at this
            // call, not later when the caller enumerates the result.
            return foulSubtypes.SelectMany(x => x).Select(s => s.ToActionSubtype()).ToArray();
        }

        /// <summary>
        /// Maps a rules-engine foul subtype to the stats feed's subtype. A value without an arm
        /// throws ArgumentOutOfRangeException: the subtypes the feed has no counterpart for.
        /// Adding a member to FoulSubtype therefore needs a matching arm here
        /// and the reverse arm in ToRuleSubtype.
        /// </summary>
        public static ActionSubtypeDto ToActionSubtype(this FoulSubtype value)
        {
            // Almost every arm maps a value to the member with the same name on the other enum.
            // Names match but numeric values may not, so the enums must never be converted by
            // casting. Every arm here needs its mirror in ToRuleSubtype, or a value converted one
            // way will throw on the way back.
            switch (value)
            {
                case FoulSubtype.None:
                    return ActionSubtypeDto.None;
                case FoulSubtype.Offensive:
                    return ActionSubtypeDto.Offensive;
                case FoulSubtype.Shooting:
                    return ActionSubtypeDto.Shooting;
                case FoulSubtype.NonShooting:
                    return ActionSubtypeDto.NonShooting;
                case FoulSubtype.Technical:
                    return ActionSubtypeDto.Technical;
                case FoulSubtype.Unsportsmanlike:
                    return ActionSubtypeDto.Unsportsmanlike;
                case FoulSubtype.UnsportsmanlikeShooting:
                    return ActionSubtypeDto.UnsportsmanlikeShooting;
                case FoulSubtype.Disqualifying:
                    return ActionSubtypeDto.Disqualifying;
                case FoulSubtype.DisqualifyingShooting:
                    return ActionSubtypeDto.DisqualifyingShooting;
                case FoulSubtype.BenchTechnical:
                    return ActionSubtypeDto.BenchTechnical;
                case FoulSubtype.CoachTechnical:
                    return ActionSubtypeDto.CoachTechnical;
                case FoulSubtype.CoachDisqualifying:
                    return ActionSubtypeDto.CoachDisqualifying;
                case FoulSubtype.ClassATechnical:
                    return ActionSubtypeDto.ClassATechnical;
                case FoulSubtype.ClassACoachTechnical:
                    return ActionSubtypeDto.ClassACoachTechnical;
                case FoulSubtype.ClassABenchTechnical:
                    return ActionSubtypeDto.ClassABenchTechnical;
                case FoulSubtype.ClassBTechnical:
                    return ActionSubtypeDto.ClassBTechnical;
                case FoulSubtype.ClassBCoachTechnical:
                    return ActionSubtypeDto.ClassBCoachTechnical;
                case FoulSubtype.ClassBBenchTechnical:
                    return ActionSubtypeDto.ClassBBenchTechnical;
                case FoulSubtype.AdministrativeTechnical:
                    return ActionSubtypeDto.AdministrativeTechnical;
                case FoulSubtype.DoubleTechnical:
                    return ActionSubtypeDto.DoubleTechnical;
                case FoulSubtype.DoubleCoachTechnical:
                    return ActionSubtypeDto.DoubleCoachTechnical;
                case FoulSubtype.DoubleBenchTechnical:
                    return ActionSubtypeDto.DoubleBenchTechnical;
                case FoulSubtype.Flagrant2Technical:
                    return ActionSubtypeDto.Flagrant2Technical;
                case FoulSubtype.ContactDeadBallTechnical:
                    return ActionSubtypeDto.ContactDeadBallTechnical;
                case FoulSubtype.IndirectCoachTechnical:
                    return ActionSubtypeDto.IndirectCoachTechnical;
                case FoulSubtype.DirectCoachTechnical:
                    return ActionSubtypeDto.DirectCoachTechnical;
                case FoulSubtype.PlayerTechnical:
                    return ActionSubtypeDto.PlayerTechnical;
                case FoulSubtype.Personal:
                    return ActionSubtypeDto.Personal;
                case FoulSubtype.LooseBall:
                    return ActionSubtypeDto.LooseBall;
                // This is the only arm where the names differ. The rule-side Double becomes the
                // feed's DoublePersonal, and the arm in ToRuleSubtype reverses it. Renaming either
                // member means updating both arms.
                case FoulSubtype.Double:
                    return ActionSubtypeDto.DoublePersonal;
                case FoulSubtype.Flagrant:
                    return ActionSubtypeDto.Flagrant;
                case FoulSubtype.FlagrantShooting:
                    return ActionSubtypeDto.FlagrantShooting;
                case FoulSubtype.Flagrant1:
                    return ActionSubtypeDto.Flagrant1;
                case FoulSubtype.Flagrant2:
                    return ActionSubtypeDto.Flagrant2;
                case FoulSubtype.TechnicalLifting:
                    return ActionSubtypeDto.TechnicalLifting;
                case FoulSubtype.Intentional:
                    return ActionSubtypeDto.Intentional;
                case FoulSubtype.ThrowIn:
                    return ActionSubtypeDto.ThrowIn;
                case FoulSubtype.DelayHuddlesBenchTechnical:
                    return ActionSubtypeDto.DelayHuddlesBenchTechnical;
                case FoulSubtype.DelayCourtNotReadyBenchTechnical:
                    return ActionSubtypeDto.DelayCourtNotReadyBenchTechnical;
                case FoulSubtype.DelayBoundaryPlaneBenchTechnical:
                    return ActionSubtypeDto.DelayBoundaryPlaneBenchTechnical;
                case FoulSubtype.DelayInterferingWithBallBenchTechnical:
                    return ActionSubtypeDto.DelayInterferingWithBallBenchTechnical;
                case FoulSubtype.FakingBeingFouledBenchTechnical:
                    return ActionSubtypeDto.FakingBeingFouledBenchTechnical;
                case FoulSubtype.Fighting:
                    return ActionSubtypeDto.Fighting;
                case FoulSubtype.FightingActiveInvolvement:
                    return ActionSubtypeDto.FightingActiveInvolvement;
                case FoulSubtype.FightingLeavingBenchArea:
                    return ActionSubtypeDto.FightingLeavingBenchArea;
                case FoulSubtype.ExcessiveTimeoutTechnical:
                    return ActionSubtypeDto.ExcessiveTimeoutTechnical;
                case FoulSubtype.TooManyPlayersParticipatingTechnical:
                    return ActionSubtypeDto.TooManyPlayersParticipatingTechnical;
                case FoulSubtype.TechnicalCategory1:
                    return ActionSubtypeDto.TechnicalCategory1;
                case FoulSubtype.TechnicalCategory2:
                    return ActionSubtypeDto.TechnicalCategory2;
                case FoulSubtype.Disruptive:
                    return ActionSubtypeDto.Disruptive;
                case FoulSubtype.DisruptiveShooting:
                    return ActionSubtypeDto.DisruptiveShooting;
                case FoulSubtype.BenchTechnicalCategory1:
                    return ActionSubtypeDto.BenchTechnicalCategory1;
                case FoulSubtype.CoachTechnicalCategory1:
                    return ActionSubtypeDto.CoachTechnicalCategory1;
                // Besides enum members that have no arm, this also catches integers cast to
                // FoulSubtype that name no member at all. The exception carries the offending
                // value, so a log shows which subtype is missing.
                default:
                    throw new ArgumentOutOfRangeException(nameof(value), value, null);
            }
        }

        /// <summary>
        /// Inverse of ToActionSubtype. For each value that both switches cover, converting one way
        /// and then back returns the starting value. For example, DoublePersonal becomes Double
        /// here, and Double becomes DoublePersonal again in ToActionSubtype. A feed subtype with no
        /// arm throws rather than being guessed at, so a caller reading external data should expect
        /// ArgumentOutOfRangeException for subtypes the rules engine does not model.
        /// </summary>
        public static FoulSubtype ToRuleSubtype(this ActionSubtypeDto value)
        {
            // Each feed value must appear exactly once here. Any feed member added without an arm
            // falls to the default throw, even if the rules enum already has a member of the same
            // name.
            switch (value)
            {
                case ActionSubtypeDto.None:
                    return FoulSubtype.None;
                case ActionSubtypeDto.Offensive:
                    return FoulSubtype.Offensive;
                case ActionSubtypeDto.Shooting:
                    return FoulSubtype.Shooting;
                case ActionSubtypeDto.NonShooting:
                    return FoulSubtype.NonShooting;
                case ActionSubtypeDto.Technical:
                    return FoulSubtype.Technical;
                case ActionSubtypeDto.Unsportsmanlike:
                    return FoulSubtype.Unsportsmanlike;
                case ActionSubtypeDto.UnsportsmanlikeShooting:
                    return FoulSubtype.UnsportsmanlikeShooting;
                case ActionSubtypeDto.Disqualifying:
                    return FoulSubtype.Disqualifying;
                case ActionSubtypeDto.DisqualifyingShooting:
                    return FoulSubtype.DisqualifyingShooting;
                case ActionSubtypeDto.BenchTechnical:
                    return FoulSubtype.BenchTechnical;
                case ActionSubtypeDto.CoachTechnical:
                    return FoulSubtype.CoachTechnical;
                case ActionSubtypeDto.CoachDisqualifying:
                    return FoulSubtype.CoachDisqualifying;
                case ActionSubtypeDto.ClassATechnical:
                    return FoulSubtype.ClassATechnical;
                case ActionSubtypeDto.ClassACoachTechnical:
                    return FoulSubtype.ClassACoachTechnical;
                case ActionSubtypeDto.ClassABenchTechnical:
                    return FoulSubtype.ClassABenchTechnical;
                case ActionSubtypeDto.ClassBTechnical:
                    return FoulSubtype.ClassBTechnical;
                case ActionSubtypeDto.ClassBCoachTechnical:
                    return FoulSubtype.ClassBCoachTechnical;
                case ActionSubtypeDto.ClassBBenchTechnical:
                    return FoulSubtype.ClassBBenchTechnical;
                case ActionSubtypeDto.AdministrativeTechnical:
                    return FoulSubtype.AdministrativeTechnical;
                case ActionSubtypeDto.DoubleTechnical:
                    return FoulSubtype.DoubleTechnical;
                case ActionSubtypeDto.DoubleCoachTechnical:
                    return FoulSubtype.DoubleCoachTechnical;
                case ActionSubtypeDto.DoubleBenchTechnical:
                    return FoulSubtype.DoubleBenchTechnical;
                case ActionSubtypeDto.Flagrant2Technical:
                    return FoulSubtype.Flagrant2Technical;
                case ActionSubtypeDto.ContactDeadBallTechnical:
                    return FoulSubtype.ContactDeadBallTechnical;
                case ActionSubtypeDto.IndirectCoachTechnical:
                    return FoulSubtype.IndirectCoachTechnical;
                case ActionSubtypeDto.DirectCoachTechnical:
                    return FoulSubtype.DirectCoachTechnical;
                case ActionSubtypeDto.PlayerTechnical:
                    return FoulSubtype.PlayerTechnical;
                case ActionSubtypeDto.Personal:
                    return FoulSubtype.Personal;
                case ActionSubtypeDto.LooseBall:
                    return FoulSubtype.LooseBall;
                // Mirror of the Double to DoublePersonal arm in ToActionSubtype; keep the two in
                // step.
                case ActionSubtypeDto.DoublePersonal:
                    return FoulSubtype.Double;
                case ActionSubtypeDto.Flagrant:
                    return FoulSubtype.Flagrant;
                case ActionSubtypeDto.FlagrantShooting:
                    return FoulSubtype.FlagrantShooting;
                case ActionSubtypeDto.Flagrant1:
                    return FoulSubtype.Flagrant1;
                case ActionSubtypeDto.Flagrant2:
                    return FoulSubtype.Flagrant2;
                case ActionSubtypeDto.TechnicalLifting:
                    return FoulSubtype.TechnicalLifting;
                case ActionSubtypeDto.Intentional:
                    return FoulSubtype.Intentional;
                case ActionSubtypeDto.ThrowIn:
                    return FoulSubtype.ThrowIn;
                case ActionSubtypeDto.DelayHuddlesBenchTechnical:
                    return FoulSubtype.DelayHuddlesBenchTechnical;
                case ActionSubtypeDto.DelayCourtNotReadyBenchTechnical:
                    return FoulSubtype.DelayCourtNotReadyBenchTechnical;
                case ActionSubtypeDto.DelayBoundaryPlaneBenchTechnical:
                    return FoulSubtype.DelayBoundaryPlaneBenchTechnical;
                case ActionSubtypeDto.DelayInterferingWithBallBenchTechnical:
                    return FoulSubtype.DelayInterferingWithBallBenchTechnical;
                case ActionSubtypeDto.FakingBeingFouledBenchTechnical:
                    return FoulSubtype.FakingBeingFouledBenchTechnical;
                case ActionSubtypeDto.Fighting:
                    return FoulSubtype.Fighting;
                case ActionSubtypeDto.FightingActiveInvolvement:
                    return FoulSubtype.FightingActiveInvolvement;
                case ActionSubtypeDto.FightingLeavingBenchArea:
                    return FoulSubtype.FightingLeavingBenchArea;
                case ActionSubtypeDto.ExcessiveTimeoutTechnical:
                    return FoulSubtype.ExcessiveTimeoutTechnical;
                case ActionSubtypeDto.TooManyPlayersParticipatingTechnical:
                    return FoulSubtype.TooManyPlayersParticipatingTechnical;
                case ActionSubtypeDto.TechnicalCategory1:
                    return FoulSubtype.TechnicalCategory1;
                case ActionSubtypeDto.TechnicalCategory2:
                    return FoulSubtype.TechnicalCategory2;
                case ActionSubtypeDto.Disruptive:
                    return FoulSubtype.Disruptive;
                case ActionSubtypeDto.DisruptiveShooting:
                    return FoulSubtype.DisruptiveShooting;
                case ActionSubtypeDto.BenchTechnicalCategory1:
                    return FoulSubtype.BenchTechnicalCategory1;
                case ActionSubtypeDto.CoachTechnicalCategory1:
                    return FoulSubtype.CoachTechnicalCategory1;
                // As in ToActionSubtype, this rejects both members that have no arm and integers
                // that are not members. Callers get an exception, not FoulSubtype.None, so a
                // missing mapping is never mistaken for "no subtype".
                default:
                    throw new ArgumentOutOfRangeException(nameof(value), value, null);
            }
        }

        /// <summary>
        /// Treats FoulNotation as a flags value in which Circled is a modifier on top of a single
        /// base notation. The base is mapped on its own, and Circled is then ORed back onto the
        /// model value. For example, Technical | Circled first matches Technical, and the result is
        /// FoulNotationType.Technical | FoulNotationType.Circled. Plain Personal gives just
        /// FoulNotationType.Personal.
        /// </summary>
        public static FoulNotationType ToModelNotation(this FoulNotation notation)
        {
            // Clearing Circled first lets the same arms serve both circled and uncircled
            // notations; without the mask, Personal | Circled would match no arm. Any other
            // combination of base flags, such as Personal | Technical, matches no arm either and
            // becomes Unknown. The bare Circled flag, with no base, also becomes Unknown.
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

            // The check tests the original argument, not the masked value, so the circled marker
            // survives the mapping even when the base was Unknown. In that case the result is
            // Unknown | Circled.
            if ((notation & FoulNotation.Circled) == FoulNotation.Circled)
            {
                // This relies on FoulNotationType being combinable with |. Circled is added
                // alongside the base kind and does not replace it, so callers must test it as a
                // flag rather than compare the result for equality with a single member.
                result |= FoulNotationType.Circled;
            }

            return result;
        }

        /// <summary>
        /// Maps the rules-engine ejection reason to the foul-tracking enum of the same name. The
        /// unqualified EjectionReason here refers to the foul-tracking type through the using
        /// alias, so the rules type has to be written out in full. Every arm pairs members with the
        /// same name.
        /// </summary>
        public static EjectionReason ToEjectionReason(this Rulesets.Rules.Actions.Fouls.EjectionReason value)
        {
            // Unlike the subtype mappers, an unmatched value does not throw; it returns None. A
            // rules reason with no arm, or an integer that names no member, therefore looks
            // exactly like a genuine None. A new rules reason needs an arm here, or it will be
            // reported as None without any error.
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
