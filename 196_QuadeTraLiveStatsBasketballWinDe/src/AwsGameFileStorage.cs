/*
 * Stores game files as objects in an S3 bucket under a fixed key prefix, and uses an object tag
 * named LockedBy, holding a Guid, as an editing lock. Each public method creates its own client
 * through GetAmazonClient, builds the key from the prefix and the fixture id, and disposes the
 * client when it finishes. GetGame with a lock id reads the object and its tags, refuses a file
 * locked by another id, and then writes its own id into the tag. Both publish methods first check
 * the remote copy through the plain GetGame, and then UploadGame overwrites the object with an
 * unlocked tag. Missing or forbidden objects read as null, while other S3 and parsing errors in
 * the read and upload paths surface as RemoteGameStorageException.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Threading.Tasks;
using Amazon;
using Amazon.Runtime;
using Amazon.S3;
using Amazon.S3.Model;
using QuadeTra.LiveStats.Basketball.DataTransfer;
using QuadeTra.LiveStats.Basketball.DataTransfer.GameFileHandling;
using QuadeTra.LiveStats.Basketball.DataTransfer.RemoteStorage;
using RemoteGameStorageException = QuadeTra.LiveStats.Basketball.DataTransfer.RemoteStorage.RemoteGameStorageException;

namespace QuadeTra.LiveStats.Basketball.WinDesktop
{
    public class AwsGameFileStorage : IRemoteGamesStorage
    {
        /// <summary>
        /// Used together with secretKey and region to build a new client on every call; no client
        /// instance is kept between calls.
        /// </summary>
        private readonly string accessKey;
        private readonly string secretKey;
        private readonly string region;
        private readonly string bucket;
        /// <summary>
        /// Key prefix that ends with a slash after construction, so every object key is this prefix
        /// followed directly by the fixture id.
        /// </summary>
        private readonly string directory;
        private readonly IGameFileReader gameFileReader;
        private readonly IGameFileWriter gameFileWriter;

        public AwsGameFileStorage(string accessKey, string secretKey, string region, string bucket, string directory, IGameFileReader gameFileReader, IGameFileWriter gameFileWriter)
        {
            this.accessKey = accessKey;
            this.secretKey = secretKey;
            this.region = region;
            this.bucket = bucket;
            // A slash is appended only when it is missing: "games" and "games/" both become
            // "games/", which gives keys like "games/1234". A null directory throws here.
            this.directory = directory.EndsWith("/") ? directory : $"{directory}/";
            this.gameFileReader = gameFileReader;
            this.gameFileWriter = gameFileWriter;
        }

        public async Task<RemoteGameFile> GetGame(string fixtureId, Guid lockedById)
        {
            try
            {
                using (var awsClient = GetAmazonClient())
                {
                    var fileKey = ConstructGameObjectKey(fixtureId);

                    // When the object is absent or not readable, this throws AmazonS3Exception
                    // with NotFound or Forbidden, and the catch below turns that into null.
                    var awsObject = await awsClient.GetObjectAsync(new GetObjectRequest { BucketName = bucket, Key = fileKey });
                    
                    var objectTagResult = await awsClient.GetObjectTaggingAsync(new GetObjectTaggingRequest {BucketName = bucket, Key = fileKey});
                    var currentLockedById = GetLockedByUserIdFromObjectTags(objectTagResult?.Tagging);
                    // A missing tag or an empty tag value counts as unlocked. A tag holding this
                    // same id lets the caller reopen its own lock.
                    if (currentLockedById.HasValue && currentLockedById.Value != lockedById)
                    {
                        // refreshed file is locked by someone else
                        return null;
                    }

                    // The file is parsed before LockFile runs, so a file that fails to parse gets
                    // no new lock, and the error is wrapped by the catch.
                    var gameFile = gameFileReader.ReadFromStream(awsObject.ResponseStream);
                    
                    await LockFile(fixtureId, lockedById, objectTagResult?.Tagging, awsClient);

                    
                    // The timestamp comes from the GET response for the object itself and is
                    // converted to UTC.
                    return new RemoteGameFile(gameFile, awsObject.LastModified.Value.ToUniversalTime(), lockedById);
                }
            }
            catch (AmazonS3Exception ex)
            {
                // A missing or forbidden object is reported as "no game" rather than as an error.
                if (ex.StatusCode == HttpStatusCode.NotFound || ex.StatusCode == HttpStatusCode.Forbidden)
                {
                    return null;
                }

                throw GetGameFailure(ex);
            }
            catch (Exception ex)
            {
                throw GetGameFailure(ex);
            }
        }

        /// <summary>
        /// Reads the object's last modification time in UTC with a metadata request, without
        /// downloading the body. S3 errors, including a missing object, propagate unwrapped.
        /// </summary>
        public async Task<DateTime> GetLastModifiedDate(string fixtureId)
        {
            using (var awsClient = GetAmazonClient())
            {
                var fileKey = ConstructGameObjectKey(fixtureId);

                var getObjectMetadataResponse = await awsClient.GetObjectMetadataAsync(new GetObjectMetadataRequest { BucketName = bucket, Key = fileKey });
                return getObjectMetadataResponse.LastModified.Value.ToUniversalTime();
            }
        }

        /// <summary>
        /// Reads a game without locking it. The returned lock id comes from the current tags and is
        /// null when the tag is absent or empty.
        /// </summary>
        public async Task<RemoteGameFile> GetGame(string fixtureId)
        {
            try
            {
                using (var awsClient = GetAmazonClient())
                {
                    var fileKey = ConstructGameObjectKey(fixtureId);

                    var awsObject = await awsClient.GetObjectAsync(new GetObjectRequest { BucketName = bucket, Key = fileKey }); ;

                    // The tag lookup returns null on NotFound, so an object whose tag set cannot
                    // be found still loads.
                    var lockedById = await GetLockedByUserId(awsClient, fileKey);

                    var file = gameFileReader.ReadFromStream(awsObject.ResponseStream);
                    var remoteFile = new RemoteGameFile(file, awsObject.LastModified.Value.ToUniversalTime(), lockedById);
                    return remoteFile;
                }
            }
            catch (AmazonS3Exception ex)
            {
                if (ex.StatusCode == HttpStatusCode.NotFound || ex.StatusCode == HttpStatusCode.Forbidden)
                {
                    return null;
                }

                throw GetGameFailure(ex);
            }
            catch (Exception ex)
            {
                throw GetGameFailure(ex);
            }
        }

        /// <summary>
        /// Uploads when the remote file is missing, unreadable, unlocked, or locked by this same
        /// id. Only a lock held by another id blocks the upload.
        /// </summary>
        public async Task PublishGame(GameFile gameFile, Guid lockedById)
        {
            var remoteGameFile = await GetGame(gameFile.FixtureId);
            if (remoteGameFile != null && remoteGameFile.LockedBy != null && remoteGameFile.LockedBy != lockedById)
            {
                throw UploadLockedGameFailure(gameFile.FixtureId);
            }

            await UploadGame(gameFile);
        }

        /// <summary>
        /// Uploads only over an unlocked remote file that is not newer than the caller's copy. With
        /// a remote time of 10:05 UTC and a local stamp of 10:00 the upload is refused, while equal
        /// times pass. Any lock, even one held by the caller, blocks the upload.
        /// </summary>
        public async Task PublishGame(GameFile gameFile, DateTime lastFileModificationTimeStampUtc)
        {
            var remoteGameFile = await GetGame(gameFile.FixtureId);
            if (remoteGameFile != null)
            {
                if (remoteGameFile.LockedBy != null)
                {
                    throw UploadLockedGameFailure(gameFile.FixtureId);
                }

                if (remoteGameFile.LastFileModificationDateUtc > lastFileModificationTimeStampUtc)
                {
                    throw Failure($"Game {gameFile.FixtureId} cannot be uploaded as remote storage contains newer version of the file.");
                }
            }
            await UploadGame(gameFile);
        }

        /// <summary>
        /// Writes under the same key that ConstructGameObjectKey builds, and serialises the whole
        /// game into memory before sending it.
        /// </summary>
        private async Task UploadGame(GameFile gameFile)
        {
            try
            {
                using (var awsClient = GetAmazonClient())
                {
                    var putObjectRequest = new PutObjectRequest
                    {
                        BucketName = bucket,
                        Key = directory + gameFile.FixtureId,
                        InputStream = new MemoryStream(gameFileWriter.WriteToBytes(gameFile)),
                        TagSet = new List<Tag> {   new Tag
                                                        {
                                                            Key = "LockedBy"
                                                        }
                                                    }
                    };

                    await awsClient.PutObjectAsync(putObjectRequest);
                }
            }
            catch (Exception ex)
            {
                throw UploadGameFailure(gameFile.FixtureId, ex);
            }
        }

        public async Task DeleteGame(string fixtureId)
        {
            using (var awsClient = GetAmazonClient())
            {
                await awsClient.DeleteObjectAsync(new DeleteObjectRequest { BucketName = bucket, Key = ConstructGameObjectKey(fixtureId) });
            }
        }

        /// <summary>
        /// Each operation gets a fresh client built with these static credentials. The caller owns
        /// that client and disposes it with using.
        /// </summary>
        private IAmazonS3 GetAmazonClient()
        {
            var credentials = new BasicAWSCredentials(accessKey, secretKey);
            var regionEndpoint = RegionEndpoint.GetBySystemName(region);

            return new AmazonS3Client(credentials, regionEndpoint);
        }

        private string ConstructGameObjectKey(string fixtureId)
        {
            return $"{directory}{fixtureId}";
        }

        /// <summary>
        /// Used by the non-locking GetGame. A NotFound from the tagging call is mapped to null
        /// instead of failing the read.
        /// </summary>
        private async Task<Guid?> GetLockedByUserId(IAmazonS3 awsClient, string fileKey)
        {
            try
            {
                var objectTagResult = await awsClient.GetObjectTaggingAsync(new GetObjectTaggingRequest {BucketName = bucket, Key = fileKey});
                return GetLockedByUserIdFromObjectTags(objectTagResult?.Tagging);
            }
            catch (AmazonS3Exception ex) when (ex.StatusCode == HttpStatusCode.NotFound)
            {
                // tag doesn't exist
                return null;
            }
        }
        
        /// <summary>
        /// Takes the first LockedBy tag. A non-empty value must be Guid text; otherwise the Guid
        /// constructor throws FormatException.
        /// </summary>
        private Guid? GetLockedByUserIdFromObjectTags(IEnumerable<Tag> tags)
        {
            var lockedById = tags?.FirstOrDefault(t => t.Key == "LockedBy");
            if (!string.IsNullOrEmpty(lockedById?.Value))
            {
                return new Guid(lockedById.Value);
            }

            return null;
        }

        /// <summary>
        /// Keeps any other tags, because PutObjectTagging replaces the whole tag set. The list
        /// passed in is changed in place, with the LockedBy entry either added or overwritten with
        /// this id.
        /// </summary>
        private async Task LockFile(string fixtureId, Guid lockedById, List<Tag> existingTags, IAmazonS3 awsClient)
        {
            var tags = existingTags ?? new List<Tag>();
            var lockedBy = tags.FirstOrDefault(t => t.Key == "LockedBy");
            if (lockedBy == null)
            {
                tags.Add(new Tag { Key = "LockedBy", Value = lockedById.ToString() });
            }
            else
            {
                lockedBy.Value = lockedById.ToString();
            }

            var putRequest = new PutObjectTaggingRequest
            {
                BucketName = bucket,
                Key = ConstructGameObjectKey(fixtureId),
                Tagging = new Tagging
                {
                    TagSet = tags
                }
            };

            await awsClient.PutObjectTaggingAsync(putRequest);
        }
        
        /// <summary>
        /// The error helpers below build RemoteGameStorageException with fixed messages. The
        /// overloads that take an exception keep it as the inner cause.
        /// </summary>
        private static RemoteGameStorageException Failure(string message)
        {
            return new RemoteGameStorageException(message);
        }

        private static RemoteGameStorageException Failure(string message, Exception inner)
        {
            return new RemoteGameStorageException(message, inner);
        }

        private static RemoteGameStorageException GetGameFailure(Exception inner)
        {
            return Failure("Error while retrieving game from remote storage.", inner);
        }

        private static RemoteGameStorageException UploadLockedGameFailure(string fixtureId)
        {
            return Failure($"Game {fixtureId} cannot be uploaded as it is opened for post game edits by another user.");
        }

        private static RemoteGameStorageException UploadGameFailure(string fixtureId, Exception inner)
        {
            throw Failure($"Error while uploading game {fixtureId} to remote storage.", inner);
        }
    }
}
