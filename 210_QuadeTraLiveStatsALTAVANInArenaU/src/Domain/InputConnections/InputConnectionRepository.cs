/*
 * Keeps input connections in memory, keyed by sport type, and mirrors them to a JSON file in the
 * storage folder. The constructor loads the file once. Each Store or Remove changes the cache and
 * rewrites the whole file under the write lock. Reads take the read lock, and GetConnections
 * returns copies. Events naming the affected sport types fire after the lock is released. Load and
 * save errors are logged rather than thrown, so the cache and the file can drift apart.
 */
using QuadeTra.Logging;
using QuadeTra.LiveStats.Core;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading;

namespace QuadeTra.LiveStats.ALTAVAN.InArenaUtility.Domain.InputConnections
{
    public class InputConnectionRepository
    {
        private static readonly ILogger Logger = LoggerManager.GetLogger<InputConnectionRepository>();
        private const string FileName = "input-connections.json";
        /// <summary>
        /// Raised once per Store with a one-element array holding the stored sport type.
        /// </summary>
        public event EventHandler<SportType[]> InputConnectionsStored;
        /// <summary>
        /// Raised once per Remove, even when nothing with that sport type was cached.
        /// </summary>
        public event EventHandler<SportType[]> InputConnectionsRemoved;

        private readonly string fileFullPath;
        private readonly ReaderWriterLockSlim locker = new ReaderWriterLockSlim();
        /// <summary>
        /// Replaced as a whole by the load; after that it is changed only while the write lock is
        /// held.
        /// </summary>
        private Dictionary<SportType, InputConnection> connectionsCache = new Dictionary<SportType, InputConnection>();

        public InputConnectionRepository(string storagePath)
        {
            Guard.ArgumentNotEmpty(storagePath, nameof(storagePath));

            fileFullPath = Path.Combine(storagePath, FileName);

            // If loading fails, the cache keeps its empty initial dictionary, so construction
            // still succeeds with no connections.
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
                // Because the key is the sport type, this yields zero or one connection.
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
                InputConnection connection;

                if (!connectionsCache.TryGetValue(connectionId, out connection))
                {
                    // An unknown sport type throws instead of returning null.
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
            // Copied before locking, so later edits to the caller's object don't reach the cache.
            var connectionCopy = connection.Copy();

            try
            {
                locker.EnterWriteLock();
                connectionsCache[connectionCopy.Id] = connectionCopy;
                StoreConnectionsToFileIfNeeded();
            }
            finally
            {
                locker.ExitWriteLock();
            }

            // Raised outside the lock: with ReaderWriterLockSlim's default no-recursion policy, a
            // handler that read the repository while the write lock was held would throw.
            RaiseInputConnectionsStored(connection.Id);
        }

        public void Remove(SportType connectionId)
        {
            try
            {
                locker.EnterWriteLock();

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
            this.InputConnectionsStored?.Invoke(this, connectionIds);
        }

        private void RaiseInputConnectionsRemoved(params SportType[] connectionIds)
        {
            this.InputConnectionsRemoved?.Invoke(this, connectionIds);
        }

        private void LoadConnectionsFromFile()
        {
            try
            {
                // OpenOrCreate creates an empty file when none exists; its empty text deserializes
                // to null, which the next line turns into an empty array.
                using (var reader = new StreamReader(File.Open(fileFullPath, FileMode.OpenOrCreate)))
                {
                    InputConnection[] connections = JsonConvert.DeserializeObject<InputConnection[]>(reader.ReadToEnd(), OutputConnections.SerializerDefaults.TypelessSettings) ?? new InputConnection[0];
                    // Duplicate sport types in the file make ToDictionary throw; the general catch
                    // logs it, and the cache stays empty.
                    connectionsCache = connections.ToDictionary(x => x.Id, x => x);
                }
            }
            catch (FileNotFoundException) { }
            catch (Exception e)
            {
                Logger.Error(e, "Couldn't load connections from file. File: {0}", fileFullPath);
            }
        }

        private void StoreConnectionsToFileIfNeeded()
        {
            try
            {
                // FileMode.Create truncates, so every call writes the full cache, even after a
                // Remove that changed nothing.
                using (var streamWriter = new StreamWriter(File.Open(fileFullPath, FileMode.Create)))
                {
                    string serializedConnections = JsonConvert.SerializeObject(connectionsCache.Values, OutputConnections.SerializerDefaults.TypelessSettings);
                    streamWriter.WriteLine(serializedConnections);
                }
            }
            catch (Exception e)
            {
                // Write errors are swallowed: the in-memory change stays, and the caller is not
                // told.
                Logger.Error(e, "Couldn't store connections to file. File: {0}", fileFullPath);
            }
        }
    }
}
