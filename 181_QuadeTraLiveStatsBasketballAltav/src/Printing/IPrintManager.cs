/*
 * Printing contract keyed by fixture id. An implementation returns default and stored settings and
 * a print language for a fixture, and applies or removes stored settings. It prints PDF bytes
 * either for a fixture or with an explicit printer, copy count and duplex choice. The enums name
 * the box score and report kinds.
 */
using QuadeTra.LiveStats.DataContracts;
using System.Runtime.Serialization;

namespace QuadeTra.LiveStats.Basketball.Altavel.DataContracts.Printing
{
    public interface IPrintManager
    {
        PrintSettings GetDefaultPrintSettings(string fixtureId);

        /// <summary>
        /// Returns a nullable value type, so an implementation can report that a fixture has no
        /// print language.
        /// </summary>
        LanguageDto? GetFixturePrintLanguage(string fixtureId);

        void PrintPdf(string fixtureId, byte[] pdfBytes);

        void PrintPdf(byte[] pdfBytes, string printerName, int numberOfCopies, bool twoSided);

        void QuickPrintPdf(string fixtureId, byte[] pdfBytes);

        void ApplySettings(string fixtureId, FixturePrintAndReportSettings settings);

        FixturePrintAndReportSettings GetPrintSettings(string fixtureId);

        void RemoveFixtureSettings(string fixtureId);
    }

    [DataContract]
    public enum BoxScoreType
    {
        [EnumMember(Value = "standardBoxScore")]      Standard = 0,
        [EnumMember(Value = "altavelBoxScore")]          Altavel = 1,
        [EnumMember(Value = "advancedBoxScore")]      Advanced = 2,
    }

    [DataContract]
    public enum ReportType
    {
        /// <summary>
        /// The first three numbers match BoxScoreType (0–2), but the texts differ for the standard
        /// box score: 'boxScore' here against 'standardBoxScore' there, so convert by number or by
        /// member, not by text.
        /// </summary>
        [EnumMember(Value = "boxScore")]          StandardBoxScore = 0,
        [EnumMember(Value = "altavelBoxScore")]      AltavelBoxScore = 1,
        [EnumMember(Value = "advancedBoxScore")]  AdvancedBoxScore = 2,
        [EnumMember(Value = "playByPlay")]        PlayByPlay = 3,
        [EnumMember(Value = "playByPlayScoring")] PlayByPlayScoring = 4,
        [EnumMember(Value = "quarterByQuarter")]  QuarterByQuarter = 5,
        [EnumMember(Value = "scoreSheet")]        ScoreSheet = 6,
        [EnumMember(Value = "shotAreas")]         ShotAreas = 7,
        [EnumMember(Value = "shotChart")]         ShotChart = 8,
        [EnumMember(Value = "playerEvaluation")]  PlayerEvaluation = 9,
        [EnumMember(Value = "startList")]         StartList = 10,
        [EnumMember(Value = "lineUpAnalysis")]    LineUpAnalysis = 11,
        [EnumMember(Value = "rotationsSummary")]  RotationsSummary = 12,
        [EnumMember(Value = "playerPlusMinus")]   PlayerPlusMinus = 13,
    }
}
