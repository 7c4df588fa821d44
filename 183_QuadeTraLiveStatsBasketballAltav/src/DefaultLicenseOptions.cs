/*
 * Baseline license settings: the constructor turns on every permission and display flag routed
 * through DefaultValue and sets the remaining flags explicitly.
 */
namespace QuadeTra.LiveStats.Basketball.Altavel.Domain
{
    public class DefaultLicenseOptions : LicenseOptions
    {
        /// <summary>
        /// One shared value for the permission and display flags, so changing it flips all of them
        /// at once while the literal assignments stay put.
        /// </summary>
        private const bool DefaultValue = true;

        public DefaultLicenseOptions()
        {
            AllowChangeRulesets = DefaultValue;
            // Location requirements and automatic free-throw rebounds start off.
            TurnoverLocationRequired = false;
            FoulLocationRequired = false;
            ApplyAutoTeamReboundsForFreeThrows = false;
            ApplyAutoDeadReboundsForFreeThrows = false;
            // Free-throw points count toward second-chance, turnover and fast-break totals by
            // default.
            IncludeFreeThrowsAsSecondChancePoints = true;
            IncludeFreeThrowsAsPointsFromTurnovers = true;
            IncludeFreeThrowsAsFastBreakPoints = true;
            SetReportHeader = DefaultValue;
            SetReportFooter = DefaultValue;
            SetBoxScore = DefaultValue;
            AllowChangeEfficiencyDisplay = DefaultValue;
            ChangeReportLanguage = DefaultValue;
            ChangeReportPack = DefaultValue;
            NameDisplayInternationalFormat = false;
            Scoreboard = DefaultValue;
            Tvfeed = DefaultValue;
            AllowUnregisteredPlayers = DefaultValue;
            AllowEditingPlayers = DefaultValue;
            AllowAddingPlayers = DefaultValue;
            AllowEditingOfficials = DefaultValue;
            AllowAddingOfficials = DefaultValue;
            AllowEditingGameDetails = DefaultValue;
            AllowEditingPlayerDetails = DefaultValue;
            ShowEfficiency = DefaultValue;
            // Post-game edits stay off even though the other editing permissions are on.
            AllowPostGameEdits = false;
        }
    }
}
