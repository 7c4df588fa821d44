/*
 * Turns actions on output connections into repository calls. Each method reads or builds an
 * OutputConnection, sets fields and stores it back, so every change is persisted and raises the
 * repository's stored or removed event.
 */
using System;

namespace QuadeTra.LiveStats.ALTAVAN.InArenaUtility.Domain.OutputConnections
{
    public class OutputConnectionService
    {
        private readonly OutputConnectionRepository outputConnectionRepository;

        public OutputConnectionService(OutputConnectionRepository outputConnectionRepository)
        {
            this.outputConnectionRepository = outputConnectionRepository;
        }

        public void RemoveConnection(Guid connectionId)
        {
            // Unknown ids do not throw; the repository still rewrites its file and raises the
            // removed event.
            outputConnectionRepository.Remove(connectionId);
        }

        public void DisableConnection(Guid connectionId)
        {
            // Throws InvalidOperationException for an unknown id, so disabling a missing
            // connection fails instead of creating one.
            OutputConnection outputConnection = outputConnectionRepository.GetConnection(connectionId);
            outputConnection.IsEnabled = false;

            outputConnectionRepository.Store(outputConnection);
        }

        public void EnableConnection(Guid connectionId)
        {
            // Same path as DisableConnection, with the flag set to true.
            OutputConnection outputConnection = outputConnectionRepository.GetConnection(connectionId);
            outputConnection.IsEnabled = true;

            outputConnectionRepository.Store(outputConnection);
        }

        public void CreateConnection(Guid connectionId, string title, string location, string username, string password, OutputType type, SportType sportType, OutputFormat format, FileNameMode fileNameMode, string customFileName)
        {
            // New connections always start enabled. If the Guid already exists, Store overwrites
            // that entry rather than rejecting it.
            var connection = new OutputConnection
            {
                Id = connectionId,
                IsEnabled = true,
                Location = location,
                OutputType = type,
                Password = password,
                SportType = sportType,
                Title = title,
                User = username,
                Format = format,
                FileNameMode = fileNameMode,
                CustomFileName = customFileName
            };

            outputConnectionRepository.Store(connection);
        }

        public void UpdateConnection(Guid connectionId, string title, string location, string username, string password, OutputType type, SportType sportType, OutputFormat format, FileNameMode fileNameMode, string customFileName)
        {
            // Throws for an unknown id. Id and IsEnabled are kept; every other editable field is
            // replaced.
            OutputConnection connection = outputConnectionRepository.GetConnection(connectionId);

            connection.Location = location;
            connection.OutputType = type;
            connection.Password = password;
            connection.SportType = sportType;
            connection.Title = title;
            connection.User = username;
            connection.Format = format;
            connection.FileNameMode = fileNameMode;
            connection.CustomFileName = customFileName;

            outputConnectionRepository.Store(connection);
        }
    }
}
