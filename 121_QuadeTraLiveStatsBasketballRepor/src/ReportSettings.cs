/*
 * Holds the choices for one report: language, box score type, names format, whether that format
 * may be changed, and whether the conference record is included.
 */
using QuadeTra.LiveStats.Basketball.DataContracts.Printing;
using QuadeTra.LiveStats.DataContracts;

namespace QuadeTra.LiveStats.Basketball.ReportingService
{
    public class ReportSettings
    {
        public LanguageDto Language { get; set; }

        public BoxScoreType BoxScoreType { get; set; }

        public DataContracts.NamesFormat NamesFormat { get; set; }

        public bool IsAllowedToChangeNamesFormat { get; set; }

        public bool IncludeConferenceRecord { get; set; }
    }
}
