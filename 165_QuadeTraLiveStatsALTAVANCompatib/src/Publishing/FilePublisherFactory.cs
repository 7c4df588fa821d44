using System;
using QuadeTra.LiveStats.ALTAVAN.Compatibility.Shared.Output;

namespace QuadeTra.LiveStats.ALTAVAN.Compatibility.Shared.Publishing
{
    /// <summary>
    /// Builds the publisher for a connection's OutputType: a folder or an FTP location.
    /// </summary>
    public class FilePublisherFactory : IFilePublisherFactory
    {
        public IFilePublisher CreateFilePublisher(OutputConnection outputConnection)
        {
            switch (outputConnection.OutputType)
            {
                case OutputType.Folder:
                    return new FolderPublisher(outputConnection.Id, outputConnection.Title, outputConnection.Location);
                case OutputType.Ftp:
                    // Passive mode, as FtpWebRequest uses by default.
                    return new FtpPublisher(outputConnection.Id, outputConnection.Title, outputConnection.Location,
                        outputConnection.User, outputConnection.Password, true);
                default:
                    throw new NotSupportedException($"Output type {outputConnection.OutputType} is not supported.");
            }
        }
    }
}
