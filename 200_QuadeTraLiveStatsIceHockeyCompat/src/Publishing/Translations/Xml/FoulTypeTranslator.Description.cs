using QuadeTra.LiveStats.IceHockey.Domain.Shared.Enums;
using QuadeTra.LiveStats.IceHockey.Domain.Shared.Extensions;

namespace QuadeTra.LiveStats.IceHockey.Compatibility.Publishing.Translations.Xml
{
    internal static partial class FoulTypeTranslator
    {
        /// <summary>
        /// The foul's report text, for example "Boarding"; a penalty without a foul type has no
        /// description.
        /// </summary>
        public static string? TranslateToDescription(PenaltyType penaltyType, FoulType? foulType)
        {
            return foulType?.AsReportString();
        }
    }
}
