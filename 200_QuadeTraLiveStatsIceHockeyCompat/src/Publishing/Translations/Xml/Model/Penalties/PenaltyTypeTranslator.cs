/*
 * Maps the domain's nullable PenaltyType onto XmlPenaltyType. A missing value becomes None, and
 * any value without a mapping is rejected.
 */
using System;
using QuadeTra.LiveStats.IceHockey.Domain.Shared.Enums;

namespace QuadeTra.LiveStats.IceHockey.Compatibility.Publishing.Translations.Xml.Model.Penalties
{
    public class PenaltyTypeTranslator
    {
        public static XmlPenaltyType Translate(PenaltyType? penaltyType)
        {
            // Comparing a null nullable with a value gives false, so null passes through every
            // equality check and reaches the HasValue test below.
            if (penaltyType == PenaltyType.Minor)
            {
                return XmlPenaltyType.Minor;
            }

            if (penaltyType == PenaltyType.Major)
            {
                return XmlPenaltyType.Major;
            }

            if (penaltyType == PenaltyType.Misconduct)
            {
                return XmlPenaltyType.TenMinutesMisconduct;
            }

            if (penaltyType == PenaltyType.GameMisconduct)
            {
                return XmlPenaltyType.GameMisconduct;
            }

            if (penaltyType == PenaltyType.Disqualification)
            {
                return XmlPenaltyType.Disqualification;
            }

            if (penaltyType == PenaltyType.MatchPenalty)
            {
                return XmlPenaltyType.Match;
            }

            if (!penaltyType.HasValue)
            {
                return XmlPenaltyType.None;
            }

            // Any PenaltyType value not listed above throws, and the exception carries the
            // offending value.
            throw new ArgumentOutOfRangeException(nameof(penaltyType), penaltyType, null);
        }
    }
}
