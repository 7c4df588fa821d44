/*
 * JSON shape for a page body, mapping its styled_view representation onto the Storage property.
 */
using System.Runtime.Serialization;

namespace QuadeTra.LiveStats.AutoUpdater.Client.Services.ReleaseNotes.DataContracts.Confluence
{
   [DataContract]
   public class BodyDto
   {
      [DataMember(Name = "styled_view")]
      public StorageDto Storage { get; set; }
   }
}
