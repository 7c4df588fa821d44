/*
 * Edits and reads an ActionMessage in place: it classifies the action type as administrative,
 * adds, updates or removes named qualifiers, copies a location into X and Y, and builds a GameTime
 * from the period and clock. Qualifier edits never resize the existing array. Each one builds a
 * list copy and assigns a new array back to Qualifiers. The valued AddQualifier is the exception
 * for existing entries, because it changes the matching qualifier object itself.
 */
using System.Collections.Generic;
using System.Linq;
using QuadeTra.LiveStats.Football.Domain.Events;
using QuadeTra.LiveStats.Football.InVenueFeed.DataContracts.Action;

namespace QuadeTra.LiveStats.Football.InVenueFeed.DataContracts
{
    internal static class ActionMessageExtensions
    {
        /// <summary>
        /// Status, period status, clock, possession change and capture status actions count as
        /// administrative. Every other ActionType does not.
        /// </summary>
        private static readonly HashSet<ActionType> AdministrativeActionTypes = new HashSet<ActionType>
        {
            ActionType.Status,
            ActionType.PeriodStatus,
            ActionType.Clock,
            ActionType.PossessionChange,
            ActionType.CaptureStatus
        };

        public static bool IsAdministrativeMessage(this ActionMessage message)
        {
            return AdministrativeActionTypes.Contains(message.ActionType);
        }

        /// <summary>
        /// Appends a qualifier with a null value only when no qualifier of that name exists. An
        /// existing one keeps its current value.
        /// </summary>
        public static void AddQualifier(this ActionMessage message, QualifierName qualifierName)
        {
            if (message.Qualifiers.Any(q => q.Name == qualifierName))
            {
                return;
            }

            var qualifiers = message.Qualifiers.ToList();
            qualifiers.Add(new ActionQualifier(qualifierName, null));
            message.Qualifiers = qualifiers.ToArray();
        }

        /// <summary>
        /// Works as an upsert. A missing name is appended with the given value. An existing
        /// qualifier has its Value replaced on the same object, so the old array sees the change
        /// too. Passing null clears the value but keeps the qualifier.
        /// </summary>
        public static void AddQualifier(this ActionMessage message, QualifierName qualifierName, QualifierValue? qualifierValue)
        {
            var qualifiers = message.Qualifiers.ToList();
            var existingQualifier = message.Qualifiers.FirstOrDefault(q => q.Name == qualifierName);
            if (existingQualifier == null)
            {
                qualifiers.Add(new ActionQualifier(qualifierName, qualifierValue));
            }
            else
            {
                existingQualifier.Value = qualifierValue;
            }

            message.Qualifiers = qualifiers.ToArray();
        }

        public static void RemoveQualifier(this ActionMessage message, QualifierName qualifierName)
        {
            // Only the first qualifier with the name is removed. When nothing matches, Qualifiers
            // keeps the same array.
            var qualifierToRemove = message.Qualifiers.FirstOrDefault(q => q.Name == qualifierName);
            if(qualifierToRemove == null)
            {
                return;
            }

            var qualifiers = message.Qualifiers.ToList();
            qualifiers.Remove(qualifierToRemove);
            message.Qualifiers = qualifiers.ToArray();
        }

        public static void AddLocation(this ActionMessage message, Location location)
        {
            // The object cast forces a reference null check that bypasses any == overload on
            // Location. A null location leaves X and Y untouched.
            if ((object)location == null)
            {
                return;
            }

            message.X = (double)location.X;
            message.Y = (double)location.Y;
        }

        public static GameTime GetGameTime(this ActionMessage action)
        {
            // The phase combines the period number with the translated period type, and the
            // action's clock gives the time within that phase.
            return new GameTime(new Domain.Events.Phases.Phase(action.Period, EventTranslator.Translate(action.PeriodType)), action.Clock);
        }
    }
}
