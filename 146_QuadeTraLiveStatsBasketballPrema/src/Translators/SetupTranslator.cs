/*
 * Maps a prematch fixture's basketball setup, period setup and timeout setup onto the local
 * storage Setup model. Missing sections become null fields rather than errors. Durations are
 * converted from TimeSpan to whole seconds or minutes by truncation, and the timeout style string
 * is matched case-insensitively.
 */
using QuadeTra.LiveStats.Basketball.LocalStorage.Models.V2;
using QuadeTra.LiveStats.Prematch.Contracts.V1.Basketball;
using BasketballPeriodsSetupDto = QuadeTra.LiveStats.Prematch.Contracts.V1.Basketball.PeriodsSetupDto;
using BasketballTimeoutsSetupDto = QuadeTra.LiveStats.Prematch.Contracts.V1.Basketball.TimeoutsSetupDto;

namespace QuadeTra.LiveStats.Basketball.Prematch.Translators;

public static class SetupTranslator
{
    public static Setup TranslateSetup(this FixtureDto fixture)
    {
        return new Setup
        {
            // Basketball
            FoulsBeforeBonus = fixture.Setup?.FoulsBeforeBonus,
            CustomEfficiencyFormula = fixture.Setup?.CustomEfficiencyFormula,
            FoulsPersonal = fixture.Setup?.FoulsPersonal,
            FoulsTechnical = fixture.Setup?.FoulsPersonal, // was disqualifying in V1, is now the same as personal.
            ShotClock = (int?)fixture.Setup?.ShotClock?.TotalSeconds,
            // Additionals
            Periods = fixture.PeriodsSetup.Translate(),
            Timeouts = fixture.TimeoutsSetup.Translate(),
            SinBinTime = null,
            WarmupTime = null,
        };
    }

    private static Periods? Translate(this BasketballPeriodsSetupDto? periods)
    {
        // A null section yields null Periods rather than an object with empty fields.
        if (ReferenceEquals(periods, null)) return null;

        return new Periods
        {
            NumberOfPeriods = periods.NumberOfPeriods,
            PeriodLength = periods.PeriodLength.ToMinutes(),
            ExtraTimeLength = periods.ExtraTimeLength.ToMinutes(),
            BreakPeriod = periods.BreakPeriodLength.ToMinutes(),
            BreakHalfTime = periods.BreakHalfTimeLength.ToMinutes(),
            ExtraTime = periods.IsExtraTimeEnabled,
        };
    }

    /// <summary>
    /// Casts TotalMinutes to int, dropping the fraction, so 10 minutes 30 seconds gives 10; a null
    /// span gives null.
    /// </summary>
    private static int? ToMinutes(this TimeSpan? timeSpan) => timeSpan?.TotalMinutes is { } minutes
        ? (int)minutes
        : null;
    
    /// <summary>
    /// The parameter named periods holds the timeouts setup; a null section returns null.
    /// </summary>
    private static Timeouts? Translate(this BasketballTimeoutsSetupDto? periods)
    {
        if (ReferenceEquals(periods, null)) return null;

        return new Timeouts
        {
            TimeoutsAllowed = periods.TimeoutsAllowed,
            TimeoutsHalf1 = periods.TimeoutsHalf1,
            TimeoutsHalf2 = periods.TimeoutsHalf2,
            TimeoutsPeriod1 = periods.TimeoutsPeriod1,
            TimeoutsPeriod2 = periods.TimeoutsPeriod2,
            TimeoutsPeriod3 = periods.TimeoutsPeriod3,
            TimeoutsPeriod4 = periods.TimeoutsPeriod4,
            TimeoutsExtraTime = periods.TimeoutsExtraTime,
            TimeoutsStyle = periods.TimeoutsStyle?.ToUpperInvariant() switch
            {
                "HALF" => TimeoutsStyle.Half,
                "PERIOD" => TimeoutsStyle.Period,
                "UNLIMITED" => TimeoutsStyle.Unlimited,
                _ => null,
            },
        };
    }
}
