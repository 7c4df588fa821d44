/*
 * Keeps output connections in a dictionary keyed by their Guid and mirrors it to a JSON file under
 * the storage path. The constructor loads the file once. Each Store or Remove changes the
 * dictionary and rewrites the whole file under a write lock, then raises an event after releasing
 * it. The list methods return copies taken under a read lock.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading;
using QuadeTra.Logging;
using Newtonsoft.Json;

namespace QuadeTra.LiveStats.ALTAVAN.Compatibility.Shared.Output
{
    public class OutputConnectionRepository
    {
        
        private static readonly ILogger Logger = LoggerManager.GetLogger<OutputConnectionRepository>();
        private const string FileName = "output-connections.json";
        private readonly string fileFullPath;
        /// <summary>
        /// Several connections may share a sport type; only the Guid has to be unique.
        /// </summary>
        private Dictionary<Guid, OutputConnection> connectionsCache = new Dictionary<Guid, OutputConnection>();
        private readonly ReaderWriterLockSlim locker = new ReaderWriterLockSlim();

        public event EventHandler<Guid[]> OutputConnectionsStored;

        public event EventHandler<Guid[]> OutputConnectionsRemoved;

        public OutputConnectionRepository(string storagePath)
        {
            Guard.ArgumentNotEmpty(storagePath, nameof(storagePath));

            this.fileFullPath = Path.Combine(storagePath, FileName);
            LoadConnectionsFromFile();
        }
        
        public OutputConnection[] GetConnections()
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

        public OutputConnection[] GetConnections(SportType sportType)
        {
            try
            {
                locker.EnterReadLock();
                // Filters on the stored sport type, so a connection whose sport changes moves to
                // the other list on the next call.
                return connectionsCache.Values.Where(x => x.SportType == sportType).Select(x => x.Copy()).ToArray();
            }
            finally
            {
                locker.ExitReadLock();
            }
        }

        public OutputConnection GetConnection(Guid connectionId)
        {
            try
            {
                locker.EnterReadLock();

                // An unknown id throws, so the service's enable, disable and update operations
                // need an existing id.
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

        public void Store(OutputConnection connection)
        {
            Guard.ArgumentNotDefault(connection, nameof(connection));

            // Adds or replaces by Id; the cached object is a copy, detached from the argument.
            var connectionCopy = connection.Copy();

            try
            {
                locker.EnterWriteLock();

                connectionsCache[connectionCopy.Id] = connectionCopy;
                // Done under the write lock so the file and the cache change in the same order; a
                // failing write is logged and the in-memory change is kept.
                StoreConnectionsToFileIfNeeded();
            }
            finally
            {
                locker.ExitWriteLock();
            }

            // Raised outside the lock; PublishingService reacts to it on a worker task that reads
            // the repository again.
            RaiseOutputConnectionsStored(connection.Id);
        }

        public void Remove(Guid connectionId)
        {
            try
            {
                locker.EnterWriteLock();

                // An absent id still triggers a file rewrite and a Removed event.
                connectionsCache.Remove(connectionId);
                StoreConnectionsToFileIfNeeded();
            }
            finally
            {
                locker.ExitWriteLock();
            }

            RaiseOutputConnectionsRemoved(connectionId);
        }

        private void RaiseOutputConnectionsStored(params Guid[] connectionIds)
        {
            OutputConnectionsStored?.Invoke(this, connectionIds);
        }

        private void RaiseOutputConnectionsRemoved(params Guid[] connectionIds)
        {
            OutputConnectionsRemoved?.Invoke(this, connectionIds);
        }

        private void LoadConnectionsFromFile()
        {
            try
            {
                using (var streamReader = new StreamReader(File.Open(fileFullPath, FileMode.OpenOrCreate)))
                {
                    // An empty or newly created file yields null here, which becomes an empty
                    // list.
                    var connections =
                        JsonConvert.DeserializeObject<OutputConnection[]>(streamReader.ReadToEnd(),
                            SerializerDefaults.TypelessSettings) ?? new OutputConnection[0];

                    // Two entries with the same Guid make ToDictionary throw; the error is logged
                    // and the cache stays empty.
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
                    // Writes the whole collection each time, and FileMode.Create truncates the old
                    // file first.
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
