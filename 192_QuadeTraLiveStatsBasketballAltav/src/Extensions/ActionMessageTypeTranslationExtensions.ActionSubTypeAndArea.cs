/*
 * Translates source substitution types, court areas, action subtypes and shot types into the
 * feed's ActionSubType and ActionArea values. Each translation pairs a static lookup table with an
 * extension method that reads it with TryGetValue and returns the Unspecified member on a miss, so
 * an unmapped input never causes an exception. The tables are filled once when the class is
 * initialized and afterwards are only read by these methods. Three ToActionSubType overloads share
 * one name, and the compiler picks the table from the receiver's static type.
 */
using QuadeTra.LiveStats.Basketball.Altavel.DataContracts;
using QuadeTra.LiveStats.Basketball.TvFeed.DataContracts;
using System.Collections.Generic;

namespace QuadeTra.LiveStats.Basketball.Altavel.TvFeed.Extensions
{
    public static partial class ActionMessageTypeTranslationExtensions
    {
        /// <summary>
        /// Only In and Out have entries, so any other SubstitutionTypeDto value reaches the
        /// fallback in ToActionSubType. A duplicate key in this or any other initializer makes
        /// Dictionary.Add throw while the class is initialized, which leaves every member of the
        /// partial class unusable.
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

            // For example, SubstitutionTypeDto.Out finds ActionSubType.Out. A value with no entry
            // leaves actionSubType at its default, and the else branch returns Unspecified
            // explicitly.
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
        /// Maps each listed court area one to one to the ActionArea member of the same name, and
        /// Undefined maps to Unspecified, so the explicit entry and the miss fallback agree.
        /// </summary>
        internal static readonly Dictionary<CourtAreaDto, ActionArea> CourtAreaToActionAreaDictionary = new Dictionary<CourtAreaDto, ActionArea>
        {
            { CourtAreaDto.Undefined, ActionArea.Unspecified},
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

            // For example, CourtAreaDto.OutsideLeftWing returns ActionArea.OutsideLeftWing. An
            // unlisted value returns Unspecified, the same result Undefined gives, so callers
            // cannot distinguish Undefined from an unmapped input.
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
        /// way, and Other stays Other. The feed therefore cannot tell these
        /// apart, and the mapping cannot be reversed.
        /// </summary>
        internal static readonly Dictionary<ActionSubtypeDto, ActionSubType> ActionSubtypeDtoToActionSubTypeDictionary = new Dictionary<ActionSubtypeDto, ActionSubType>
        {
            { ActionSubtypeDto.None, ActionSubType.Unspecified},
            { ActionSubtypeDto.Dunk, ActionSubType.Dunk},
            { ActionSubtypeDto.Layup, ActionSubType.Layup},
            { ActionSubtypeDto.Fadeaway, ActionSubType.FadeAway},
            { ActionSubtypeDto.Tipin, ActionSubType.TipIn},
            { ActionSubtypeDto.Jumpshot, ActionSubType.JumpShot},
            { ActionSubtypeDto.Alleyoop , ActionSubType.AlleyOop},

            { ActionSubtypeDto.OffensiveGoalTending, ActionSubType.OffensiveGoalTending},

            { ActionSubtypeDto.BallHandling, ActionSubType.BallHandling},
            { ActionSubtypeDto.BadPass, ActionSubType.BadPass},
            { ActionSubtypeDto.OverAndBack, ActionSubType.OverAndBack},
            { ActionSubtypeDto.BackCourt, ActionSubType.BackCourt},
            { ActionSubtypeDto.DoubleDribble, ActionSubType.DoubleDribble},
            { ActionSubtypeDto.OutofBounds, ActionSubType.OutOfBounds},
            { ActionSubtypeDto.Travel, ActionSubType.Travel},

            { ActionSubtypeDto.ShotClock, ActionSubType.ShotClock},
            { ActionSubtypeDto.Defensive, ActionSubType.Defensive},
            { ActionSubtypeDto.Offensive, ActionSubType.Offensive},
            { ActionSubtypeDto.Sec3, ActionSubType.ThreeSecond},
            { ActionSubtypeDto.Sec5, ActionSubType.FiveSecond},
            { ActionSubtypeDto.Sec8, ActionSubType.EightSecond},
            { ActionSubtypeDto.Sec24, ActionSubType.TwentyFourSecond},

            { ActionSubtypeDto.Other , ActionSubType.Other},

            { ActionSubtypeDto.Shooting , ActionSubType.Personal},
            { ActionSubtypeDto.NonShooting , ActionSubType.Personal},
            { ActionSubtypeDto.Technical , ActionSubType.Technical},
            { ActionSubtypeDto.UnsportsmanlikeShooting , ActionSubType.Unsportsmanlike},
            { ActionSubtypeDto.DisqualifyingShooting , ActionSubType.Disualifying},
            { ActionSubtypeDto.Unsportsmanlike , ActionSubType.Unsportsmanlike},
            { ActionSubtypeDto.Disqualifying , ActionSubType.Disualifying},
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
            // Chosen when the receiver is an ActionSubtypeDto. It is separate from the
            // SubstitutionTypeDto overload above, even though both tables produce In and Out.
            ActionSubType actionSubType;

            // For example, ActionSubtypeDto.Sec24 yields TwentyFourSecond and Sec3 yields
            // ThreeSecond. None and any unlisted value both end as Unspecified, so the result
            // alone does not show which one occurred.
            if (ActionSubtypeDtoToActionSubTypeDictionary.TryGetValue(subtypeDto, out actionSubType))
            {
                return actionSubType;
            }
            else
            {
                // Returned for ActionSubtypeDto values absent from the table above, and it matches
                // the mapping of None.
                return ActionSubType.Unspecified;
            }
        }

        /// <summary>
        /// Detailed shot variants fold into their base shot. For example, FloatingJumpShot,
        /// StepBackJumpShot, PullUpJumpShot and TurnaroundJumpShot all become JumpShot,
        /// FadeawayJumpShot becomes FadeAway, and DrivingLayup becomes Layup.
        /// </summary>
        internal static readonly Dictionary<ShotTypeDto, ActionSubType> ShotTypeDtoToActionSubTypeDictionary = new Dictionary<ShotTypeDto, ActionSubType>
        {
            { ShotTypeDto.None, ActionSubType.Unspecified},
            { ShotTypeDto.Dunk, ActionSubType.Dunk},
            { ShotTypeDto.Layup, ActionSubType.Layup},
            { ShotTypeDto.Fadeaway, ActionSubType.FadeAway},
            { ShotTypeDto.TipIn, ActionSubType.TipIn},
            { ShotTypeDto.JumpShot, ActionSubType.JumpShot},
            { ShotTypeDto.AlleyOop, ActionSubType.AlleyOop},

            { ShotTypeDto.FloatingJumpShot, ActionSubType.JumpShot},
            { ShotTypeDto.FadeawayJumpShot, ActionSubType.FadeAway},
            { ShotTypeDto.TurnaroundJumpShot, ActionSubType.JumpShot},
            { ShotTypeDto.StepBackJumpShot, ActionSubType.JumpShot},
            { ShotTypeDto.PullUpJumpShot, ActionSubType.JumpShot},

            { ShotTypeDto.DrivingLayup, ActionSubType.Layup},
        };

        /// <summary>
        /// Translates a ShotTypeDto to an ActionSubType.
        /// </summary>
        /// <param name="shotType"></param>
        /// <returns></returns>
        public static ActionSubType ToActionSubType (this ShotTypeDto shotType)
        {
            // Chosen when the receiver is a ShotTypeDto. Its results overlap with the
            // ActionSubtypeDto table, so a shot described either way lands on the same feed
            // subtype; for example, ShotTypeDto.TipIn and ActionSubtypeDto.Tipin both give TipIn.
            ActionSubType actionSubType;

            // This lookup returns only Unspecified or a base shot kind: None, or a shot type with
            // no entry, returns Unspecified rather than being folded into a base shot.
            if (ShotTypeDtoToActionSubTypeDictionary.TryGetValue(shotType, out actionSubType))
            {
                return actionSubType;
            }
            else
            {
                // The fallback gives a result for every input, so an unknown shot type never
                // throws here.
                return ActionSubType.Unspecified;
            }
        }
    }
}
