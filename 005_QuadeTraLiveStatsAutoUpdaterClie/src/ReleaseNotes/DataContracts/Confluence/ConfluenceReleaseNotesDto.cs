/*
 * Top-level JSON shape of the search response, holding the matched pages in its results array.
 */
using System.Runtime.Serialization;

namespace QuadeTra.LiveStats.AutoUpdater.Client.Services.ReleaseNotes.DataContracts.Confluence
{
   [DataContract]
   public class ConfluenceReleaseNotesDto
   {
      [DataMember(Name = "results")]
      public ConfluenceReleaseNoteDto[] Results { get; set; }
   }
}
