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
        /// Maps a rules-engine foul subtype to the stats feed's subtype. Every FoulSubtype value
        /// must have an arm, because any value without one throws ArgumentOutOfRangeException.
        /// Adding a member to FoulSubtype therefore needs a matching arm here and the reverse arm
        /// in ToRuleSubtype.
        /// </summary>
        public static ActionSubtypeDto ToActionSubtype(this FoulSubtype value)
        {
            switch (value)
            {
                // The names differ from here on only in form, for example FoulPersonalForearm maps
                // to FoulPersonal_ForeArm. Match each pair by meaning, not by spelling.
                case FoulSubtype.PersonalFouls:
                    return ActionSubtypeDto.FoulPersonal_Personal;
                case FoulSubtype.FoulPersonalReverse:
                    return ActionSubtypeDto.FoulPersonal_Reverse;
                case FoulSubtype.FoulPersonalGeneral:
                    return ActionSubtypeDto.FoulPersonal_General;
                case FoulSubtype.FoulPersonalBlocking:
                    return ActionSubtypeDto.FoulPersonal_Blocking;
                case FoulSubtype.FoulPersonalChargingTakeOver:
                    return ActionSubtypeDto.FoulPersonal_ChargingTakeOver;
                case FoulSubtype.FoulPersonalChargingDoubleTeam:
                    return ActionSubtypeDto.FoulPersonal_ChargingDoubleTeam;
                case FoulSubtype.FoulPersonalAndOne:
                    return ActionSubtypeDto.FoulPersonal_AndOne;
                case FoulSubtype.FoulPersonalIntentionalPaddling:
                    return ActionSubtypeDto.FoulPersonal_IntentionalPaddling;
                case FoulSubtype.FoulPersonalFigure:
                    return ActionSubtypeDto.FoulPersonal_Figure;
                case FoulSubtype.FoulPersonalChargingDefense:
                    return ActionSubtypeDto.FoulPersonal_ChargingDefense;
                case FoulSubtype.FoulPersonalGrabAndRake:
                    return ActionSubtypeDto.FoulPersonal_GrabAndRake;
                case FoulSubtype.FoulPersonalForearm:
                    return ActionSubtypeDto.FoulPersonal_ForeArm;
                case FoulSubtype.FoulPersonalHandchecking:
                    return ActionSubtypeDto.FoulPersonal_HandChecking;
                case FoulSubtype.FoulPersonalPerimeter:
                    return ActionSubtypeDto.FoulPersonal_Perimeter;
                case FoulSubtype.FoulPersonalT:
                    return ActionSubtypeDto.FoulPersonal_T;
                case FoulSubtype.FoulPersonalSpecialShootingFoul:
                    return ActionSubtypeDto.FoulPersonal_SpecialShooting;
                case FoulSubtype.FoulPersonalLast2Minutes:
                    return ActionSubtypeDto.FoulPersonal_Last2Minutes;
                // The rules engine's FoulMalicious group maps into the feed's FoulPersonal group,
                // so these fouls appear as personal fouls in the stats.
                case FoulSubtype.FoulMaliciousPersonal:
                    return ActionSubtypeDto.FoulPersonal_Malicious;
                case FoulSubtype.FoulMaliciousFlagrantType1:
                    return ActionSubtypeDto.FoulPersonal_FlagrantType1;
                case FoulSubtype.FoulMaliciousFlagrantType2:
                    return ActionSubtypeDto.FoulPersonal_FlagrantType2;
                case FoulSubtype.FoulMaliciousExcessiveUseOfForce:
                    return ActionSubtypeDto.FoulPersonal_ExcessiveUseOfForce;
                case FoulSubtype.FoulMaliciousFighting:
                    return ActionSubtypeDto.FoulPersonal_Fighting;
                case FoulSubtype.FoulMaliciousTechnicalFlagrant:
                    return ActionSubtypeDto.FoulPersonal_TechnicalFlagrant;
                case FoulSubtype.TechnicalFoulGeneral:
                    return ActionSubtypeDto.TechnicalFoul_General;
                case FoulSubtype.TechnicalFoulUnsportsmanlikeConduct:
                    return ActionSubtypeDto.TechnicalFoul_UnsportsmanlikeConduct;
                case FoulSubtype.TechnicalFoulDisruptiveConduct:
                    return ActionSubtypeDto.TechnicalFoul_DisruptiveConduct;
                case FoulSubtype.TechnicalFoulGeneralCheating:
                    return ActionSubtypeDto.TechnicalFoul_General_Cheating;
                case FoulSubtype.TechnicalFoulGeneralDelayOfGame:
                    return ActionSubtypeDto.TechnicalFoul_General_DelayOfGame;
                case FoulSubtype.TechnicalFoulGeneralDoubleTechnical:
                    return ActionSubtypeDto.TechnicalFoul_General_DoubleTechnical;
                case FoulSubtype.TechnicalFoulGeneralIdentifying:
                    return ActionSubtypeDto.TechnicalFoul_General_Identifying;
                case FoulSubtype.TechnicalFoulGeneralImproperGuarding:
                    return ActionSubtypeDto.TechnicalFoul_General_ImproperGuarding;
                case FoulSubtype.TechnicalFoulGeneralScreenSetting:
                    return ActionSubtypeDto.TechnicalFoul_General_ScreenSetting;
                case FoulSubtype.TechnicalFoulGeneralUnsportsmanlikeDoubleTechnical:
                    return ActionSubtypeDto.TechnicalFoul_General_UnsportsmanlikeDoubleTechnical;
                case FoulSubtype.TechnicalFoulGeneralDisruptive:
                    return ActionSubtypeDto.TechnicalFoul_General_Disruptive;
                case FoulSubtype.TechnicalFoulGeneralAuxiliary:
                    return ActionSubtypeDto.TechnicalFoul_General_Auxiliary;
                // The rules engine's TechnicalFoulFlagrant group maps into the feed's
                // TechnicalFoul group without a Flagrant segment in the name.
                case FoulSubtype.TechnicalFoulFlagrantFlagrantType1:
                    return ActionSubtypeDto.TechnicalFoul_FlagrantType1;
                case FoulSubtype.TechnicalFoulFlagrantFlagrantType2:
                    return ActionSubtypeDto.TechnicalFoul_FlagrantType2;
                case FoulSubtype.TechnicalFoulFlagrantFighting:
                    return ActionSubtypeDto.TechnicalFoul_Fighting;
                case FoulSubtype.TechnicalFoulFlagrantFightingBench:
                    return ActionSubtypeDto.TechnicalFoul_FightingBench;
                case FoulSubtype.TechnicalFoulFlagrantPushing:
                    return ActionSubtypeDto.TechnicalFoul_Pushing;
                case FoulSubtype.TechnicalFoulFlagrantExcessiveUseOfForce:
                    return ActionSubtypeDto.TechnicalFoul_ExcessiveUseOfForce;
                case FoulSubtype.TechnicalFoulFlagrantFightingsPunching:
                    return ActionSubtypeDto.TechnicalFoul_FightingsPunching;
                case FoulSubtype.TechnicalFoulFlagrantThrowingElbowPunching:
                    return ActionSubtypeDto.TechnicalFoul_ThrowingElbowPunching;
                case FoulSubtype.TechnicalFoulFlagrantSwinging:
                    return ActionSubtypeDto.TechnicalFoul_Swinging;
                case FoulSubtype.TechnicalFoulFlagrantFlagrantContact:
                    return ActionSubtypeDto.TechnicalFoul_FlagrantContact;
                case FoulSubtype.TechnicalFoulFlagrantBrawling:
                    return ActionSubtypeDto.TechnicalFoul_Brawling;
                // The three official assessments are the only subtypes that go to the
                // TechnicalFoulOfficial group.
                case FoulSubtype.TechnicalFoulOfficialTimeOutAssessment:
                    return ActionSubtypeDto.TechnicalFoulOfficial_TimeOutAssessment;
                case FoulSubtype.TechnicalFoulOfficialTeamControlAssessment:
                    return ActionSubtypeDto.TechnicalFoulOfficial_TeamControlAssessment;
                case FoulSubtype.TechnicalFoulOfficialProlongedConversation:
                    return ActionSubtypeDto.TechnicalFoulOfficial_ProlongedConversation;
                case FoulSubtype.TechnicalFoulUnsportsmanlike:
                    return ActionSubtypeDto.TechnicalFoul_Unsportsmanlike;
                case FoulSubtype.TechnicalFoulUnsportsmanlikeConductFoul:
                    return ActionSubtypeDto.TechnicalFoul_UnsportsmanlikeConductFoul;
                case FoulSubtype.TechnicalFoulUnsportsmanlikeConductFlagrant:
                    return ActionSubtypeDto.TechnicalFoul_UnsportsmanlikeConductFlagrant;
                case FoulSubtype.TechnicalFoulDisqualifying:
                    return ActionSubtypeDto.TechnicalFoul_Disqualifying;
                // Nothing is silently mapped to a default, so an unmapped subtype fails at the
                // point of conversion rather than being recorded as some other foul.
                default:
                    throw new ArgumentOutOfRangeException(nameof(value), value, null);
            }
        }

        /// <summary>
        /// This is the exact inverse of ToActionSubtype, so a value converted one way and then back
        /// returns unchanged. The two switches must be edited together: an arm added to only one
        /// side makes the round trip throw for that value.
        /// </summary>
        public static FoulSubtype ToRuleSubtype(this ActionSubtypeDto value)
        {
            switch (value)
            {
                case ActionSubtypeDto.FoulPersonal_Personal:
                    return FoulSubtype.PersonalFouls;
                case ActionSubtypeDto.FoulPersonal_Reverse:
                    return FoulSubtype.FoulPersonalReverse;
                case ActionSubtypeDto.FoulPersonal_General:
                    return FoulSubtype.FoulPersonalGeneral;
                case ActionSubtypeDto.FoulPersonal_Blocking:
                    return FoulSubtype.FoulPersonalBlocking;
                case ActionSubtypeDto.FoulPersonal_ChargingTakeOver:
                    return FoulSubtype.FoulPersonalChargingTakeOver;
                case ActionSubtypeDto.FoulPersonal_ChargingDoubleTeam:
                    return FoulSubtype.FoulPersonalChargingDoubleTeam;
                case ActionSubtypeDto.FoulPersonal_AndOne:
                    return FoulSubtype.FoulPersonalAndOne;
                case ActionSubtypeDto.FoulPersonal_IntentionalPaddling:
                    return FoulSubtype.FoulPersonalIntentionalPaddling;
                case ActionSubtypeDto.FoulPersonal_Figure:
                    return FoulSubtype.FoulPersonalFigure;
                case ActionSubtypeDto.FoulPersonal_ChargingDefense:
                    return FoulSubtype.FoulPersonalChargingDefense;
                case ActionSubtypeDto.FoulPersonal_GrabAndRake:
                    return FoulSubtype.FoulPersonalGrabAndRake;
                case ActionSubtypeDto.FoulPersonal_ForeArm:
                    return FoulSubtype.FoulPersonalForearm;
                case ActionSubtypeDto.FoulPersonal_HandChecking:
                    return FoulSubtype.FoulPersonalHandchecking;
                case ActionSubtypeDto.FoulPersonal_Perimeter:
                    return FoulSubtype.FoulPersonalPerimeter;
                case ActionSubtypeDto.FoulPersonal_T:
                    return FoulSubtype.FoulPersonalT;
                case ActionSubtypeDto.FoulPersonal_SpecialShooting:
                    return FoulSubtype.FoulPersonalSpecialShootingFoul;
                case ActionSubtypeDto.FoulPersonal_Last2Minutes:
                    return FoulSubtype.FoulPersonalLast2Minutes;
                case ActionSubtypeDto.FoulPersonal_Malicious:
                    return FoulSubtype.FoulMaliciousPersonal;
                case ActionSubtypeDto.FoulPersonal_FlagrantType1:
                    return FoulSubtype.FoulMaliciousFlagrantType1;
                case ActionSubtypeDto.FoulPersonal_FlagrantType2:
                    return FoulSubtype.FoulMaliciousFlagrantType2;
                case ActionSubtypeDto.FoulPersonal_ExcessiveUseOfForce:
                    return FoulSubtype.FoulMaliciousExcessiveUseOfForce;
                case ActionSubtypeDto.FoulPersonal_Fighting:
                    return FoulSubtype.FoulMaliciousFighting;
                case ActionSubtypeDto.FoulPersonal_TechnicalFlagrant:
                    return FoulSubtype.FoulMaliciousTechnicalFlagrant;
                case ActionSubtypeDto.TechnicalFoul_General:
                    return FoulSubtype.TechnicalFoulGeneral;
                case ActionSubtypeDto.TechnicalFoul_UnsportsmanlikeConduct:
                    return FoulSubtype.TechnicalFoulUnsportsmanlikeConduct;
                case ActionSubtypeDto.TechnicalFoul_DisruptiveConduct:
                    return FoulSubtype.TechnicalFoulDisruptiveConduct;
                case ActionSubtypeDto.TechnicalFoul_General_Cheating:
                    return FoulSubtype.TechnicalFoulGeneralCheating;
                case ActionSubtypeDto.TechnicalFoul_General_DelayOfGame:
                    return FoulSubtype.TechnicalFoulGeneralDelayOfGame;
                case ActionSubtypeDto.TechnicalFoul_General_DoubleTechnical:
                    return FoulSubtype.TechnicalFoulGeneralDoubleTechnical;
                case ActionSubtypeDto.TechnicalFoul_General_Identifying:
                    return FoulSubtype.TechnicalFoulGeneralIdentifying;
                case ActionSubtypeDto.TechnicalFoul_General_ImproperGuarding:
                    return FoulSubtype.TechnicalFoulGeneralImproperGuarding;
                case ActionSubtypeDto.TechnicalFoul_General_ScreenSetting:
                    return FoulSubtype.TechnicalFoulGeneralScreenSetting;
                case ActionSubtypeDto.TechnicalFoul_General_UnsportsmanlikeDoubleTechnical:
                    return FoulSubtype.TechnicalFoulGeneralUnsportsmanlikeDoubleTechnical;
                case ActionSubtypeDto.TechnicalFoul_General_Disruptive:
                    return FoulSubtype.TechnicalFoulGeneralDisruptive;
                case ActionSubtypeDto.TechnicalFoul_General_Auxiliary:
                    return FoulSubtype.TechnicalFoulGeneralAuxiliary;
                case ActionSubtypeDto.TechnicalFoul_FlagrantType1:
                    return FoulSubtype.TechnicalFoulFlagrantFlagrantType1;
                case ActionSubtypeDto.TechnicalFoul_FlagrantType2:
                    return FoulSubtype.TechnicalFoulFlagrantFlagrantType2;
                case ActionSubtypeDto.TechnicalFoul_Fighting:
                    return FoulSubtype.TechnicalFoulFlagrantFighting;
                case ActionSubtypeDto.TechnicalFoul_FightingBench:
                    return FoulSubtype.TechnicalFoulFlagrantFightingBench;
                case ActionSubtypeDto.TechnicalFoul_Pushing:
                    return FoulSubtype.TechnicalFoulFlagrantPushing;
                case ActionSubtypeDto.TechnicalFoul_ExcessiveUseOfForce:
                    return FoulSubtype.TechnicalFoulFlagrantExcessiveUseOfForce;
                case ActionSubtypeDto.TechnicalFoul_FightingsPunching:
                    return FoulSubtype.TechnicalFoulFlagrantFightingsPunching;
                case ActionSubtypeDto.TechnicalFoul_ThrowingElbowPunching:
                    return FoulSubtype.TechnicalFoulFlagrantThrowingElbowPunching;
                case ActionSubtypeDto.TechnicalFoul_Swinging:
                    return FoulSubtype.TechnicalFoulFlagrantSwinging;
                case ActionSubtypeDto.TechnicalFoul_FlagrantContact:
                    return FoulSubtype.TechnicalFoulFlagrantFlagrantContact;
                case ActionSubtypeDto.TechnicalFoul_Brawling:
                    return FoulSubtype.TechnicalFoulFlagrantBrawling;
                case ActionSubtypeDto.TechnicalFoulOfficial_TimeOutAssessment:
                    return FoulSubtype.TechnicalFoulOfficialTimeOutAssessment;
                case ActionSubtypeDto.TechnicalFoulOfficial_TeamControlAssessment:
                    return FoulSubtype.TechnicalFoulOfficialTeamControlAssessment;
                case ActionSubtypeDto.TechnicalFoulOfficial_ProlongedConversation:
                    return FoulSubtype.TechnicalFoulOfficialProlongedConversation;
                case ActionSubtypeDto.TechnicalFoul_Unsportsmanlike:
                    return FoulSubtype.TechnicalFoulUnsportsmanlike;
                case ActionSubtypeDto.TechnicalFoul_UnsportsmanlikeConductFoul:
                    return FoulSubtype.TechnicalFoulUnsportsmanlikeConductFoul;
                case ActionSubtypeDto.TechnicalFoul_UnsportsmanlikeConductFlagrant:
                    return FoulSubtype.TechnicalFoulUnsportsmanlikeConductFlagrant;
                case ActionSubtypeDto.TechnicalFoul_Disqualifying:
                    return FoulSubtype.TechnicalFoulDisqualifying;
                // A feed subtype that is not a foul, or a foul subtype with no rules-engine
                // counterpart, lands here and throws.
                default:
                    throw new ArgumentOutOfRangeException(nameof(value), value, null);
            }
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
                FoulNotation.Fighting => FoulNotationType.Fighting,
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
