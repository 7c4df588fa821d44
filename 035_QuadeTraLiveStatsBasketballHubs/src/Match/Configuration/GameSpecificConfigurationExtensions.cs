/*
 * Picks the configuration variant that matches a game, by game type first and then, for standard
 * basketball, by gender. Any enum value not handled in either switch throws
 * ArgumentOutOfRangeException rather than falling back.
 */
using System;
using QuadeTra.LiveStats.Basketball.DataContracts;
using QuadeTra.LiveStats.Basketball.DataContracts.Events;

namespace QuadeTra.LiveStats.Basketball.Hubs.Match.Configuration;

public static class GameSpecificConfigurationExtensions
{
    public static TConfiguration Get<TConfiguration>(this IGameSpecificConfiguration<TConfiguration> configuration,
        GeneralGameInfoDto gameInfoDto)
    {
        // Wheelchair games ignore gender. For example, Basketball with Female returns Women, while
        // WheelchairBasketball with Male still returns Wheelchair.
        switch (gameInfoDto.GameType)
        {
            case GameTypeDto.Basketball:
                return GetGenderConfiguration(configuration, gameInfoDto.Gender);
            case GameTypeDto.WheelchairBasketball:
                return configuration.Wheelchair;
            default:
                throw new ArgumentOutOfRangeException(nameof(gameInfoDto.GameType), gameInfoDto.GameType,
                    "Unexpected GameTypeDto value encountered.");
        }
    }

    private static TConfiguration GetGenderConfiguration<TConfiguration>(
        IGameSpecificConfiguration<TConfiguration> configuration,
        GenderDto gender)
    {
        // Unspecified gender maps to the Default variant, so Default is reached only through
        // standard basketball.
        switch (gender)
        {
            case GenderDto.Male:
                return configuration.Men;
            case GenderDto.Female:
                return configuration.Women;
            case GenderDto.Unspecified:
                return configuration.Default;
            default:
                throw new ArgumentOutOfRangeException(nameof(gender), gender,
                    "Unexpected GenderDto value encountered.");
        }
    }
}
