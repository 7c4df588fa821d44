/*
 * Turns user actions on output connections into repository calls: create, update, enable, disable
 * and remove. Each change ends in a Store or Remove, which persists the list and raises the event
 * that makes PublishingService rebuild its publishers.
 */
using System;

namespace QuadeTra.LiveStats.ALTAVAN.Compatibility.Shared.Output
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
            outputConnectionRepository.Remove(connectionId);
        }
        
        public void DisableConnection(Guid connectionId)
        {
            // GetConnection throws for an unknown id, so disabling a missing connection fails
            // rather than creating one.
            var connection = outputConnectionRepository.GetConnection(connectionId);
            connection.IsEnabled = false;
            outputConnectionRepository.Store(connection);
        }
        
        public void EnableConnection(Guid connectionId)
        {
            var connection = outputConnectionRepository.GetConnection(connectionId);
            connection.IsEnabled = true;

            // Storing under the same Id replaces the entry, and the Stored event leads
            // PublishingService to rebuild its publishers, including one for this connection.
            outputConnectionRepository.Store(connection);
        }

        public void CreateConnection(Guid connectionId, string title, 
            string location, string username, string password, OutputType type, SportType sportType, OutputFormat format, FileNameMode fileNameMode, string customFileName)
        {
            // New connections start enabled, so a publisher is started for them if the publishing
            // service is running.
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
                CustomFileName = customFileName,
                
            };
            // Store overwrites an existing entry with the same Id, so reusing an id replaces that
            // connection.
            outputConnectionRepository.Store(connection);
        }

        public void UpdateConnection(Guid connectionId, string title, 
            string location, string username, string password, OutputType type, SportType sportType, OutputFormat format, FileNameMode fileNameMode, string customFileName)
        {
            // IsEnabled is left as it was; every other field except Id is overwritten from the
            // arguments.
            var connection = outputConnectionRepository.GetConnection(connectionId);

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
