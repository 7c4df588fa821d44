/*
 * Data contract for report settings: the language, box score type and names format, plus a flag
 * for whether the names format may be changed. All four are required.
 */
namespace QuadeTra.LiveStats.Basketball.Altavel.Hubs.Reporting
{
    using System.Runtime.Serialization;

    using QuadeTra.LiveStats.Basketball.Altavel.DataContracts;
    using QuadeTra.LiveStats.Basketball.Altavel.DataContracts.Printing;
    using QuadeTra.LiveStats.DataContracts;
    using LanguageDto = QuadeTra.LiveStats.DataContracts.LanguageDto;
    using NamesFormat = QuadeTra.LiveStats.Basketball.Altavel.DataContracts.Printing.NamesFormat;

    [DataContract]
    public class ReportsSettingsViewModel
    {
        /// <summary>
        /// This is non-nullable here, unlike the optional Language and PersonNameFormat on
        /// ReportRequestViewModel.
        /// </summary>
        [DataMember(IsRequired = true, Name = "language")]
        public LanguageDto Language { get; set; }

        [DataMember(IsRequired = true, Name = "boxScoreType")]
        public BoxScoreType BoxScoreType { get; set; }

        [DataMember(IsRequired = true, Name = "namesFormat")]
        public NamesFormat NamesFormat { get; set; }

        [DataMember(IsRequired = true, Name = "isAllowedToChangeNamesFormat")]
        public bool IsAllowedToChangeNamesFormat { get; set; }
    }
}
