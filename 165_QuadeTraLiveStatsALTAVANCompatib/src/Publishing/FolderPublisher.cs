using System;
using System.IO;

namespace QuadeTra.LiveStats.ALTAVAN.Compatibility.Shared.Publishing
{
    /// <summary>
    /// Writes each queued file into a local or network folder, replacing a file of the same name.
    /// </summary>
    public class FolderPublisher : FilePublisherBase
    {
        private readonly string folderPath;

        public FolderPublisher(Guid connectionId, string title, string folderPath) : base(connectionId, title)
        {
            Guard.ArgumentNotEmptyOrWhiteSpace(folderPath, nameof(folderPath));

            this.folderPath = folderPath;
        }

        protected override void PublishFile(string fileName, byte[] content)
        {
            // A missing folder throws here, and the base loop records the message as LastError.
            File.WriteAllBytes(Path.Combine(folderPath, fileName), content);
        }
    }
}
