/*
 * Publishes file content to an FTP server by writing it to a temporary file and uploading that
 * file under the given name. The server URL is normalized once in the constructor, and a nested
 * WebClient subclass applies the passive-mode choice to every FTP request it creates.
 */
namespace QuadeTra.LiveStats.ALTAVAN.InArenaUtility.Services.Publishing
{
    using System;
    using System.IO;
    using System.Net;
    using Core;
    using Helpers;

    public class FtpPublisher : FilePublisherBase
    {
        private readonly string serverUrl;
        private readonly string username;
        private readonly string password;

        public FtpPublisher(Guid connectionId, string title, string url, string username, string password, bool usePassiveMode) : base(connectionId, title)
        {
            Guard.ArgumentNotEmptyOrWhiteSpace(title, nameof(title));
            Guard.ArgumentNotEmptyOrWhiteSpace(url, nameof(url));
            Guard.ArgumentNotEmptyOrWhiteSpace(username, nameof(username));

            this.webClient = new WebClient(usePassiveMode);
            this.serverUrl = FtpUrlHelper.AdjustFtpUrl(url);
            this.username = username;
            // A null password is sent as an empty one.
            this.password = password ?? string.Empty;
        }

        protected override void PublishFile(string fileName, byte[] content)
        {
            // Creates an empty temporary file with a unique name, which the content then
            // overwrites.
            var path = Path.GetTempFileName();
            try
            {
                File.WriteAllBytes(path, content);
                var destinationFileName = fileName;
                this.UploadFile(path, destinationFileName);
            }
            finally
            {
                // Runs whether or not the upload succeeds, so the temporary file is always removed.
                File.Delete(path);
            }
        }

        private class WebClient : System.Net.WebClient
        {
            private readonly bool usePassiveMode;

            public WebClient(bool usePassiveMode)
            {
                this.usePassiveMode = usePassiveMode;
            }

            /// <summary>
            /// Only FTP requests are changed; other request types pass through as they were
            /// created.
            /// </summary>
            protected override WebRequest GetWebRequest(Uri address)
            {
                var webRequest = base.GetWebRequest(address);
                if (webRequest is FtpWebRequest ftpWebRequest)
                {
                    ftpWebRequest.UsePassive = this.usePassiveMode;
                }
                return webRequest;
            }
        }

        private readonly WebClient webClient;
        
        private void UploadFile(string sourceFileName, string destinationFileName)
        {
            // Credentials are set again before each upload, built from the values given to the
            // constructor.
            this.webClient.Credentials = new NetworkCredential(this.username, this.password);
            var destination = this.serverUrl + destinationFileName;
            this.webClient.UploadFile(destination, WebRequestMethods.Ftp.UploadFile, sourceFileName);
        }
    }
}
