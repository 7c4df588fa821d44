/*
 * Contract for a service that is started for a sport type and publishes content in several output
 * formats, reporting running, failed and disabled counts and the last error per connection.
 */
using System;
using System.Collections.Generic;
using QuadeTra.LiveStats.ALTAVAN.Compatibility.Shared.Output;

namespace QuadeTra.LiveStats.ALTAVAN.Compatibility.Shared.Publishing
{
    public interface IPublishingService
    {
        bool IsRunning { get; }
        int RunningCount { get; }
        int FailedCount { get; }
        int DisabledCount { get; }
        event EventHandler<PublishingServiceStatusChangedArgs> StatusChanged;

        void SetSportType(SportType configuredSportType);
        IEnumerable<OutputFormat> GetUsedFormats();
        string GetLastErrorForConnection(Guid connectionId);
        void Start(SportType configuredSportType);
        void Stop();
        /// <summary>
        /// Contents holds one byte array per output format, and the decorator supplies the file
        /// names.
        /// </summary>
        void Publish(IFileNameDecorator fileNameDecorator, IReadOnlyDictionary<OutputFormat, byte[]> contents);
    }
}
