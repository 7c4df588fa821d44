using System.Runtime.Serialization;
namespace QuadeTra.LiveStats.Hubs.RemoteDataPublisher.Models;

/// <summary>
/// A model for the state of publishing process.
/// </summary>
[DataContract]
public sealed class RemoteDataPublisherProgress
{
    /// <summary>
    /// Gets or sets the fixture id.
    /// </summary>
    [DataMember(Name = "fixtureId", IsRequired = true)]
    public string FixtureId { get; set; }

    /// <summary>
    /// Gets or sets the total number of published messages.
    /// </summary>
    [DataMember(Name = "totalPublishedMessages", IsRequired = true)]
    public int TotalPublishedMessages { get; set; }

    /// <summary>
    /// Gets or sets the total quantity of messages that are currently queued and expected to be published.
    /// </summary>
    [DataMember(Name = "totalRegisteredMessages", IsRequired = true)]
    public int TotalRegisteredMessages { get; set; }
}
