/*
 * Immutable language entry with two flags. ApplicationMetadataExtensions filters on them to build
 * the user-interface and reporting language lists, so one language can appear in either list, both
 * or neither.
 */
using QuadeTra.LiveStats.DataContracts;

namespace QuadeTra.eScoresheet.Volleyball.Configuration
{
    public class LanguageConfiguration
    {
        public LanguageDto LanguageId { get; }
        public bool IsSupportedInUserInterface { get; }
        public bool IsSupportedInReporting { get; }

        public LanguageConfiguration(LanguageDto languageId,
                                     bool isSupportedInUserInterface,
                                     bool isSupportedInReporting)
        {
            LanguageId = languageId;
            IsSupportedInUserInterface = isSupportedInUserInterface;
            IsSupportedInReporting = isSupportedInReporting;
        }
    }
}
