/*
 * Uploads a data stream to an S3 bucket under a fixed key prefix, then uploads a companion object
 * beside it. The companion is either a plain-text description with application version details or
 * a JSON error report. Each Publish call creates its own S3 client from the stored credentials and
 * region, and disposes it after both uploads. The companion key reuses the data name with its
 * extension replaced, so the two objects sit side by side under the same prefix.
 */
using Amazon;
using Amazon.Runtime;
using Amazon.S3;
using Amazon.S3.Model;
using QuadeTra.LiveStats.Basketball.Configuration;
using QuadeTra.LiveStats.Basketball.DataTransfer.ErrorReporting;
using QuadeTra.LiveStats.Configuration.Application;
using QuadeTra.LiveStats.Core;
using QuadeTra.LiveStats.ErrorReporting.DataContracts;
using Newtonsoft.Json;
using System;
using System.Globalization;
using System.IO;
using System.Text;
using System.Threading.Tasks;

namespace QuadeTra.LiveStats.Basketball.Infrastructure
{
    public class AwsAppDataPublisher : IAppDataPublisher
    {
        private readonly string _accessKey;
        private readonly string _secretKey;
        private readonly string _region;
        private readonly string _bucket;
        private readonly string _directory;
        private readonly IBasketballApplicationMetadata _basketballApplicationMetadata;

        public AwsAppDataPublisher(IBasketballApplicationMetadata basketballApplicationMetadata, 
            string accessKey, string secretKey, string region, string bucket, string directory)
        {
            _basketballApplicationMetadata = basketballApplicationMetadata;
            _accessKey = accessKey;
            _secretKey = secretKey;
            _region = region;
            _bucket = bucket;
            // Makes sure the prefix ends in a slash so keys join cleanly. For example, "logs"
            // becomes "logs/", and the name "a.zip" then gives the key "logs/a.zip". A null
            // directory throws here.
            _directory = directory.EndsWith("/") ? directory : $"{directory}/";
        }

        public async Task Publish(Stream data, string name, string description)
        {
            Guard.ArgumentNotNull(data, nameof(data));

            using (var awsClient = GetAmazonClient())
            {
                var request = new PutObjectRequest
                {
                    BucketName = _bucket,
                    Key = _directory + name,
                    InputStream = data
                };
                // The data object goes up first. If this upload throws, no description is written.
                await awsClient.PutObjectAsync(request);

                // The description is stored under the data name with a .txt extension: "a.zip"
                // gives "logs/a.txt", and a name without an extension gets ".txt" appended.
                var descriptionText = FormatDescription(description);

                request = new PutObjectRequest
                {
                    BucketName = _bucket,
                    Key = _directory + Path.ChangeExtension(name, ".txt"),
                    InputStream = new MemoryStream(Encoding.UTF8.GetBytes(descriptionText))
                };
                await awsClient.PutObjectAsync(request);
            }
        }

        public async Task Publish(Stream data, string name, ErrorReport report)
        {
            Guard.ArgumentNotNull(data, nameof(data));

            using (var awsClient = GetAmazonClient())
            {
                var request = new PutObjectRequest
                {
                    BucketName = _bucket,
                    Key = _directory + name,
                    InputStream = data
                };
                await awsClient.PutObjectAsync(request);

                // A null report skips the second upload, so only the data object is stored.
                if (report != null)
                {
                    // Auto type handling writes type names only where the runtime type differs
                    // from the declared one, which keeps derived report parts readable on
                    // deserialisation. Null members are left out of the JSON.
                    var serializerSettings = new JsonSerializerSettings
                    {
                        TypeNameHandling = TypeNameHandling.Auto,
                        NullValueHandling = NullValueHandling.Ignore
                    };
                    var reportJson = JsonConvert.SerializeObject(report, serializerSettings);

                    request = new PutObjectRequest
                    {
                        BucketName = _bucket,
                        Key = _directory + Path.ChangeExtension(name, ".json"),
                        InputStream = new MemoryStream(Encoding.UTF8.GetBytes(reportJson))
                    };
                    await awsClient.PutObjectAsync(request);
                }
            }
        }

        /// <summary>
        /// Builds the description text in this order: the caller's text, or a placeholder when it
        /// is blank; a line of 20 dashes; the display name with the release version; the full
        /// version; the build; the build time; and the commit.
        /// </summary>
        private string FormatDescription(string description)
        {
            var descriptionBuilder = new StringBuilder();
            if (string.IsNullOrWhiteSpace(description))
            {
                descriptionBuilder
                    .AppendLine("Error description not provided.");
            }
            else
            {
                descriptionBuilder.AppendLine(description);
            }

            descriptionBuilder.Append('-', 20).AppendLine();
            descriptionBuilder.AppendLine(_basketballApplicationMetadata.ApplicationDisplayName + 
                                          " " + _basketballApplicationMetadata.VersionInfo.ReleaseVersion);
            descriptionBuilder.AppendLine("Version: " + _basketballApplicationMetadata.VersionInfo.FullVersion);
            descriptionBuilder.AppendLine(
                $"Build: {_basketballApplicationMetadata.VersionInfo.BuildVersion}");
            // The build time uses the invariant full date/time pattern. If BuildTimestampUtc is
            // null, the line holds only the label.
            descriptionBuilder.AppendLine("Built at: " +
                                          _basketballApplicationMetadata.VersionInfo.BuildTimestampUtc?.ToString("F", DateTimeFormatInfo.InvariantInfo));
            descriptionBuilder.AppendLine("Commit: " + _basketballApplicationMetadata.VersionInfo.Commit);

            return descriptionBuilder.ToString();
        }

        /// <summary>
        /// Builds a client from the stored key pair and region system name. Each Publish call
        /// disposes the client it gets from here.
        /// </summary>
        private IAmazonS3 GetAmazonClient()
        {
            var credentials = new BasicAWSCredentials(_accessKey, _secretKey);
            var region = RegionEndpoint.GetBySystemName(_region);
            return new AmazonS3Client(credentials, region);
        }
    }
}
