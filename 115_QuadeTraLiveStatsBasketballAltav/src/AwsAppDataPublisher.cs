/*
 * Uploads a stream to an S3 bucket under a fixed key prefix and, when a description is given, adds
 * a UTF-8 text object beside it. Each Publish builds a new client from the stored credentials and
 * region, and disposes that client once both uploads are done.
 */
using System;
using System.IO;
using System.Text;
using Amazon;
using Amazon.Runtime;
using Amazon.S3;
using Amazon.S3.Model;
using System.Threading.Tasks;
using QuadeTra.LiveStats.Basketball.Altavel.DataTransfer;
using QuadeTra.LiveStats.Core;

namespace QuadeTra.LiveStats.Basketball.Altavel.WinDesktopApp
{
    public class AwsAppDataPublisher : IAppDataPublisher
    {
        private readonly string accessKey;
        private readonly string secretKey;
        private readonly string region;
        private readonly string bucket;
        private readonly string directory;

        public AwsAppDataPublisher(string accessKey, string secretKey, string region, string bucket, string directory)
        {
            this.accessKey = accessKey;
            this.secretKey = secretKey;
            this.region = region;
            this.bucket = bucket;
            // Ensures the prefix ends in a slash, so the directory "exports" and the name "a.zip"
            // give the key "exports/a.zip".
            this.directory = directory.EndsWith("/") ? directory : directory + "/";
        }

        public async Task Publish(Stream data, string name, string description)
        {
            Guard.ArgumentNotNull(data, "data");

            using (var awsClient = GetAmazonClient())
            {
                var request = new PutObjectRequest
                              {
                                  BucketName = bucket,
                                  Key = directory + name,
                                  InputStream = data,
                              };

                // The description is uploaded only after this call completes, so if the data
                // upload throws, no text object is written.
                await awsClient.PutObjectAsync(request);

                if (!string.IsNullOrWhiteSpace(description))
                {
                    // The description key swaps the extension of the name, so "a.zip" becomes
                    // "a.txt" in the same prefix; a name without an extension simply gains ".txt".
                    request = new PutObjectRequest
                              {
                                  BucketName = bucket,
                                  Key = directory + Path.ChangeExtension(name, ".txt"),
                                  InputStream = new MemoryStream(Encoding.UTF8.GetBytes(description)),
                              };
                    await awsClient.PutObjectAsync(request);
                }
            }
        }

        private IAmazonS3 GetAmazonClient()
        {
            var awsCredentials = new BasicAWSCredentials(accessKey, secretKey);
            // The region is looked up by its system name, such as "eu-west-1".
            var regionEndpoint = RegionEndpoint.GetBySystemName(region);
            return new AmazonS3Client(awsCredentials, regionEndpoint);
        }
    }
}
