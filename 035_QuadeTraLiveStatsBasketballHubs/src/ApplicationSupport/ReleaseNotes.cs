/*
 * Wraps an auto-updater release-notes collection as a data contract, exposing its emptiness flag
 * and its HTML, rendered to a string, under the names isEmpty and html.
 */
namespace QuadeTra.LiveStats.Basketball.Hubs.ApplicationSupport
{
    using System.Runtime.Serialization;
    using Updater = AutoUpdater.Client.Services.ReleaseNotes;

    [DataContract]
    public class ReleaseNotes
    {
        private readonly Updater.ReleaseNotesCollection _releaseNotes;

        public ReleaseNotes(Updater.ReleaseNotesCollection releaseNotes)
        {
            _releaseNotes = releaseNotes;
        }

        [DataMember(Name = "isEmpty")]
        public bool IsEmpty => _releaseNotes.IsEmpty;

        [DataMember(Name = "html")]
        public string Html => _releaseNotes.Html.ToString();
    }
}
