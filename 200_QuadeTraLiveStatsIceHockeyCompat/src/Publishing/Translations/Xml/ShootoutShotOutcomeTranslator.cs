using System;
using QuadeTra.LiveStats.IceHockey.Compatibility.Publishing.Translations.Xml.Model.Shootouts;
using QuadeTra.LiveStats.IceHockey.Domain.Shared.Enums;

namespace QuadeTra.LiveStats.IceHockey.Compatibility.Publishing.Translations.Xml
{
    internal static class ShootoutShotOutcomeTranslator
    {
        /// <summary>
        /// Goal becomes Made and Missed stays Missed. Any other value throws
        /// ArgumentOutOfRangeException instead of getting a default, so new outcomes need a mapping
        /// here.
        /// </summary>
        public static XmlShootoutResult Translate(ShootoutShotOutcome outcome) => 
            outcome switch
            {
                ShootoutShotOutcome.Goal => XmlShootoutResult.Made,
                ShootoutShotOutcome.Missed => XmlShootoutResult.Missed,
                _ => throw new ArgumentOutOfRangeException(nameof(outcome),outcome, null)
            };
    }
}
