/*
 * JSON shape for the rendered body text, whose value is used as the release note HTML.
 */
using System.Runtime.Serialization;

namespace QuadeTra.LiveStats.AutoUpdater.Client.Services.ReleaseNotes.DataContracts.Confluence
{
   [DataContract]
   public class StorageDto
   {
      [DataMember(Name = "value")]
      public string Value { get; set; }
   }
}
