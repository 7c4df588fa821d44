/*
 * Keeps game files as S3 objects whose key is the directory prefix plus the fixture id, and uses
 * an object tag named "LockedBy" that holds a Guid as an edit lock. GetGame reads the tags,
 * returns null when another id holds the lock, downloads the file and then writes its own id into
 * the tag. PublishGame checks the lock before uploading, and the upload writes a LockedBy tag with
 * no value, which the tag reader treats as unlocked. Each public call builds and disposes its own
 * client.
 */
using System;
using System.IO;
using System.Linq;
using System.Net;
using System.Threading.Tasks;
using Amazon;
using Amazon.Runtime;
using Amazon.S3;
using Amazon.S3.Model;
using QuadeTra.LiveStats.Basketball.Altavel.DataTransfer;
using QuadeTra.LiveStats.Basketball.Altavel.DataTransfer.RemoteStorage;

namespace QuadeTra.LiveStats.Basketball.Altavel.WinDesktopApp
{
    public class AwsGameFileStorage : IRemoteGamesStorage
    {
        private readonly string accessKey;
        private readonly string secretKey;
        private readonly string region;
        private readonly string bucket;
        private readonly string directory;

        public AwsGameFileStorage(string accessKey, string secretKey, string region, string bucket, string directory)
        {
            this.accessKey = accessKey;
            this.secretKey = secretKey;
            this.region = region;
            this.bucket = bucket;
            this.directory = directory.EndsWith("/") ? directory : directory + "/";
        }

        public async Task<GameFile> GetGame(string fixtureId, Guid lockedById)
        {
            try
            {
                using (var awsClient = GetAmazonClient())
                {
                    // Tags are read before the object itself, so a missing object throws here and
                    // is turned into null by the handler below.
                    var fileTagsResponse = await awsClient.GetObjectTaggingAsync(
                                               new GetObjectTaggingRequest
                                               {
                                                   BucketName = bucket,
                                                   Key = ConstructGameObjectKey(fixtureId)
                                               });

                    var lockedByUserId = GetLockedByUserIdFromObjectTags(fileTagsResponse?.Tagging);

                    // A missing or empty tag counts as unlocked, and a lock held by the same id
                    // passes, so its holder can open the game again.
                    if (lockedByUserId.HasValue && lockedByUserId.Value != lockedById)
                    {
                        return null;
                    }

                    var response = await awsClient.GetObjectAsync(
                                       new GetObjectRequest
                                       {
                                           BucketName = bucket,
                                           Key = ConstructGameObjectKey(fixtureId)
                                       });

                    var gameFile = GameFile.FromStream(response.ResponseStream);

                    // The lock is written only after the download succeeds. The existing tags are
                    // passed in because putting a tag set replaces every tag on the object, and
                    // passing them keeps the other tags.
                    await LockFile(fixtureId, lockedById, fileTagsResponse?.Tagging, awsClient);

                    return gameFile;
                }
            }
            catch (AmazonS3Exception ex)
            {
                // A missing object and a refused read both give null, the same result the caller
                // gets for a game locked by someone else.
                if (ex.StatusCode == HttpStatusCode.NotFound || ex.StatusCode == HttpStatusCode.Forbidden)
                {
                    return null;
                }

                throw;
            }
        }

        public async Task PublishGame(GameFile gameFile, Guid? lockedById)
        {
            using (var awsClient = GetAmazonClient())
            {
                var gameFileKey = directory + gameFile.FixtureId;

                // Holds the id that has locked the object, or null when the object is missing or
                // its tag is empty.
                var game = await GetLockedByUserId(awsClient, gameFileKey);

                // With a caller id, the upload is allowed when the game is unlocked or locked by
                // that same id. Without an id, it is allowed only when the game is unlocked.
                if (lockedById.HasValue)
                {
                    if (game.HasValue && lockedById != game)
                    {
                        throw new InvalidOperationException(
                            $"Game {gameFile.FixtureId} cannot be uploaded as it is openeded for post game edits by another user.");
                    }
                }
                else
                {
                    if (game.HasValue)
                    {
                        throw new InvalidOperationException(
                            $"Game {gameFile.FixtureId} cannot be uploaded as it is openeded for post game edits by another user.");
                    }
                }

                // Putting the object replaces both its content and its tag set. The LockedBy tag
                // is written with no value, so a successful publish also releases the lock.
                var request = new PutObjectRequest
                {
                    BucketName = bucket,
                    Key = directory + gameFile.FixtureId,
                    InputStream = new MemoryStream(gameFile.GetBytes()),
                    TagSet = new Amazon.Runtime.Internal.AutoConstructedList<Tag>
                        {
                            new Tag { Key = "LockedBy" }
                        }
                };

                await awsClient.PutObjectAsync(request);
            }
        }

        internal async Task DeleteGame(string fixtureId)
        {
            using (var awsClient = GetAmazonClient())
            {
                await awsClient.DeleteObjectAsync(new DeleteObjectRequest
                {
                    BucketName = bucket,
                    Key = ConstructGameObjectKey(fixtureId),
                });
            }
        }

        private IAmazonS3 GetAmazonClient()
        {
            var awsCredentials = new BasicAWSCredentials(accessKey, secretKey);
            var regionEndpoint = RegionEndpoint.GetBySystemName(region);
            return new AmazonS3Client(awsCredentials, regionEndpoint);
        }

        /// <summary>
        /// Builds the same key as the directory-plus-id concatenation used in PublishGame.
        /// </summary>
        private string ConstructGameObjectKey(string fixtureId)
        {
            return string.Format("{0}{1}", directory, fixtureId);
        }

        private async Task<Guid?> GetLockedByUserId(IAmazonS3 awsClient, string fileKey)
        {
            try
            {
                var tags = await awsClient.GetObjectTaggingAsync(
                               new GetObjectTaggingRequest
                               {
                                   BucketName = bucket,
                                   Key = fileKey
                               });

                return GetLockedByUserIdFromObjectTags(tags?.Tagging);
            }
            catch (AmazonS3Exception ex)
            {
                // Only NotFound maps to null here. A Forbidden status is rethrown, unlike in
                // GetGame.
                if (ex.StatusCode == HttpStatusCode.NotFound)
                {
                    return null;
                }

                throw;
            }
        }

        private Guid? GetLockedByUserIdFromObjectTags(System.Collections.Generic.IEnumerable<Tag> tags)
        {
            var lockedByTag = tags?.FirstOrDefault(t => t.Key == "LockedBy");

            if (!string.IsNullOrEmpty(lockedByTag?.Value))
            {
                // The Guid constructor throws a FormatException if the tag holds text that is not
                // a Guid.
                return new Guid(lockedByTag.Value);
            }

            return null;
        }

        private async Task LockFile(
            string fixtureId,
            Guid lockedById,
            System.Collections.Generic.List<Tag> existingTags,
            IAmazonS3 awsClient)
        {
            const string lockedByTagName = "LockedBy";
            // When the object has no tags, a new list is used, and the lock tag becomes its only
            // entry.
            var tags = existingTags ?? new System.Collections.Generic.List<Tag>();
            var lockedByTag = tags.FirstOrDefault(t => t.Key == lockedByTagName);

            if (lockedByTag == null)
            {
                tags.Add(new Tag { Key = lockedByTagName, Value = lockedById.ToString() });
            }
            else
            {
                lockedByTag.Value = lockedById.ToString();
            }

            var request = new PutObjectTaggingRequest
                              {
                                  BucketName = bucket,
                                  Key = ConstructGameObjectKey(fixtureId),
                                  Tagging = new Tagging
                                                {
                                                    TagSet = tags
                                                }
                              };


            await awsClient.PutObjectTaggingAsync(request);
        }
    }
}
