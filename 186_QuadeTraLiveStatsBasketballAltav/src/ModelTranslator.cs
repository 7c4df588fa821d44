/*
 * Converts records between the SQLite row classes under Data and the storage models that callers
 * use, with one Translate overload per direction for each record type. Every overload returns null
 * for null input, so callers can pass a Find result straight through without checking it. Games
 * cast their enum fields to and from ints and pass both dates through ChangeKindToUtc only on the
 * way out. Licenses copy the same six fields both ways. Publish status converts only from row to
 * model.
 */
namespace QuadeTra.LiveStats.Basketball.Altavel.LocalStorage.Sqlite
{
    using QuadeTra.LiveStats.Basketball.Altavel.LocalStorage.LocalGames;
    using QuadeTra.LiveStats.Basketball.Altavel.LocalStorage.Printing;
    using QuadeTra.LiveStats.Basketball.Altavel.LocalStorage.Licenses;
    using QuadeTra.LiveStats.Basketball.Altavel.LocalStorage.Publishing;

    using DataContracts = QuadeTra.LiveStats.Basketball.Altavel.DataContracts;
    using LocalSettings = QuadeTra.LiveStats.Basketball.Altavel.LocalStorage.ApplicationSettings;
    using Utils.Extensions;

    internal static class ModelTranslator
    {
        /// <summary>
        /// Mode uses a plain cast, so a stored int with no matching MatchStateDto member still
        /// comes back as that number instead of failing. A null UiNamesFormat column becomes
        /// NamesFormat value 0; for example, a row saved before that column held data reads back as
        /// 0.
        /// </summary>
        public static LocalGame Translate(Data.LocalGame item)
        {
            if (item == null)
            {
                return null;
            }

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
                Mode = (DataContracts.MatchStateDto)item.Mode,
                IsRemoteGame = item.IsRemoteGame,
                RemoteGameLockKey = item.RemoteGameLockKey,
                SetupData = item.SetupData,
                UiNamesFormat = (DataContracts.NamesFormat)(item.UiNamesFormat ?? 0)
            };
        }

        /// <summary>
        /// The dates are copied as they are here, with no kind change. Mode and UiNamesFormat are
        /// stored as their numeric enum values, so renumbering those enums would change the meaning
        /// of rows already saved.
        /// </summary>
        public static Data.LocalGame Translate(LocalGame item)
        {
            if (item == null)
            {
                return null;
            }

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
                       Mode = (int)item.Mode,
                       IsRemoteGame = item.IsRemoteGame,
                       RemoteGameLockKey = item.RemoteGameLockKey,
                       SetupData = item.SetupData,
                       UiNamesFormat = (int?)item.UiNamesFormat
                   };
        }

        /// <summary>
        /// Copies the six license fields; the row's LocalId is not carried into the model.
        /// </summary>
        public static License Translate(Data.License item)
        {
            if (item == null)
            {
                return null;
            }

            return new License
                       {
                           LicenseKey = item.LicenseKey,
                           Name = item.Name,
                           IsPersonal = item.IsPersonal,
                           IsTesting = item.IsTesting,
                           LicenseData = item.LicenseData,
                           LastTimeUpdatedUtc = item.LastTimeUpdatedUtc
                       };
        }

        /// <summary>
        /// LocalId stays unset on the new row; AddLicense assigns it before saving.
        /// </summary>
        public static Data.License Translate(License item)
        {
            if (item == null)
            {
                return null;
            }

            return new Data.License
                       {
                           LicenseKey = item.LicenseKey,
                           Name = item.Name,
                           IsPersonal = item.IsPersonal,
                           IsTesting = item.IsTesting,
                           LicenseData = item.LicenseData,
                           LastTimeUpdatedUtc = item.LastTimeUpdatedUtc
                       };
        }

        /// <summary>
        /// Only the row-to-model direction exists for publish status; writes go through Repository,
        /// which edits the Data row directly.
        /// </summary>
        public static FixturePublishStatus Translate(Data.FixturePublishStatus item)
        {
            if (item == null)
            {
                return null;
            }

            return new FixturePublishStatus
            {
                FixtureId = item.FixtureId,
                LastAcknowlegedMessageId = item.LastAcknowlegedMessageId
            };
        }
    }
}
