/*
 * Sets the fixture options for this desktop app. The constructor turns on a fixed set of optional
 * features in the FixtureConfiguration base, sets the date locale and allows unlimited timeouts.
 * Every instance ends up with the same values.
 */
using QuadeTra.LiveStats.Basketball.Configuration;
using QuadeTra.LiveStats.Basketball.DataContracts;

using QuadeTra.LiveStats.Basketball.Hubs.Match.Configuration;

namespace QuadeTra.LiveStats.Basketball.Altavan.WinDesktopApp.Infrastructure.Configurations
{
    public sealed class AltavanFixtureConfiguration : FixtureConfiguration
    {
        /// <summary>
        /// Jump-ball turnovers are always recorded with the simultaneous-possession subtype,
        /// because this property returns a constant rather than reading any state.
        /// </summary>
        public override ActionSubtypeDto JumpballTurnoverType => ActionSubtypeDto.JumpballSimultaneousPossession;

        public AltavanFixtureConfiguration()
        {
            IsExhibitionTeamTypeEnabled = true;
            IsTeamRecordEnabled = true;
            IsYearOfPlayerEnabled = true;
            MaxRosterSize = int.MaxValue; // No maximum.
            AreHomeAwayShirtNumbersUsed = true;
            DoesPeriodStartWithJumball = true;
            IsMemoEnabled = true;
            IsConferenceGameEnabled = true;
            IsTeamAdvantageEnabled = true;
            IsGenderSelectionEnabled = true;
            IsDeadBallReboundEnabled = true;
            IsTechnicalFoulButtonVisible = true;
            IsOneAndOneFreeThrowsEnabled = true;
            // The value is a culture name, so dates follow US formatting.
            DateLocale = "en-US";
            DisplayTimeoutsRegistered = true;
            TimeoutsCountingUnlimited = true;

            OnLicensingOverrideTvFeedToEnabled = true;
        }
    }
}
