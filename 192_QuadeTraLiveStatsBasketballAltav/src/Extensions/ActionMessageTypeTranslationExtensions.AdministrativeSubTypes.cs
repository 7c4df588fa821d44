/*
 * Translates period and match statuses into administrative ActionSubType values, where each listed
 * status keeps its own member of the same name. Both methods look the status up in a static table
 * and return Unspecified on a miss. The game-subtype methods of this class read the same two enums
 * but collapse them to Start and End, so the method chosen decides how much detail the feed
 * receives.
 */
using QuadeTra.LiveStats.Basketball.TvFeed.DataContracts;
using System.Collections.Generic;

namespace QuadeTra.LiveStats.Basketball.Altavel.TvFeed.Extensions
{
    public static partial class ActionMessageTypeTranslationExtensions
    {
        /// <summary>
        /// Maps the five listed PeriodStatus values one to one. For example, Confirmed stays
        /// Confirmed here, while ToActionGameSubType turns it into End.
        /// </summary>
        internal static readonly Dictionary<PeriodStatus, ActionSubType> PeriodStatusToActionAdminSubTypeDictionary = new Dictionary<PeriodStatus, ActionSubType>
        {
            { PeriodStatus.Unspecified, ActionSubType.Unspecified},
            { PeriodStatus.Pending, ActionSubType.Pending},
            { PeriodStatus.Started, ActionSubType.Started},
            { PeriodStatus.Ended, ActionSubType.Ended},
            { PeriodStatus.Confirmed, ActionSubType.Confirmed}
        };

        /// <summary>
        /// Translates a PeriodStatus to an administrative ActionSubType.
        /// </summary>
        /// <param name="status"></param>
        /// <returns></returns>
        public static ActionSubType ToActionAdministrativeSubType (this PeriodStatus status)
        {
            ActionSubType subtype;

            if (PeriodStatusToActionAdminSubTypeDictionary.TryGetValue(status, out subtype))
            {
                return subtype;
            }
            else
            {
                return ActionSubType.Unspecified;
            }
        }

        /// <summary>
        /// Maps eleven MatchStatus values, each to the member of the same name. Ready and
        /// PeriodBreak keep their own values here, even though the game-subtype table has no entry
        /// for them.
        /// </summary>
        internal static readonly Dictionary<MatchStatus, ActionSubType> MatchStatusToActionAdminSubTypeDictionary = new Dictionary<MatchStatus, ActionSubType>
        {
            { MatchStatus.Unspecified, ActionSubType.Unspecified},
            { MatchStatus.Ready, ActionSubType.Ready},
            { MatchStatus.InProgress, ActionSubType.InProgress},
            { MatchStatus.PeriodBreak, ActionSubType.PeriodBreak},
            { MatchStatus.Interrupted, ActionSubType.Interrupted},
            { MatchStatus.Cancelled, ActionSubType.Cancelled},
            { MatchStatus.Finished, ActionSubType.Finished},
            { MatchStatus.Protested, ActionSubType.Protested},
            { MatchStatus.Complete, ActionSubType.Complete},
            { MatchStatus.Rescheduled, ActionSubType.Rescheduled},
            { MatchStatus.Delayed, ActionSubType.Delayed}
        };

        /// <summary>
        /// Translates a MatchStatus to an administrative ActionSubType.
        /// </summary>
        /// <param name="status"></param>
        /// <returns></returns>
        public static ActionSubType ToActionAdministrativeSubType (this MatchStatus status)
        {
            ActionSubType subtype;

            if (MatchStatusToActionAdminSubTypeDictionary.TryGetValue(status, out subtype))
            {
                return subtype;
            }
            else
            {
                return ActionSubType.Unspecified;
            }
        }
    }
}
