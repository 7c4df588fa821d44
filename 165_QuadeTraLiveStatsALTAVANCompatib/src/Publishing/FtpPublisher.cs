/*
 * Publishes files by FTP upload: each file is written to a temporary file, uploaded with a
 * WebClient under the configured credentials, and the temporary file is then deleted. A nested
 * WebClient subclass applies the passive-mode choice to every FTP request it creates.
 */
using System;
using System.IO;
using System.Net;
using QuadeTra.LiveStats.ALTAVAN.Compatibility.Shared.Helpers;

namespace QuadeTra.LiveStats.ALTAVAN.Compatibility.Shared.Publishing
{
    public class FtpPublisher : FilePublisherBase
    {
        private readonly string serverUrl;
        private readonly string username;
        private readonly string password;
        private readonly WebClient webClient;

        public FtpPublisher(Guid connectionId, string title, string url, string username, string password, bool usePassiveMode) : base(connectionId, title)
        {
            Guard.ArgumentNotEmptyOrWhiteSpace(title, nameof(title));
            Guard.ArgumentNotEmptyOrWhiteSpace(url, nameof(url));
            Guard.ArgumentNotEmptyOrWhiteSpace(username, nameof(username));

            this.webClient = new WebClient(usePassiveMode);
            this.serverUrl = FtpUrlHelper.AdjustFtpUrl(url);
            this.username = username;
            // A null password is stored as empty, so the credential is always built with a string.
            this.password = password ?? string.Empty;
        }

        protected override void PublishFile(string fileName, byte[] content)
        {
            var tempFilePath = Path.GetTempFileName();
            try
            {
                File.WriteAllBytes(tempFilePath, content);
                var destinationFileName = fileName;

                UploadFile(tempFilePath, destinationFileName);
            }
            finally
            {
                // Runs even when the upload throws; the exception still reaches the base loop,
                // which records it in LastError.
                File.Delete(tempFilePath);
            }
        }

        private void UploadFile(string sourceFileName, string destinationFileName)
        {
            webClient.Credentials = new NetworkCredential(username, password);
            // Plain concatenation: the adjusted server URL and the file name are joined with no
            // separator added here.
            var destinationFilePath = serverUrl + destinationFileName;
            webClient.UploadFile(destinationFilePath, WebRequestMethods.Ftp.UploadFile, sourceFileName);
        }

        private class WebClient : System.Net.WebClient
        {
            private readonly bool usePassiveMode;

            public WebClient(bool usePassiveMode)
            {
                this.usePassiveMode = usePassiveMode;
            }

            /// <summary>
            /// The base class creates an FtpWebRequest for ftp URIs; any other request type passes
            /// through unchanged.
            /// </summary>
            protected override WebRequest GetWebRequest(Uri address)
            {
                var request = base.GetWebRequest(address); 
                if (request is FtpWebRequest ftpWebRequest)
                { 
                    ftpWebRequest.UsePassive = usePassiveMode; 
                }
                return request;
            }
        }
    }
}
