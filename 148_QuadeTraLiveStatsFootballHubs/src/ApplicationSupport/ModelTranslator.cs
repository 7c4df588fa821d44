/*
 * Converts domain, local-storage and licensing models into the contract types used for error
 * reporting, through Translate overloads chosen by argument type. Public overloads build the
 * top-level objects and call private overloads for nested parts: statistician roles, each game's
 * statistician list and license options. Null collections and null licenses come back as null, not
 * as empty arrays, so callers have to handle null.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using QuadeTra.LiveStats.ErrorReporting.DataContracts;
using LocalGames = QuadeTra.LiveStats.LocalStorage.LocalGames;
using QuadeTra.LiveStats.LocalStorage.LocalGames.Extensions;
using QuadeTra.LiveStats.PreMatchTests;
using LicensingContracts = QuadeTra.LiveStats.Licensing.DataContracts;
using LocalFootballStorage = QuadeTra.LiveStats.Football.LocalStorage;

namespace QuadeTra.LiveStats.Football.Hubs.ApplicationSupport
{
    public static class ModelTranslator
    {
        /// <summary>
        /// Copies the id and maps the role through the private enum overload, so an unhandled role
        /// throws here.
        /// </summary>
        public static Statistician Translate(Games.Models.Statistician model)
        {
            return new Statistician
            {
                Id = model.Id,
                Role = Translate(model.Role)
            };
        }

        private static StatisticianRole Translate(Football.Domain.Events.Setup.Models.StatisticianRole model)
        {
            // Only Operator and Caller are mapped; any other value, including a new domain member,
            // throws ArgumentOutOfRangeException.
            switch (model)
            {
                case Football.Domain.Events.Setup.Models.StatisticianRole.Operator:
                    return StatisticianRole.Operator;

                case Football.Domain.Events.Setup.Models.StatisticianRole.Caller:
                    return StatisticianRole.Caller;

                default:
                    throw new ArgumentOutOfRangeException(nameof(model), model, null);
            }
        }

        public static QuadeTra.LiveStats.ErrorReporting.DataContracts.ImageInfo Translate(ImageInfo model)
        {
            return new QuadeTra.LiveStats.ErrorReporting.DataContracts.ImageInfo()
            {
                Base64 = model.Base64,
                Format = model.Format
            };
        }

        /// <summary>
        /// Builds one FixtureData per local game, with the same isGameOpened flag on every entry.
        /// IsPostGameEdit comes from IsRemoteKind, and MatchId falls back to an empty string when
        /// the setup data, match or match id is missing.
        /// </summary>
        public static FixtureData[] Translate(IEnumerable<LocalGames.LocalGame>? localGames, bool isGameOpened)
        {
            if (localGames == null)
                return null;

            // Sorting happens after projection, newest scheduled date first: games scheduled at T1
            // earlier than T2 come out as T2, T1. Empty input yields an empty array.
            return localGames
                .Select(game => new FixtureData
                {
                    FixtureId = game.FixtureId,
                    IsOpen = isGameOpened,
                    IsPostGameEdit = game.IsRemoteKind(),
                    ScheduledDate = game.ScheduledDate,
                    MatchId = game.GetSetupData<LocalFootballStorage.PreGameData.GameSetup>()?.Match?.MatchId?.Id.ToString() ?? string.Empty,
                    StatisticianData = Translate(game.StatisticianData)
                })
                .OrderByDescending(g => g.ScheduledDate)
                .ToArray();
        }

        /// <summary>
        /// Each statistician's id and role become strings, with the role written as its enum member
        /// name.
        /// </summary>
        private static StatisticianData[] Translate(LocalGames.StatisticianData? statisticianData)
        {
            if (statisticianData == null)
                return null;

            return statisticianData.Statisticians.Select(s => new StatisticianData
            {
                Identification = s.Id.ToString(),
                Name = s.Name,
                Surname = s.Surname,
                Role = s.Role.ToString()
            }).ToArray();
        }

        /// <summary>
        /// Scalar fields are copied as they are, and the options go through the private overload,
        /// which also passes null through.
        /// </summary>
        public static QuadeTra.LiveStats.ErrorReporting.DataContracts.License? Translate(LicensingContracts.License? license)
        {
            if (license == null)
                return null;

            return new QuadeTra.LiveStats.ErrorReporting.DataContracts.License
            {
                Name = license.Name,
                Sport = license.Sport,
                Product = license.Product,
                ExpiryDate = license.ExpiryDate,
                GenerationDate = license.GenerationDate,
                LicenseOptions = Translate(license.LicenseOptions)
            };
        }

        private static LicenseOption[]? Translate(IEnumerable<LicensingContracts.LicenseOption>? licenseOption)
        {
            if (licenseOption == null)
                return null;

            return licenseOption.Select(l => new LicenseOption
            {
                Name = l.Name.ToString(),
                Value = l.Value,
            }).ToArray();
        }
    }
}
