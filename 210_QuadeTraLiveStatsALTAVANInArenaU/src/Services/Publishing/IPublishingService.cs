/*
 * Runs publishing for a configured sport type. Start and Stop control it; the counts report
 * running, failed and disabled connections, and StatusChanged signals changes. Publish takes
 * content keyed by output format, plus a decorator that supplies file names.
 */
using QuadeTra.LiveStats.ALTAVAN.InArenaUtility.Infrastructure;
using System;
using System.Collections.Generic;
using QuadeTra.LiveStats.ALTAVAN.InArenaUtility.Domain;
using QuadeTra.LiveStats.ALTAVAN.InArenaUtility.Domain.OutputConnections;

namespace QuadeTra.LiveStats.ALTAVAN.InArenaUtility.Services.Publishing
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

        void Publish(IFileNameDecorator fileNameDecorator, IReadOnlyDictionary<OutputFormat, byte[]> contents);
    }
}
