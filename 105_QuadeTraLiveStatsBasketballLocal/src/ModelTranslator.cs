/*
 * Converts between the storage records in the nested Data namespace and the local-storage models,
 * so the SQLite layer can load and save games, licenses, publish status, in-venue feed access and
 * scoreboard settings. Every overload returns null for a null input and otherwise builds a new
 * object field by field. Enums are stored as integers, client ids as Guid text and access levels
 * as comma-separated text. Most kinds have a pair of overloads, one per direction.
 */
using System;
using System.Linq;
using QuadeTra.LiveStats.Basketball.DataContracts;
using QuadeTra.LiveStats.Basketball.LocalStorage.InVenueFeed;
using QuadeTra.LiveStats.Basketball.LocalStorage.Licenses;
using QuadeTra.LiveStats.Basketball.LocalStorage.LiveScoreboard;
using QuadeTra.LiveStats.Basketball.LocalStorage.LocalGames;
using QuadeTra.LiveStats.Basketball.LocalStorage.Publishing;
using QuadeTra.LiveStats.Utils.Extensions;

namespace QuadeTra.LiveStats.Basketball.LocalStorage.Sqlite
{
    internal static class ModelTranslator
    {
        public static LocalGame Translate(Data.LocalGame item)
        {
            if (item == null) return null;
            return new LocalGame
            {
                FixtureId = item.FixtureId,
                GameId = item.GameId,
                CompetitionName = item.CompetitionName,
                LastUpdatedOn = item.LastUpdatedOn.ChangeKindToUtc(),
                ScheduledDate = item.ScheduledDate.ChangeKindToUtc(),
                Team1Name = item.Team1Name,
                Team1Code = item.Team1Code,
                Team2Name = item.Team2Name,
                Team2Code = item.Team2Code,
                Mode = (MatchStateDto) item.Mode,
                IsRemoteGame = item.IsRemoteGame,
                RemoteGameFileLastModificationTimeStampUtc = item.RemoteGameFileLastModificationTimeStampUtc,
                SetupData = item.SetupData,
                UiNamesFormat = (NamesFormat) (item.UiNamesFormat ?? 0),
                ArchivedTime = item.ArchivedTime
            };
        }

        public static Data.LocalGame Translate(LocalGame item)
        {
            if (item == null) return null;
            return new Data.LocalGame
            {
                FixtureId = item.FixtureId,
                GameId = item.GameId,
                CompetitionName = item.CompetitionName,
                LastUpdatedOn = item.LastUpdatedOn,
                ScheduledDate = item.ScheduledDate,
                Team1Name = item.Team1Name,
                Team1Code = item.Team1Code,
                Team2Name = item.Team2Name,
                Team2Code = item.Team2Code,
                Mode = (int) item.Mode,
                IsRemoteGame = item.IsRemoteGame,
                RemoteGameFileLastModificationTimeStampUtc = item.RemoteGameFileLastModificationTimeStampUtc,
                SetupData = item.SetupData,
                UiNamesFormat = (int) item.UiNamesFormat,
                ArchivedTime = item.ArchivedTime
            };
        }

        public static License Translate(Data.License item)
        {
            if (item == null) return null;
            return new License
            {
                LicenseKey = item.LicenseKey,
                Name = item.Name,
                IsPersonal = item.IsPersonal,
                IsTesting = item.IsTesting,
                LicenseData = item.LicenseData,
                LastTimeUpdatedUtc = item.LastTimeUpdatedUtc,
                ExpiresAt = item.IsPersonal ? DateTime.MinValue : item.ExpiresAt,
                IsAvailable = item.IsAvailable
            };
        }

        public static Data.License Translate(License item)
        {
            if (item == null) return null;
            return new Data.License
            {
                LicenseKey = item.LicenseKey,
                Name = item.Name,
                IsPersonal = item.IsPersonal,
                IsTesting = item.IsTesting,
                LicenseData = item.LicenseData,
                LastTimeUpdatedUtc = item.LastTimeUpdatedUtc,
                ExpiresAt = item.IsPersonal ? DateTime.MinValue : item.ExpiresAt,
                IsAvailable = item.IsAvailable
            };
        }

        /// <summary>
        /// Publish status has only this load direction here, with no matching overload from the
        /// model back to Data.FixturePublishStatus.
        /// </summary>
        public static FixturePublishStatus Translate(Data.FixturePublishStatus item)
        {
            if (item == null) return null;
            return new FixturePublishStatus
            {
                FixtureId = item.FixtureId,
                LastAcknowlegedMessageId = item.LastAcknowlegedMessageId
            };
        }

        public static InVenueFeedAccess Translate(Data.InVenueFeedLicence item)
        {
            if (item == null) return null;
            return new InVenueFeedAccess
            {
                Id = Guid.Parse(item.ClientId),
                AccessLevels = item.AccessLevels.Split(',').Select(int.Parse).ToArray(),
                KeyHash = item.KeyHash,
                RowHash = item.RowHash
            };
        }

        public static Data.InVenueFeedLicence Translate(InVenueFeedAccess item)
        {
            if (item == null) return null;
            return new Data.InVenueFeedLicence
            {
                ClientId = item.Id.ToString(),
                AccessLevels = string.Join(",", item.AccessLevels),
                KeyHash = item.KeyHash,
                RowHash = item.RowHash
            };
        }

        public static LiveScoreboardSettings Translate(Data.LiveScoreboardSettings item)
        {
            if (item == null) return null;
            return new LiveScoreboardSettings
            {
                FixtureId = item.FixtureId,
                Type = (ScoreboardType?) item.Type,
                BotNumber = item.BotNumber,
                IpAddress = item.IpAddress
            };
        }

        public static Data.LiveScoreboardSettings Translate(LiveScoreboardSettings item)
        {
            if (item == null) return null;
            // FixtureId goes through the Data constructor while the remaining fields are set in
            // the initializer.
            return new Data.LiveScoreboardSettings(item.FixtureId)
            {
                Type = (int?) item.Type,
                BotNumber = item.BotNumber,
                IpAddress = item.IpAddress
            };
        }
    }
}
