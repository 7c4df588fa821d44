/*
 * Reduces period and match statuses to the coarse game subtypes Start and End, and a score status
 * to Reliable or Unreliable. The status lookups use static tables with an Unspecified fallback, so
 * statuses absent from the tables also yield Unspecified. The administrative methods of this class
 * translate the same enums in full detail.
 */
using QuadeTra.LiveStats.Basketball.Altavel.DataContracts;
using QuadeTra.LiveStats.Basketball.TvFeed.DataContracts;
using System.Collections.Generic;

namespace QuadeTra.LiveStats.Basketball.Altavel.TvFeed.Extensions
{
    public static partial class ActionMessageTypeTranslationExtensions
    {
        /// <summary>
        /// Pending has no entry, so ToActionGameSubType returns Unspecified for it. Ended and
        /// Confirmed both give End, so the result cannot tell a closed period from a confirmed one.
        /// </summary>
        internal static readonly Dictionary<PeriodStatus, ActionSubType> PeriodStatusToActionGameSubTypeDictionary = new Dictionary<PeriodStatus, ActionSubType>
        {
            { PeriodStatus.Unspecified, ActionSubType.Unspecified},
            { PeriodStatus.Started, ActionSubType.Start},
            { PeriodStatus.Ended, ActionSubType.End},
            { PeriodStatus.Confirmed, ActionSubType.End}
        };

        /// <summary>
        /// Translates a PeriodStatus to an ActionSubType.
        /// </summary>
        /// <param name="status"></param>
        /// <returns></returns>
        public static ActionSubType ToActionGameSubType (this PeriodStatus status)
        {
            ActionSubType subtype;

            if (PeriodStatusToActionGameSubTypeDictionary.TryGetValue(status, out subtype))
            {
                return subtype;
            }
            else
            {
                return ActionSubType.Unspecified;
            }
        }

        /// <summary>
        /// Only InProgress gives Start, while Interrupted, Cancelled, Finished, Protested,
        /// Complete, Rescheduled and Delayed all give End. Ready and PeriodBreak have no entry and
        /// fall back to Unspecified, the same result as MatchStatus.Unspecified.
        /// </summary>
        internal static readonly Dictionary<MatchStatus, ActionSubType> MatchStatusToActionGameSubTypeDictionary = new Dictionary<MatchStatus, ActionSubType>
        {
            { MatchStatus.Unspecified, ActionSubType.Unspecified},
            { MatchStatus.InProgress, ActionSubType.Start},
            { MatchStatus.Interrupted, ActionSubType.End},
            { MatchStatus.Cancelled, ActionSubType.End},
            { MatchStatus.Finished, ActionSubType.End},
            { MatchStatus.Protested, ActionSubType.End},
            { MatchStatus.Complete, ActionSubType.End},
            { MatchStatus.Rescheduled, ActionSubType.End},
            { MatchStatus.Delayed, ActionSubType.End}
        };

        /// <summary>
        /// Translates a MatchStatus to an ActionSubType.
        /// </summary>
        /// <param name="status"></param>
        /// <returns></returns>
        public static ActionSubType ToActionGameSubType (this MatchStatus status)
        {
            ActionSubType subtype;

            // For example, MatchStatus.Delayed returns End, while MatchStatus.PeriodBreak, which
            // is not in the table, returns Unspecified through the else branch.
            if (MatchStatusToActionGameSubTypeDictionary.TryGetValue(status, out subtype))
            {
                return subtype;
            }
            else
            {
                return ActionSubType.Unspecified;
            }
        }

        /// <summary>
        /// Translates a ScoreStatusDto to an ActionSubType.
        /// </summary>
        /// <param name="status"></param>
        /// <returns></returns>
        public static ActionSubType ToActionGameSubtype (this ScoreStatusDto status)
        {
            // Only ScoreStatusDto.Reliable counts as Reliable. Every other value, including any added
            // later, is reported as Unreliable.
            if (status == ScoreStatusDto.Reliable)
            {
                return ActionSubType.Reliable;
            }
            else
            {
                return ActionSubType.Unreliable;
            }
        }
    }
}
