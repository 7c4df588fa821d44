/*
 * Converts a court side from the source data contracts into the feed's ActionSide through a fixed
 * lookup table, falling back to Unspecified for any value the table lacks.
 */
using QuadeTra.LiveStats.Basketball.Altavel.DataContracts;
using QuadeTra.LiveStats.Basketball.Altavel.DataContracts.Events;
using QuadeTra.LiveStats.Basketball.TvFeed.DataContracts;
using System.Collections.Generic;

namespace QuadeTra.LiveStats.Basketball.Altavel.TvFeed.Extensions
{
    public static partial class ActionMessageTypeTranslationExtensions
    {
        internal static readonly Dictionary<LocationDto, ActionSide> LocationToActionSideDictionary =  new Dictionary<LocationDto, ActionSide>
        {
            { LocationDto.Undefined, ActionSide.Unspecified},
            { LocationDto.Left, ActionSide.Left},
            { LocationDto.Right, ActionSide.Right}
        };

        /// <summary>
        /// Translates a LocationDto to an ActionSide.
        /// </summary>
        /// <param name="location"></param>
        /// <returns></returns>
        public static ActionSide ToActionSide (this LocationDto location)
        {
            ActionSide actionSide;

            // A value outside the three table keys, such as an undeclared number cast to
            // LocationDto, misses here and takes the Unspecified branch instead of throwing.
            if (LocationToActionSideDictionary.TryGetValue(location, out actionSide))
            {
                return actionSide;
            }
            else
            {
                return ActionSide.Unspecified;
            }
        }
    }
}
