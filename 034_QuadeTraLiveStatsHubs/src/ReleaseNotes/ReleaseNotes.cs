using System;
using System.Linq;
using System.Runtime.Serialization;
using System.Text;
using QuadeTra.LiveStats.Api.Models;

namespace QuadeTra.LiveStats.Hubs.ReleaseNotes;

/// <summary>
/// Represents a RMarkdown release notes file converted to HTML.
/// </summary>
/// <seealso cref="IReleaseNotesProvider"/>
[DataContract]
public sealed class ReleaseNotes
{
    /// <summary>
    /// Initializes a new instance of the <see cref="ReleaseNotes" /> class.
    /// </summary>
    /// <param name="releaseNotes">A collection of release notes entries.</param>
    /// <exception cref="ArgumentNullException"><paramref name="releaseNotes"/> is <see langword="null"/>.</exception>
    public ReleaseNotes(ReleaseNotesEntry[] releaseNotes)
    {
        // A null array is rejected up front, but null entries inside it are not checked and would
        // fail in the lambdas below.
        ArgumentNullException.ThrowIfNull(releaseNotes);

        // IsEmpty is true only when every entry failed; an empty array also yields true because
        // All holds vacuously.
        IsEmpty = releaseNotes.All(r => !r.IsSuccess);
        StringBuilder content = new();

        // Entries whose Version does not parse are dropped silently, and the rest are joined
        // newest first, so "2.10" comes before "2.9".
        foreach (ReleaseNotesEntry releaseNote in releaseNotes.Where(rn => Version.TryParse(rn.Version, out _)).OrderByDescending(rn => Version.Parse(rn.Version)))
        {
            // A null Title or Content is skipped, so an entry may add only one part, or nothing at
            // all.
            if (releaseNote.Title != null)
            {
                content.Append(releaseNote.Title);
            }

            if (releaseNote.Content != null)
            {
                content.Append(releaseNote.Content);
            }
        }

        Html = content.ToString();
    }

    /// <summary>
    /// Gets a value indicating whether release notes are empty.
    /// </summary>
    [DataMember(Name = "isEmpty")]
    public bool IsEmpty { get; init; }

    /// <summary>
    /// Gets the content of release notes in the HTML format.
    /// </summary>
    [DataMember(Name = "html")]
    public string Html { get; init; }
}
