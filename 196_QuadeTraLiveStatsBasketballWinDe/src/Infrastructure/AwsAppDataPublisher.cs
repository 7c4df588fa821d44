/*
 * Uploads diagnostic packages to an S3 bucket under a fixed key prefix, each with a companion
 * object. The companion is either a plain-text description stamped with the application's version
 * details or a JSON serialization of an error report. Every Publish call builds its own S3 client
 * from the stored credentials and region and disposes it afterwards. The package object is written
 * first, so a failed companion upload can leave a package without its description or report.
 */
using QuadeTra.LiveStats.Configuration.Application;
using System;
using System.Globalization;
using System.IO;
using System.Text;
using System.Threading.Tasks;
using Amazon;
using Amazon.Runtime;
using Amazon.S3;
using Amazon.S3.Model;
using QuadeTra.LiveStats.Basketball.Configuration;
using QuadeTra.LiveStats.Basketball.Hubs.ApplicationSupport;
using QuadeTra.LiveStats.Core;
using QuadeTra.LiveStats.Basketball.DataTransfer.ErrorReporting;
using QuadeTra.LiveStats.ErrorReporting.DataContracts;
using Newtonsoft.Json;


namespace QuadeTra.LiveStats.Basketball.WinDesktop.Infrastructure
{
    public class AwsAppDataPublisher : IAppDataPublisher
    {
        private readonly string accessKey;
        private readonly string secretKey;
        private readonly string region;
        private readonly string bucket;
        private readonly string directory;
        private readonly IApplicationMetadata applicationMetadata;

        public AwsAppDataPublisher(IApplicationMetadata applicationMetadata, string accessKey, string secretKey, string region, string bucket, string directory)
        {
            this.applicationMetadata = applicationMetadata;

            this.accessKey = accessKey;
            this.secretKey = secretKey;
            this.region = region;
            this.bucket = bucket;
            // Normalizes the prefix to end in a slash so keys join as directory + name: reports
            // becomes reports/, while reports/ stays as is.
            this.directory = directory.EndsWith("/") ? directory : directory + "/";
        }

        public async Task Publish(Stream data, string name, string description)
        {
            Guard.ArgumentNotNull(data, nameof(data));

            using (var awsClient = GetAmazonClient())
            {
                // The package is stored under directory + name, for example reports/crash.zip.
                var request = new PutObjectRequest { BucketName = bucket, Key = directory + name, InputStream = data };
                await awsClient.PutObjectAsync(request);

                var descriptionWithVersion = FormatDescription(description);
                // The description sits next to the package with the same base name: crash.zip
                // produces crash.txt.
                request = new PutObjectRequest { BucketName = bucket, Key = directory + Path.ChangeExtension(name, ".txt"), InputStream = new MemoryStream(Encoding.UTF8.GetBytes(descriptionWithVersion)) };
                await awsClient.PutObjectAsync(request);
            }
        }

        public async Task Publish(Stream data, string name, ErrorReport report)
        {
            Guard.ArgumentNotNull(data, nameof(data));

            using (var awsClient = GetAmazonClient())
            {
                // Store package
                var request = new PutObjectRequest { BucketName = bucket, Key = directory + name, InputStream = data };
                await awsClient.PutObjectAsync(request);

                // Store report
                if (report != null)
                {
                    // Reached only for a non-null report; otherwise only the package is uploaded.
                    // Auto writes $type markers where a value's runtime type differs from its
                    // declared type, so polymorphic parts of the report keep their types, and null
                    // members are omitted.
                    var settings = new JsonSerializerSettings
                    {
                        TypeNameHandling = TypeNameHandling.Auto, NullValueHandling = NullValueHandling.Ignore
                    };

                    var serializedReport = JsonConvert.SerializeObject(report, settings);

                    // Stored with a .json extension in place of the package's, so crash.zip gets
                    // crash.json.
                    request = new PutObjectRequest
                    {
                        BucketName = bucket,
                        Key = directory + Path.ChangeExtension(name, ".json"),
                        InputStream = new MemoryStream(Encoding.UTF8.GetBytes(serializedReport))
                    };
                    await awsClient.PutObjectAsync(request);
                }
            }
        }

        private string FormatDescription(string description)
        {
            var builder = new StringBuilder();
            // Null, empty or whitespace-only descriptions are replaced by a fixed placeholder
            // line.
            if (string.IsNullOrWhiteSpace(description))
            {
                builder.AppendLine("Error description not provided.");
            }
            else
            {
                builder.AppendLine(description);
            }
            // Appends 20 dashes, then the version block. A missing build timestamp leaves the
            // Built at line empty, and the F pattern with invariant culture keeps that text the
            // same on any machine locale.
            builder
                .Append('-', 20)
                .AppendLine()
                .AppendLine($"{applicationMetadata.ApplicationDisplayName} {applicationMetadata.VersionInfo.ReleaseVersion}")
                .AppendLine($"Version: {applicationMetadata.VersionInfo.FullVersion}")
                .AppendLine($"Build: {applicationMetadata.VersionInfo.BuildVersion}")
                .AppendLine($"Built at: {applicationMetadata.VersionInfo.BuildTimestampUtc?.ToString("F", CultureInfo.InvariantCulture)}")
                .AppendLine($"Commit: {applicationMetadata.VersionInfo.Commit}");

            return builder.ToString();
        }

        private IAmazonS3 GetAmazonClient()
        {
            var credentials = new BasicAWSCredentials(accessKey, secretKey);
            // GetBySystemName expects a region code such as eu-west-1.
            var regionEndPoint = RegionEndpoint.GetBySystemName(region);

            return new AmazonS3Client(credentials, regionEndPoint);
        }
    }
}
