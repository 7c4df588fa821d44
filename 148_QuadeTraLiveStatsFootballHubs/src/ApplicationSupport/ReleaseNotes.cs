/*
 * Wraps a release-notes collection as a data contract with two computed members, isEmpty and html.
 * Both are read from the wrapped collection each time they are accessed, and the collection itself
 * is not serialized.
 */
using System.Runtime.Serialization;
using ReleaseNotesService = QuadeTra.LiveStats.AutoUpdater.Client.Services.ReleaseNotes;

namespace QuadeTra.LiveStats.Football.Hubs.ApplicationSupport
{
    [DataContract]
    public class ReleaseNotes
    {
        public ReleaseNotes(ReleaseNotesService.ReleaseNotesCollection releaseNotes)
        {
            this.releaseNotes = releaseNotes;
        }

        [DataMember(Name = "isEmpty")]
        public bool IsEmpty
            => releaseNotes.IsEmpty;

        [DataMember(Name = "html")]
        public string Html
            => releaseNotes.Html.ToString();

        private readonly ReleaseNotesService.ReleaseNotesCollection releaseNotes;
    }
}
