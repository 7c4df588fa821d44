/*
 * Data contract for one release-notes entry in the service's JSON; Newtonsoft honours these member
 * names when LambdaReleaseNotesService deserialises it.
 */
using System.Runtime.Serialization;

namespace QuadeTra.LiveStats.AutoUpdater.Client.Services.ReleaseNotes.Contracts
{
    [DataContract]
    internal class ReleaseNotesDto
    {
        [DataMember(Name = "content")]
        public string Content { get; set; }
        [DataMember(Name = "version")]
        public string Version { get; set; }
        [DataMember(Name = "isSuccess")]
        public bool IsSuccess { get; set; }
    }
}
