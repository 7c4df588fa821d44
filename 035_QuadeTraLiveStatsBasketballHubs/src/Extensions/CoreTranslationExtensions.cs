/*
 * Translates enums from local storage, game models, configuration and signature models into the
 * values used by hub events, commands, rulesets and application support. Each method is a
 * stateless switch that throws ArgumentOutOfRangeException, with the rejected value attached, when
 * a non-null input has no case. The two nullable overloads treat absence differently: a missing
 * foul-types version stays null, while a missing location collapses to Undefined.
 */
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
    using Location = QuadeTra.LiveStats.Basketball.LocalStorage.Location;

    public static class CoreTranslationExtensions
    {
        /// <summary>
        /// The source type is written from global:: so that it resolves from the root namespace. A
        /// partial name starting with LocalStorage would first find the Basketball.LocalStorage
        /// namespace visible from this namespace.
        /// </summary>
        public static NamesFormat ToEventNamesFormat(this global::QuadeTra.LiveStats.LocalStorage.NamesFormat namesFormat)
        {
            switch (namesFormat)
            {
                case global::QuadeTra.LiveStats.LocalStorage.NamesFormat.Local:
                    return NamesFormat.Local;

                case global::QuadeTra.LiveStats.LocalStorage.NamesFormat.International:
                    return NamesFormat.International;

                default:
                    throw new ArgumentOutOfRangeException(nameof(namesFormat), namesFormat, null);
            }
        }

        /// <summary>
        /// Null passes through as null, so the ruleset side can still tell that no foul-types
        /// version was set. Only a non-null value outside the two listed versions throws.
        /// </summary>
        public static Rulesets.Services.FoulTypesVersion? ToRulesetFoulTypesVersion(this LocalStorage.FoulTypesVersion? value)
        {
            if (value.HasValue)
            {
                switch (value.Value)
                {
                    case LocalStorage.FoulTypesVersion.FoulTypes2025:
                        return Rulesets.Services.FoulTypesVersion.FoulTypes2025;
                    case LocalStorage.FoulTypesVersion.FoulTypes2026:
                        return Rulesets.Services.FoulTypesVersion.FoulTypes2026;
                    default:
                        throw new ArgumentOutOfRangeException(nameof(value), value, null);
                }
            }

            return null;
        }
        /// <summary>
        /// Null and Location.Undefined both become LocationDto.Undefined, so callers cannot tell an unset
        /// location from an explicit Undefined.
        /// </summary>
        public static LocationDto ToEventLocation(this Location? value)
        {
            if (value.HasValue)
            {
                switch (value.Value)
                {
                    case Location.Undefined:
                        return LocationDto.Undefined;
                    case Location.Left:
                        return LocationDto.Left;
                    case Location.Right:
                        return LocationDto.Right;
                    default:
                        // Reached only for a non-null value outside the three listed members, for
                        // example a cast integer.
                        throw new ArgumentOutOfRangeException(nameof(value), value, null);
                }
            }

            return LocationDto.Undefined;
        }

        /// <summary>
        /// Maps the manual and remote kinds by name. Any other value throws with that value
        /// included in the exception.
        /// </summary>
        public static GameKind ToHubGameKind(this Models.GameKind gameKind)
        {
            switch (gameKind)
            {
                case Models.GameKind.Manual:
                    return GameKind.Manual;

                case Models.GameKind.Remote:
                    return GameKind.Remote;

                default:
                    throw new ArgumentOutOfRangeException(nameof(gameKind), gameKind, null);
            }
        }

        /// <summary>
        /// Several game states share one hub state, so the result cannot be mapped back to a single
        /// game state. SetupCompleted is shown as NotStarted, and the remaining states are grouped
        /// as traced below.
        /// </summary>
        public static MatchStateDto ToHubGameState(this Models.GameState value)
        {
            switch (value)
            {
                case Models.GameState.SetupCompleted:
                    return MatchStateDto.NotStarted;

                case Models.GameState.PreGame:
                    return MatchStateDto.PreGame;

                case Models.GameState.InProgress:
                    return MatchStateDto.InGame;

                case Models.GameState.Completed:
                    return MatchStateDto.Completed;

                // Finished is reported as InGame, the same as InProgress. Only Finalized or
                // FinalLocked produce MatchStateDto.Finished, so a client sees the match end only
                // once one of those states is reached.
                case Models.GameState.Finished:
                    return MatchStateDto.InGame;

                case Models.GameState.Finalized:
                case Models.GameState.FinalLocked:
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

        /// <summary>
        /// Converts a signature model status into the command-side status by matching names.
        /// Pending, Absent and Signed are the only accepted values, and anything else throws with
        /// the value attached.
        /// </summary>
        public static SignatureStatus ToCommandSignatureStatus(this Signatures.Models.SignatureStatus value)
        {
            switch (value)
            {
                case Signatures.Models.SignatureStatus.Pending:
                    return SignatureStatus.Pending;

                case Signatures.Models.SignatureStatus.Absent:
                    return SignatureStatus.Absent;

                case Signatures.Models.SignatureStatus.Signed:
                    return SignatureStatus.Signed;

                default:
                    throw new ArgumentOutOfRangeException(nameof(value), value, null);
            }
        }
    }
}
