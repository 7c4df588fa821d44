/*
 * Reduces a team's external id to its first run of digits, or to an empty string when it has none.
 */
using System.Text.RegularExpressions;

namespace QuadeTra.LiveStats.IceHockey.Compatibility.Publishing.Translations.Xml
{
    internal static class TeamExternalIdTranslator
    {
        public static string Translate(string? externalId)
        {
            var translatedExternalId = string.Empty;
            if (!string.IsNullOrWhiteSpace(externalId))
            {
                // For example "AB12C34" gives "12". Null, empty, whitespace-only and digit-free
                // ids all give "".
                var match = Regex.Match(externalId, @"\d+");
                if (match.Success)
                {
                    translatedExternalId = match.ToString();
                }
            }

            return translatedExternalId;
        }
    }
}
