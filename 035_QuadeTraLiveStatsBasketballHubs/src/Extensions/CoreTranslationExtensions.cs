using System;
using QuadeTra.LiveStats.Basketball.LocalStorage;
using QuadeTra.LiveStats.Basketball.Rulesets.Services;
using QuadeTra.LiveStats.Hubs.Game.Models;

namespace QuadeTra.LiveStats.Basketball.Hubs.Extensions
{
    using QuadeTra.LiveStats.Basketball.Configuration;
    using QuadeTra.LiveStats.Basketball.Domain.Commands;
    using QuadeTra.LiveStats.Basketball.DataContracts;
    using QuadeTra.LiveStats.Basketball.DataContracts.Events;

    /// <summary>
    /// Translates stored and domain enums into the forms sent to hub clients and commands; each
    /// method throws ArgumentOutOfRangeException for any member it does not map, so a new enum
    /// member needs a case here.
    /// </summary>
    public static class CoreTranslationExtensions
    {
        public static NamesFormat ToEventNamesFormat(this global::QuadeTra.LiveStats.LocalStorage.NamesFormat namesFormat)
        {
            switch (namesFormat)
            {
                case global::QuadeTra.LiveStats.LocalStorage.NamesFormat.DisplayAsEntered:
                    return NamesFormat.DisplayAsEntered;

                case global::QuadeTra.LiveStats.LocalStorage.NamesFormat.NameOnly:
                    return NamesFormat.NameOnly;

                default:
                    throw new ArgumentOutOfRangeException(nameof(namesFormat), namesFormat, null);
            }
        }

        /// <summary>
        /// Null passes through as null, while a non-null value that is not mapped throws.
        /// </summary>
        public static Rulesets.Services.FoulTypesVersion? ToRulesetFoulTypesVersion(this LocalStorage.FoulTypesVersion? value)
        {
            if (value.HasValue)
            {
                switch (value.Value)
                {
                    case LocalStorage.FoulTypesVersion.May2025:
                        return Rulesets.Services.FoulTypesVersion.May2025;
                    case LocalStorage.FoulTypesVersion.May2026:
                        return Rulesets.Services.FoulTypesVersion.May2026;
                    default:
                        throw new ArgumentOutOfRangeException(nameof(value), value, null);
                }
            }

            return null;
        }
        /// <summary>
        /// Null and Location.None both become LocationDto.None, so callers cannot tell an unset
        /// location from an explicit None.
        /// </summary>
        public static LocationDto ToEventLocation(this Location? value)
        {
            if (value.HasValue)
            {
                switch (value.Value)
                {
                    case Location.None:
                        return LocationDto.None;
                    case Location.Arena:
                        return LocationDto.Arena;
                    case Location.Court:
                        return LocationDto.Court;
                    default:
                        throw new ArgumentOutOfRangeException(nameof(value), value, null);
                }
            }

            return LocationDto.None;
        }

        public static GameKind ToHubGameKind(this Models.GameKind gameKind)
        {
            switch (gameKind)
            {
                case Models.GameKind.Default:
                    return GameKind.Default;

                case Models.GameKind.Training:
                    return GameKind.Training;

                default:
                    throw new ArgumentOutOfRangeException(nameof(gameKind), gameKind, null);
            }
        }

        /// <summary>
        /// Several internal states merge into fewer hub states, so this mapping cannot be reversed.
        /// </summary>
        public static MatchStateDto ToHubGameState(this Models.GameState value)
        {
            switch (value)
            {
                case Models.GameState.Configured:
                    return MatchStateDto.Configured;

                case Models.GameState.Pregame:
                    return MatchStateDto.Pregame;

                case Models.GameState.InProgress:
                    return MatchStateDto.InProgress;

                case Models.GameState.Complete:
                    return MatchStateDto.Complete;

                // Unofficial results still count as in progress for clients, just flagged as
                // unofficial.
                case Models.GameState.UnofficialResults:
                    return MatchStateDto.InProgressUnofficial;

                // Final results and ready-to-export look the same to clients; both report
                // Finished.
                case Models.GameState.FinalResults:
                case Models.GameState.ReadyToExport:
                    return MatchStateDto.Finished;

                default:
                    throw new ArgumentOutOfRangeException(nameof(value), value, null);
            }
        }

        /// <summary>
        /// Only Fiba and Altavan have an application type; any other league throws.
        /// </summary>
        public static ApplicationSupport.ApplicationType ToHubApplicationType(this League league)
        {
            switch (league)
            {
                case League.Fiba:
                    return ApplicationSupport.ApplicationType.Fiba;

                case League.Altavan:
                    return ApplicationSupport.ApplicationType.Altavan;

                default:
                    throw new ArgumentOutOfRangeException(nameof(league), league, null);
            }
        }

        public static SignatureStatus ToCommandSignatureStatus(this Signatures.Models.SignatureStatus value)
        {
            switch (value)
            {
                case Signatures.Models.SignatureStatus.NoSignatures:
                    return SignatureStatus.NoSignatures;

                case Signatures.Models.SignatureStatus.NameOnly:
                    return SignatureStatus.NameOnly;

                case Signatures.Models.SignatureStatus.ImageAndName:
                    return SignatureStatus.ImageAndName;

                default:
                    throw new ArgumentOutOfRangeException(nameof(value), value, null);
            }
        }
    }
}
