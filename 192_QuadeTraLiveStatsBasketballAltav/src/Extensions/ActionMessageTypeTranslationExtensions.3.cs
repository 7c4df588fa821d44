using QuadeTra.LiveStats.Basketball.Altavel.DataContracts;
using QuadeTra.LiveStats.Basketball.Altavel.TvFeed.DataContracts;
using System.Collections.Generic;

namespace QuadeTra.LiveStats.Basketball.Altavel.TvFeed.Extensions
{
    public static partial class ActionMessageTypeTranslationExtensions
    {
        /// <summary>
        /// Only In and Out are listed, so any other SubstitutionTypeDto value reaches the feed as
        /// ActionSubType.Unspecified.
        /// </summary>
        internal static readonly Dictionary<SubstitutionTypeDto, ActionSubType> SubstitutionTypeToActionSubTypeDictionary = new Dictionary<SubstitutionTypeDto, ActionSubType>
        {
            { SubstitutionTypeDto.In, ActionSubType.In},
            { SubstitutionTypeDto.Out, ActionSubType.Out}
        };

        /// <summary>
        /// Translates a SubstitutionTypeDto to an ActionSubType.
        /// </summary>
        /// <param name="substitutionType"></param>
        /// <returns></returns>
        public static ActionSubType ToActionSubType (this SubstitutionTypeDto substitutionType)
        {
            ActionSubType actionSubType;

            if (SubstitutionTypeToActionSubTypeDictionary.TryGetValue(substitutionType, out actionSubType))
            {
                return actionSubType;
            }
            else
            {
                return ActionSubType.Unspecified;
            }
        }


        /// <summary>
        /// One-to-one mapping by name across all court areas. A CourtAreaDto added later but left
        /// out of this table silently becomes ActionArea.Unspecified.
        /// </summary>
        internal static readonly Dictionary<CourtAreaDto, ActionArea> CourtAreaToActionAreaDictionary = new Dictionary<CourtAreaDto, ActionArea>
        {
            { CourtAreaDto.Unspecified, ActionArea.Unspecified},
            { CourtAreaDto.UnderBasket, ActionArea.UnderBasket},
            { CourtAreaDto.InThePaint, ActionArea.InThePaint},
            { CourtAreaDto.InsideRightWing, ActionArea.InsideRightWing},
            { CourtAreaDto.InsideRight, ActionArea.InsideRight},
            { CourtAreaDto.InsideCenter, ActionArea.InsideCenter},
            { CourtAreaDto.InsideLeft, ActionArea.InsideLeft},
            { CourtAreaDto.InsideLeftWing, ActionArea.InsideLeftWing},
            { CourtAreaDto.OutsideRightWing, ActionArea.OutsideRightWing},
            { CourtAreaDto.OutsideRight, ActionArea.OutsideRight},
            { CourtAreaDto.OutsideCenter, ActionArea.OutsideCenter},
            { CourtAreaDto.OutsideLeft, ActionArea.OutsideLeft},
            { CourtAreaDto.OutsideLeftWing, ActionArea.OutsideLeftWing},
            { CourtAreaDto.BackCourt, ActionArea.BackCourt}
        };

        /// <summary>
        /// Translates a CourtAreaDto to an ActionArea.
        /// </summary>
        /// <param name="courtArea"></param>
        /// <returns></returns>
        public static ActionArea ToActionArea (this CourtAreaDto courtArea)
        {
            ActionArea actionArea;

            if (CourtAreaToActionAreaDictionary.TryGetValue(courtArea, out actionArea))
            {
                return actionArea;
            }
            else
            {
                return ActionArea.Unspecified;
            }
        }

        /// <summary>
        /// Several source subtypes collapse onto one feed code. Shooting and non-shooting personal
        /// fouls both become Personal, the unsportsmanlike and disqualifying pairs merge the same
        /// way, and ObjectAlternatingPossesion becomes Other. The feed therefore cannot tell these
        /// apart, and the mapping cannot be reversed.
        /// </summary>
        internal static readonly Dictionary<ActionSubtypeDto, ActionSubType> ActionSubtypeDtoToActionSubTypeDictionary = new Dictionary<ActionSubtypeDto, ActionSubType>
        {
            { ActionSubtypeDto.None, ActionSubType.Unspecified},
            { ActionSubtypeDto.Dunk, ActionSubType.Dunk},
            { ActionSubtypeDto.Layup, ActionSubType.Layup},
            { ActionSubtypeDto.FadeAway, ActionSubType.FadeAway},
            { ActionSubtypeDto.TipIn, ActionSubType.TipIn},
            { ActionSubtypeDto.JumpShot, ActionSubType.JumpShot},
            { ActionSubtypeDto.AlleyOop , ActionSubType.AlleyOop},

            { ActionSubtypeDto.OffensiveGoalTending, ActionSubType.OffensiveGoalTending},

            { ActionSubtypeDto.BallHandling, ActionSubType.BallHandling},
            { ActionSubtypeDto.BadPass, ActionSubType.BadPass},
            { ActionSubtypeDto.OverAndBack, ActionSubType.OverAndBack},
            { ActionSubtypeDto.BackCourt, ActionSubType.BackCourt},
            { ActionSubtypeDto.DoubleDribble, ActionSubType.DoubleDribble},
            { ActionSubtypeDto.OutOfBounds, ActionSubType.OutOfBounds},
            { ActionSubtypeDto.Travel, ActionSubType.Travel},

            { ActionSubtypeDto.ShotClock, ActionSubType.ShotClock},
            { ActionSubtypeDto.Defensive, ActionSubType.Defensive},
            { ActionSubtypeDto.Offensive, ActionSubType.Offensive},
            { ActionSubtypeDto.ThreeSecond, ActionSubType.ThreeSecond},
            { ActionSubtypeDto.FiveSecond, ActionSubType.FiveSecond},
            { ActionSubtypeDto.EightSecond, ActionSubType.EightSecond},
            { ActionSubtypeDto.TwentyFourSecond, ActionSubType.TwentyFourSecond},

            { ActionSubtypeDto.ObjectAlternatingPossesion , ActionSubType.Other},

            { ActionSubtypeDto.PersonalShooting , ActionSubType.Personal},
            { ActionSubtypeDto.PersonalNonShooting , ActionSubType.Personal},
            { ActionSubtypeDto.Technical , ActionSubType.Technical},
            { ActionSubtypeDto.UnsportsmanlikeShooting , ActionSubType.Unsportsmanlike},
            { ActionSubtypeDto.DisqualifyingShooting , ActionSubType.Disualifying},
            { ActionSubtypeDto.UnsportsmanlikeNonShooting , ActionSubType.Unsportsmanlike},
            { ActionSubtypeDto.DisqualifyingNonShooting , ActionSubType.Disualifying},
            { ActionSubtypeDto.BenchTechnical , ActionSubType.BenchTechnical},
            { ActionSubtypeDto.CoachTechnical , ActionSubType.CoachTechnical},
            { ActionSubtypeDto.CoachDisqualifying , ActionSubType.CoachDisqualifying},
            { ActionSubtypeDto.StartPeriod , ActionSubType.StartPeriod},
            { ActionSubtypeDto.Won , ActionSubType.Won},
            { ActionSubtypeDto.Lost , ActionSubType.Lost},
            { ActionSubtypeDto.HeldBall , ActionSubType.HeldBall},
            { ActionSubtypeDto.LodgedBall , ActionSubType.LodgedBall},

            { ActionSubtypeDto.In , ActionSubType.In},
            { ActionSubtypeDto.Out , ActionSubType.Out},
            { ActionSubtypeDto.Full , ActionSubType.Full},
            { ActionSubtypeDto.Short , ActionSubType.Short},
            { ActionSubtypeDto.Officials , ActionSubType.Officials},
            { ActionSubtypeDto.Commercial , ActionSubType.Commercial}
        };

        /// <summary>
        /// Translates a ActionSubtypeDto to an ActionSubType.
        /// </summary>
        /// <param name="subtypeDto"></param>
        /// <returns></returns>
        public static ActionSubType ToActionSubType (this ActionSubtypeDto subtypeDto)
        {
            ActionSubType actionSubType;

            // TryGetValue keeps lookups for unlisted subtypes from throwing KeyNotFoundException;
            // those subtypes are reported as Unspecified.
            if (ActionSubtypeDtoToActionSubTypeDictionary.TryGetValue(subtypeDto, out actionSubType))
            {
                return actionSubType;
            }
            else
            {
                return ActionSubType.Unspecified;
            }
        }

        /// <summary>
        /// Detailed shot variants fold into their base shot. For example, JumpShotUpright,
        /// JumpShotSetShot, JumpShotTwoHanded and JumpShotAnsweredBySteal all become JumpShot,
        /// FadeAwayAnsweredBySteal becomes FadeAway, and Layup360DegreesReverse becomes Layup.
        /// </summary>
        internal static readonly Dictionary<ShotTypeDto, ActionSubType> ShotTypeDtoToActionSubTypeDictionary = new Dictionary<ShotTypeDto, ActionSubType>
        {
            { ShotTypeDto.Unspecified, ActionSubType.Unspecified},
            { ShotTypeDto.Dunk, ActionSubType.Dunk},
            { ShotTypeDto.Layup, ActionSubType.Layup},
            { ShotTypeDto.FadeAway, ActionSubType.FadeAway},
            { ShotTypeDto.TipIn, ActionSubType.TipIn},
            { ShotTypeDto.JumpShot, ActionSubType.JumpShot},
            { ShotTypeDto.AlleyOop, ActionSubType.AlleyOop},

            { ShotTypeDto.JumpShotUpright, ActionSubType.JumpShot},
            { ShotTypeDto.FadeAwayAnsweredBySteal, ActionSubType.FadeAway},
            { ShotTypeDto.JumpShotAnsweredBySteal, ActionSubType.JumpShot},
            { ShotTypeDto.JumpShotSetShot, ActionSubType.JumpShot},
            { ShotTypeDto.JumpShotTwoHanded, ActionSubType.JumpShot},

            { ShotTypeDto.Layup360DegreesReverse, ActionSubType.Layup},
        };

        /// <summary>
        /// Translates a ShotTypeDto to an ActionSubType.
        /// </summary>
        /// <param name="shotType"></param>
        /// <returns></returns>
        public static ActionSubType ToActionSubType (this ShotTypeDto shotType)
        {
            ActionSubType actionSubType;

            // Shot types not in the table, including any added to ShotTypeDto later, come out as
            // Unspecified rather than failing.
            if (ShotTypeDtoToActionSubTypeDictionary.TryGetValue(shotType, out actionSubType))
            {
                return actionSubType;
            }
            else
            {
                return ActionSubType.Unspecified;
            }
        }
    }
}
