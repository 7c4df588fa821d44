using System.Runtime.Serialization;
namespace QuadeTra.LiveStats.Hubs.LiveStream.Models;

/// <summary>
/// A model for the state of publishing process
/// </summary>
[DataContract]
public class ProgressState
{
    /// <summary>
    /// Gets or sets fixture id.
    /// </summary>
    [DataMember(Name = "fixtureId", IsRequired = true)]
    public string FixtureId { get; set; }

    /// <summary>
    /// Gets or sets a value indicating whether submit post game edits task is in progress.
    /// </summary>
    [DataMember(Name = "isSubmitPostGameEditsInProgress", IsRequired = true)]
    public bool IsSubmitPostGameEditsInProgress { get; set; }

    /// <summary>
    /// Gets or sets last message id.
    /// </summary>
    [DataMember(Name = "lastMessageId", IsRequired = true)]
    public int LastMessageId { get; set; }

    /// <summary>
    /// Gets or sets last acknowledged message id.
    /// </summary>
    [DataMember(Name = "lastAcknowledgedMessageId", IsRequired = true)]
    public int LastAcknowledgedMessageId { get; set; }
}
