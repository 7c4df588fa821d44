/*
 * Keeps input connections in a dictionary keyed by sport type and mirrors it to a JSON file under
 * the storage path. The constructor loads the file once. Each Store or Remove updates the
 * dictionary and rewrites the whole file under a write lock, then raises its event after the lock
 * is released. The list getters take a read lock and return copies, so callers can change what
 * they receive without touching the cache.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading;
using QuadeTra.LiveStats.ALTAVAN.Compatibility.Shared.Output;
using QuadeTra.Logging;
using Newtonsoft.Json;

namespace QuadeTra.LiveStats.ALTAVAN.Compatibility.Shared.InputConnections
{
    public class InputConnectionRepository
    {
        private static readonly ILogger Logger = LoggerManager.GetLogger<InputConnectionRepository>();
        private const string FileName = "input-connections.json";
        private readonly string fileFullPath;
        /// <summary>
        /// Replaced wholesale when the file loads; after that it is only changed under the write
        /// lock.
        /// </summary>
        private Dictionary<SportType, InputConnection> connectionsCache = new Dictionary<SportType, InputConnection>();
        private readonly ReaderWriterLockSlim locker = new ReaderWriterLockSlim();

        public event EventHandler<SportType[]> InputConnectionsStored;

        public event EventHandler<SportType[]> InputConnectionsRemoved;

        public InputConnectionRepository(string storagePath)
        {
            Guard.ArgumentNotEmpty(storagePath, nameof(storagePath));

            this.fileFullPath = Path.Combine(storagePath, FileName);
            LoadConnectionsFromFile();
        }
        
        public InputConnection[] GetConnections()
        {
            try
            {
                locker.EnterReadLock();
                return connectionsCache.Values.Select(x => x.Copy()).ToArray();
            }
            finally
            {
                locker.ExitReadLock();
            }
        }

        public InputConnection[] GetConnections(SportType sportType)
        {
            try
            {
                locker.EnterReadLock();
                // Since the key is the sport type, this yields zero or one element.
                return connectionsCache.Values.Where(x => x.SportType == sportType).Select(x => x.Copy()).ToArray();
            }
            finally
            {
                locker.ExitReadLock();
            }
        }

        public InputConnection GetConnection(SportType connectionId)
        {
            try
            {
                locker.EnterReadLock();

                // Callers must know the id exists; there is no null result.
                if (!connectionsCache.TryGetValue(connectionId, out var connection))
                {
                    throw new InvalidOperationException();
                }
                return connection;
            }
            finally
            {
                locker.ExitReadLock();
            }
        }

        public void Store(InputConnection connection)
        {
            Guard.ArgumentNotDefault(connection, nameof(connection));

            // The cache keeps its own copy, so later edits to the caller's object do not reach the
            // stored state.
            var connectionCopy = connection.Copy();

            try
            {
                locker.EnterWriteLock();

                connectionsCache[connectionCopy.Id] = connectionCopy;
                // Writing inside the write lock keeps the file in the same order of changes as the
                // cache; a failed write is only logged and the in-memory change stands.
                StoreConnectionsToFileIfNeeded();
            }
            finally
            {
                locker.ExitWriteLock();
            }

            // Raised after the lock is released, so a handler can read from the repository without
            // ReaderWriterLockSlim throwing a lock recursion error.
            RaiseInputConnectionsStored(connection.Id);
        }

        public void Remove(SportType connectionId)
        {
            try
            {
                locker.EnterWriteLock();

                // Removing an absent id changes nothing in the cache, but the file is still
                // rewritten and the Removed event still fires.
                connectionsCache.Remove(connectionId);
                StoreConnectionsToFileIfNeeded();
            }
            finally
            {
                locker.ExitWriteLock();
            }

            RaiseInputConnectionsRemoved(connectionId);
        }

        private void RaiseInputConnectionsStored(params SportType[] connectionIds)
        {
            InputConnectionsStored?.Invoke(this, connectionIds);
        }

        private void RaiseInputConnectionsRemoved(params SportType[] connectionIds)
        {
            InputConnectionsRemoved?.Invoke(this, connectionIds);
        }

        private void LoadConnectionsFromFile()
        {
            try
            {
                using (var streamReader = new StreamReader(File.Open(fileFullPath, FileMode.OpenOrCreate)))
                {
                    // An empty file, as created by OpenOrCreate on first run, deserializes to
                    // null, which becomes an empty array.
                    var connections =
                        JsonConvert.DeserializeObject<InputConnection[]>(streamReader.ReadToEnd(),
                            SerializerDefaults.TypelessSettings) ?? new InputConnection[0];

                    // Duplicate sport types in the file make ToDictionary throw; the general catch
                    // logs it and the cache stays empty.
                    connectionsCache = connections.ToDictionary(x => x.Id, x => x);
                }
            }
            catch (FileNotFoundException)
            {
            }
            catch (Exception e)
            {
                Logger.Error(e, "Couldn't load connections from file. File: {0}", fileFullPath);
            }
        }

        private void StoreConnectionsToFileIfNeeded()
        {
            try
            {
                using (var streamReader = new StreamWriter(File.Open(fileFullPath, FileMode.Create)))
                {
                    // The whole cache is serialized every time, and FileMode.Create truncates any
                    // earlier content first.
                    var result = JsonConvert.SerializeObject(connectionsCache.Values, SerializerDefaults.TypelessSettings);
                    streamReader.WriteLine(result);
                }
            }
            catch (Exception e)
            {
                Logger.Error(e, "Couldn't store connections to file. File: {0}", fileFullPath);
            }
        }
    }
}
