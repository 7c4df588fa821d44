using System.Diagnostics.CodeAnalysis;
using QuadeTra.LiveStats.IceHockey.Compatibility.Publishing.Translations.Xml.Model.PenaltyShots;
using QuadeTra.LiveStats.IceHockey.Domain.Shared.Enums;

namespace QuadeTra.LiveStats.IceHockey.Compatibility.Publishing.Translations.Xml
{
    internal static class PenaltyShotOutcomeTranslator
    {
        /// <summary>
        /// Goal becomes Made, and Missed, Wide and Saved all become Missed. A null outcome or any
        /// other value falls through to None.
        /// </summary>
        public static XmlPenaltyShotResult Translate(PenaltyShotOutcome? outcome) =>
            outcome switch
            {
                PenaltyShotOutcome.Goal => XmlPenaltyShotResult.Made,
                PenaltyShotOutcome.Missed or
                PenaltyShotOutcome.Wide or
                PenaltyShotOutcome.Saved => XmlPenaltyShotResult.Missed,
                _ => XmlPenaltyShotResult.None
            };
    }
}
