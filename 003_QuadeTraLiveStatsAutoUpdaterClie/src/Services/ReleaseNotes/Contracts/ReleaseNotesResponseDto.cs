/*
 * Data contract for the service's JSON response body, whose releaseNotes array holds the entries.
 */
using System.Runtime.Serialization;

namespace QuadeTra.LiveStats.AutoUpdater.Client.Services.ReleaseNotes.Contracts
{
    [DataContract]
    internal class ReleaseNotesResponseDto
    {
        [DataMember(Name = "releaseNotes")]
        public ReleaseNotesDto[] ReleaseNotes { get; set; }
    }
}
