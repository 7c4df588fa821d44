/*
 * Uploads a named stream to an S3 bucket, using an access key pair, region, bucket and base path
 * fixed at construction. Each SendFile creates a new client, puts the object under the base path
 * plus the given name, and disposes the client once the put finishes.
 */
using System.IO;
using System.Threading.Tasks;
using Amazon.Runtime;
using Amazon.S3;
using Amazon.S3.Model;
using QuadeTra.LiveStats.Core;

namespace QuadeTra.LiveStats.ErrorReporting
{
    public sealed class AwsS3FileUploader : IFileSender
    {
        private readonly string _accessKey;
        private readonly string _secretKey;
        private readonly string _region;
        private readonly string _bucket;
        private readonly string _basePath;

        public AwsS3FileUploader(string accessKey, string secretKey, string region, string bucket, string basePath)
        {
            Guard.ArgumentNotEmptyOrWhiteSpace(accessKey, nameof(accessKey));
            Guard.ArgumentNotEmptyOrWhiteSpace(secretKey, nameof(secretKey));
            Guard.ArgumentNotEmptyOrWhiteSpace(region, nameof(region));
            Guard.ArgumentNotEmptyOrWhiteSpace(bucket, nameof(bucket));
            Guard.ArgumentNotNull(basePath, nameof(basePath));

            // A base path of "logs" becomes "logs/", so a file "x.zip" gets the key "logs/x.zip";
            // an empty base path stays empty and puts files at the bucket root.
            if (basePath.Length > 0 && !basePath.EndsWith("/")) basePath += "/";

            _accessKey = accessKey;
            _secretKey = secretKey;
            _region = region;
            _bucket = bucket;
            _basePath = basePath;
        }
        
        public async Task SendFile(string name, Stream content)
        {
            // Only content is checked; a null name concatenates as empty, leaving the key equal to
            // the base path.
            Guard.ArgumentNotNull(content, nameof(content));

            using (var client = CreateAmazonClient())
            {
                var req = new PutObjectRequest
                {
                    BucketName = _bucket,
                    Key = _basePath + name,
                    InputStream = content
                };

                await client.PutObjectAsync(req);
            }
        }

        private IAmazonS3 CreateAmazonClient()
        {
            var credentials = new BasicAWSCredentials(_accessKey, _secretKey);
            // The region string must be an AWS system name such as "eu-west-1".
            var regionEndpoint = Amazon.RegionEndpoint.GetBySystemName(_region);

            return new AmazonS3Client(credentials, regionEndpoint);
        }
    }
}
