/*
 * Maps the game's weather condition to localized resource text for reports. The GameDetails
 * overload guards against missing game details and forwards the condition to the enum overload.
 * Null details give empty text, and so does any condition without a case.
 */
using QuadeTra.LiveStats.Football.Domain.Events.Setup.Models;
using QuadeTra.LiveStats.Football.ReportingService.Properties;
using QuadeTra.LiveStats.Football.ReportingService.Reports.Models.GameSetup;
using GameDetails = QuadeTra.LiveStats.Football.ReportingService.Reports.Models.GameSetup.GameDetails;

namespace QuadeTra.LiveStats.Football.ReportingService.Formatting
{
    public static class WeatherFormattingExtensions
    {
        public static string FormatWeather(this GameDetails gameDetails)
        {
            return gameDetails != null
                ? gameDetails.WeatherCondition.FormatWeather()
                : string.Empty;
        }

        public static string FormatWeather(this WeatherCondition weather)
        {
            switch (weather)
            {
                case WeatherCondition.Sun:
                    return Resources.Sunny;
                case WeatherCondition.Clouds:
                    return Resources.Cloudy;
                case WeatherCondition.Rain:
                    return Resources.Rainy;
                case WeatherCondition.Snow:
                    return Resources.Snowy;
                case WeatherCondition.Fog:
                    return Resources.Foggy;
                case WeatherCondition.PartlyCloudy:
                    return Resources.PartlyCloudy;
                case WeatherCondition.Wind:
                    return Resources.Windy;
                // A roofed venue is reported as indoor rather than as a weather state.
                case WeatherCondition.Roof:
                    return Resources.Indoor;
                // Any condition value without a case prints nothing instead of failing.
                default:
                    return string.Empty;
            }
        }
    }
}
