/*
 * Turns an aggregator phase into labels for several report styles: localized numbered forms,
 * Altavan long and game-book wording, and Altavan short codes. Each method switches on the phase
 * type and uses the phase number for regular and extra-time halves. They differ on unknown types.
 * The numbered form falls back to the shootout label and the short form to empty text, while the
 * long and game-book forms throw InvalidEnumArgumentException.
 */
using System;
using System.ComponentModel;
using QuadeTra.LiveStats.Football.Aggregators;
using QuadeTra.LiveStats.Football.Domain.Events;
using QuadeTra.LiveStats.Football.Domain.Events.Phases;
using QuadeTra.LiveStats.Football.ReportingService.Properties;
using QuadeTra.LiveStats.Football.ReportingService.Reports.Translators;
using Phase = QuadeTra.LiveStats.Football.Aggregators.Phase;

namespace QuadeTra.LiveStats.Football.ReportingService.Formatting
{
    public static class PhaseFormatExtensions
    {
        public static string ToNumberedFormat(this Phase phase)
        {
            string result;
            switch (phase.Type)
            {
                case PhaseType.Regular:
                    result = string.Format(Resources.NumberedHalf, ModelTranslator.GetOrdinalNumber(phase.Number));
                    break;
                case PhaseType.ExtraTime:
                    result = string.Format(Resources.NumberedETHalf, ModelTranslator.GetOrdinalNumber(phase.Number));
                    break;
                case PhaseType.Shootout:
                default:
                    result = Resources.PenaltyShootOutShort;
                    break;
            }
            return result;
        }

        public static string ToAltavanLongFormat(this Phase phase)
        {
            switch (phase.Type)
            {
                case PhaseType.Regular:
                    return ModelTranslator.GetOrdinalNumber(phase.Number) + " period";
                case PhaseType.ExtraTime:
                    // The first extra-time phase carries no number, so phase 1 gives "OT period"
                    // and phase 2 gives "OT2 period".
                    var eTNumber = phase.Number == 1 ? string.Empty : phase.Number.ToString();
                    return "OT" + eTNumber + " period";
                case PhaseType.Shootout:
                    return "Penalty Shootout";
                default:
                    throw new InvalidEnumArgumentException(nameof(phase.Type), (int)phase.Type, typeof(PhaseType));
            }
        }

        public static string ToAltavanGameBookFormat(this Phase phase)
        {
            // Only this method accepts a null phase, labelling it Final.
            if (phase == null)
            {
                return "Final";
            }

            switch (phase.Type)
            {
                case PhaseType.Regular:
                    // Any number other than 1 reads as Second, including 3 or more.
                    return (phase.Number == 1 ? "First" : "Second") + " Half";
                case PhaseType.ExtraTime:
                    // Number 1 gets no ordinal word; any other number reads as Second.
                    return (phase.Number == 1 ? string.Empty : "Second") + " Overtime Half";
                case PhaseType.Shootout:
                    return "Penalty Shootout Half";
                default:
                    throw new InvalidEnumArgumentException(nameof(phase.Type), (int)phase.Type, typeof(PhaseType));
            }
        }

        public static string ToAltavanShortFormat(this Phase phase)
        {
            string result;
            switch (phase.Type)
            {
                case PhaseType.Regular:
                    result = phase.Number.ToString();
                    break;
                case PhaseType.ExtraTime:
                    // Numbers above 1 fill the numbered overtime resource. Phase 1, or any number
                    // of 1 or less, uses its own fixed resource.
                    result = phase.Number > 1
                        ? string.Format(Resources.AltavanOvertimePhaseShort, phase.Number)
                        : Resources.AltavanFirstOvertimePhaseShort;
                    break;
                case PhaseType.Shootout:
                    result = Resources.PenaltyShootOutShort;
                    break;
                default:
                    result = string.Empty;
                    break;
            }
            return result;
        }
    }
}
