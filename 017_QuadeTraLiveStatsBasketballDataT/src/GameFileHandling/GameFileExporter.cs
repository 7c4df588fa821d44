/*
 * Builds a GameFile for a fixture from its local game record, its stored events and its print
 * settings, stamped with a version-one header that names this application. Also derives a file
 * name from fields that Export fills in.
 */
using System;
using System.IO;
using System.Linq;

using QuadeTra.LiveStats.Basketball.DataContracts.Printing;
using QuadeTra.LiveStats.Basketball.DataTransfer.Extensions;
using QuadeTra.LiveStats.Configuration.Application;
using QuadeTra.LiveStats.Domain;
using QuadeTra.LiveStats.LocalStorage.LocalGames;
using QuadeTra.LiveStats.Utils.Extensions;
using QuadeTra.LiveStats.Synchronization.Time;

namespace QuadeTra.LiveStats.Basketball.DataTransfer.GameFileHandling
{
    public sealed class GameFileExporter : IGameFileExporter
    {
        private readonly IEventStore _eventStore;
        private readonly ILocalGameRepository _localGamesRepository;
        private readonly IPrintManager _printManager;
        private readonly IApplicationMetadata _applicationMetadata;

        public GameFileExporter(IEventStore eventStore, ILocalGameRepository localGamesRepository, IPrintManager printManager, IApplicationMetadata applicationMetadata)
        {
            _eventStore = eventStore;
            _localGamesRepository = localGamesRepository;
            _printManager = printManager;
            _applicationMetadata = applicationMetadata;
        }

        public GameFile Export(string fixtureId)
        {
            var localGame = _localGamesRepository.Get(fixtureId);
            // Events load before the null check on the game, and a null result from the store
            // leaves Events null rather than empty.
            var events = this._eventStore.Load(fixtureId)?.ToArray();

            // Without a local game there is no metadata to write, so the export stops with
            // NoDataToExport; missing events alone do not stop it.
            if (localGame is null)
            {
                throw new GameFileExportException(ExportErrorCode.NoDataToExport);
            }

            // Converting from local game state and finish type to game file state and finish type.
            GameFileHeader header = new GameFileHeader
            {
                Version = GameFileVersion.V1,
                CreatedAtUtc = SynchronizedDateTime.GetUtcNow(),
                ApplicationName = _applicationMetadata.ApplicationId,
                ApplicationVersion = _applicationMetadata.VersionInfo.BuildVersion
            };

            // The local state is split in two: Mode from ToGameFileState and MatchFinish from
            // ToGameFileFinishType. EndedEarly becomes Completed with Early, Completed becomes
            // Completed with Regular, and every other state has a null finish.
            GameFile result = new GameFile
            {
                Header = header,
                FixtureId = fixtureId,
                GameId = localGame.GameId,
                GameKind = localGame.GameKind,
                Events = events,
                CompetitionName = localGame.CompetitionName,
                ScheduledDateUtc = localGame.ScheduledDate.ChangeKindToUtc(), //Needs to be a UTC value or we get timezone conversion issues.
                LastUpdatedOn = localGame.LastUpdatedAtUtc, // UTC value.
                Mode = localGame.GameState.ToGameFileState(),
                MatchFinish = localGame.GameState.ToGameFileFinishType(),
                Team1Name = localGame.TeamOneName,
                Team1Code = localGame.TeamOneCode,
                Team2Name = localGame.TeamTwoName,
                Team2Code = localGame.TeamTwoCode,
                DwhData = localGame.SetupData,
                SetupDataVersion = localGame.SetupDataVersion,
                PrintSettings = _printManager.GetPrintSettings(fixtureId)
            };
            return result;
        }

        public string GetFileName(GameFile file)
        {
            // Each part prefers the short form when it is not null or whitespace: the game id over
            // the fixture id, and each team code over its team name.
            var gameId = string.IsNullOrWhiteSpace(file.GameId) ? file.FixtureId : file.GameId;
            var team1 = string.IsNullOrWhiteSpace(file.Team1Code) ? file.Team1Name : file.Team1Code;
            var team2 = string.IsNullOrWhiteSpace(file.Team2Code) ? file.Team2Name : file.Team2Code;
            var invalidChars = Path.GetInvalidFileNameChars();
            // Team names can hold characters that file names do not allow, such as a slash. If
            // either chosen team part has one, both teams are dropped rather than cleaned, which
            // gives yyyyMMdd - gameId.fls.
            if(team1.Any(c => invalidChars.Contains(c)) || team2.Any(c => invalidChars.Contains(c)))
            {
                return $"{file.ScheduledDateUtc:yyyyMMdd} - {gameId}.fls";
            }
            // For example, codes ABC and XYZ with game id G7 give ABC vs XYZ - yyyyMMdd - G7.fls,
            // with the date taken from the UTC scheduled date.
            return $"{team1} vs {team2} - {file.ScheduledDateUtc:yyyyMMdd} - {gameId}.fls";
        }
    }
}
