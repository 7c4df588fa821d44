/*
 * Keeps output connections in memory, keyed by their Guid, and mirrors the whole set to a JSON
 * file in the storage folder. Loading happens once, in the constructor. Store and Remove change
 * the cache and rewrite the file under the write lock, and reads use the read lock. Events naming
 * the affected Guids are raised after the lock is released. Unlike input connections, any number
 * of these can share a sport type. File errors are logged and swallowed.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading;
using QuadeTra.Logging;
using QuadeTra.LiveStats.Core;
using Newtonsoft.Json;

namespace QuadeTra.LiveStats.ALTAVAN.InArenaUtility.Domain.OutputConnections
{
    public class OutputConnectionRepository
    {
        private static readonly ILogger Logger = LoggerManager.GetLogger<OutputConnectionRepository>();
        private const string FileName = "output-connections.json";
        /// <summary>
        /// Raised once per Store, with the stored connection's Guid as the only element.
        /// </summary>
        public event EventHandler<Guid[]> OutputConnectionsStored; 
        /// <summary>
        /// Raised once per Remove, also when the Guid was not cached.
        /// </summary>
        public event EventHandler<Guid[]> OutputConnectionsRemoved; 

        private readonly string fileFullPath;
        private readonly ReaderWriterLockSlim locker = new ReaderWriterLockSlim();
        /// <summary>
        /// Replaced wholesale by the load; later changed only under the write lock.
        /// </summary>
        private Dictionary<Guid, OutputConnection> connectionsCache = new Dictionary<Guid, OutputConnection>();

        public OutputConnectionRepository(string storagePath)
        {
            Guard.ArgumentNotEmpty(storagePath, nameof(storagePath));

            fileFullPath = Path.Combine(storagePath, FileName);

            // If loading fails, the repository starts with no connections instead of throwing.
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
                // Returns copies of every connection for the sport, or an empty array when none
                // match.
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
                OutputConnection connection;

                if (!connectionsCache.TryGetValue(connectionId, out connection))
                {
                    // An unknown Guid throws InvalidOperationException, so
                    // OutputConnectionService's enable, disable and update fail for missing ids.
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
            // The copy, not the caller's object, goes into the cache.
            var connectionCopy = connection.Copy();

            try
            {
                locker.EnterWriteLock();
                // An existing entry with the same Guid is replaced; this is how updates are saved.
                connectionsCache[connectionCopy.Id] = connectionCopy;
                StoreConnectionsToFileIfNeeded();
            }
            finally
            {
                locker.ExitWriteLock();
            }

            // Raised after the write lock is released, so handlers can call back into the
            // repository without a lock recursion error.
            RaiseOutputConnectionsStored(connection.Id);
        }

        public void Remove(Guid connectionId)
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
                using (var reader = new StreamReader(File.Open(fileFullPath, FileMode.OpenOrCreate)))
                {
                    // A newly created empty file yields null here, which becomes an empty array.
                    OutputConnection[] connections = JsonConvert.DeserializeObject<OutputConnection[]>(reader.ReadToEnd(), SerializerDefaults.TypelessSettings) ?? new OutputConnection[0];
                    // Two entries with the same Guid make ToDictionary throw; that is logged, and
                    // the cache stays empty.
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
                // Create truncates the file, so the full cache is written each time.
                using (var streamWriter = new StreamWriter(File.Open(fileFullPath, FileMode.Create)))
                {
                    string serializedConnections = JsonConvert.SerializeObject(connectionsCache.Values, SerializerDefaults.TypelessSettings);
                    streamWriter.WriteLine(serializedConnections);
                }
            }
            catch (Exception e)
            {
                // A failed write is only logged; the cache keeps the change, so cache and file can
                // disagree until the next successful write.
                Logger.Error(e, "Couldn't store connections to file. File: {0}", fileFullPath);
            }
        }
    }
}
