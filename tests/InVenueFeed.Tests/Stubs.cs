/*
 * Test doubles for the aggregator tests. FeedStub raises the feed client's events only when a test
 * calls Start, Stop or Receive. PublishingStub accepts every publishing call and keeps only the
 * most recent content and XML file name. ApplicationInformationStub returns fixed identity strings
 * and the temp folder as its data folder.
 */
using QuadeTra.LiveStats.ALTAVAN.Compatibility.Infrastructure;
using QuadeTra.LiveStats.ALTAVAN.Compatibility.Services.FeedClients;
using QuadeTra.LiveStats.ALTAVAN.Compatibility.Shared;
using QuadeTra.LiveStats.ALTAVAN.Compatibility.Shared.Feed;
using QuadeTra.LiveStats.ALTAVAN.Compatibility.Shared.Output;
using QuadeTra.LiveStats.ALTAVAN.Compatibility.Shared.Publishing;
using QuadeTra.LiveStats.Core.Versioning;
using QuadeTra.LiveStats.InVenueFeed.DataContracts;

namespace InVenueFeed.Tests;

/// <summary>Test stand-in for the TCP feed client: raises connection and message events on demand.</summary>
internal sealed class FeedStub : IFeedClient, IFeedClientMessageRetriever
{
    public event EventHandler<FeedClientStatus> StatusChanged;
    public event EventHandler ConnectedToFeed;
    public event EventHandler<MessageBase> MessageReceived;
    /// <summary>
    /// Status is always Running, whether or not Start or Stop has been called.
    /// </summary>
    public FeedClientStatus Status => FeedClientStatus.Running;
    /// <summary>
    /// Start opens no connection; it only raises ConnectedToFeed.
    /// </summary>
    public void Start() => ConnectedToFeed?.Invoke(this, EventArgs.Empty);
    /// <summary>
    /// Stop raises StatusChanged with Stopped while the Status property still says Running.
    /// </summary>
    public void Stop() => StatusChanged?.Invoke(this, FeedClientStatus.Stopped);
    /// <summary>
    /// Handlers run synchronously inside Receive, so anything they publish is already stored when
    /// it returns.
    /// </summary>
    public void Receive(MessageBase message) => MessageReceived?.Invoke(this, message);
}

/// <summary>Test stand-in for the publishing service: keeps what was last published per format.</summary>
internal sealed class PublishingStub : IPublishingService
{
    public IReadOnlyDictionary<OutputFormat, byte[]> Published { get; private set; }
    public string XmlFileName { get; private set; }
    public bool IsRunning => true;
    public int RunningCount => 1;
    public int FailedCount => 0;
    public int DisabledCount => 0;
    /// <summary>
    /// The empty accessors drop every subscription, so this event never reaches a handler.
    /// </summary>
    public event EventHandler<PublishingServiceStatusChangedArgs> StatusChanged { add { } remove { } }
    public void SetSportType(SportType configuredSportType) { }
    public IEnumerable<OutputFormat> GetUsedFormats() => new[] { OutputFormat.Xml, OutputFormat.Serial };
    public string GetLastErrorForConnection(Guid connectionId) => null;
    public void Start(SportType configuredSportType) { }
    public void Stop() { }

    public void Publish(IFileNameDecorator fileNameDecorator, IReadOnlyDictionary<OutputFormat, byte[]> contents)
    {
        // Each Publish replaces the previous contents; only the last call's output stays.
        Published = contents;
        // The name always uses Default mode with Xml, so a decorator with base "bbgame" gives
        // "bbgame.xml".
        XmlFileName = fileNameDecorator.GetFileName(FileNameMode.Default, OutputFormat.Xml);
    }
}

internal sealed class ApplicationInformationStub : IApplicationInformation
{
    public string Id => "test";
    public string Name => "test";
    public VersionInformation VersionInfo { get; } = new("1.0", "1.0.0-test", new Version(1, 0), null, null);
    /// <summary>
    /// Data written under the data folder goes to the system temp directory.
    /// </summary>
    public string DataFolder => Path.GetTempPath();
}
