/*
 * JSON shape for one search result: the page title, used to match versions, and its body.
 */
using System.Runtime.Serialization;

namespace QuadeTra.LiveStats.AutoUpdater.Client.Services.ReleaseNotes.DataContracts.Confluence
{
   [DataContract]
   public class ConfluenceReleaseNoteDto
   {
      [DataMember(Name = "title")]
      public string Title { get; set; }
      [DataMember(Name = "body")]
      public BodyDto Body { get; set; }
   }
}
