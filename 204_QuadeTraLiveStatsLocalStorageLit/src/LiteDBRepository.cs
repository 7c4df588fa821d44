/*
 * Generic LiteDB access to one named collection of one data file. The connection string is built
 * once in the constructor, and every Get, GetAll, Store and Delete opens a fresh LiteRepository
 * with UTC dates, performs one operation and disposes it. Documents are addressed by their _id, so
 * Store upserts on that key and Get and Delete match on it.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using LiteDB;

namespace QuadeTra.LiveStats.LocalStorage.LiteDB
{
    public class LiteDBRepository<T>
    {
        private readonly ConnectionString connectionString;

        private readonly string collectionName;

        public LiteDBRepository(string fileName, string collectionName, string password)
        {
            connectionString = GetConnectionString(fileName, password);
            // A null collection name throws ArgumentNullException and an empty one throws
            // ArgumentException, both before any database is opened.
            this.collectionName = collectionName ?? throw new ArgumentNullException(nameof(collectionName));

            if (collectionName.Length == 0)
            {
                throw new ArgumentException("Collection name is empty.", nameof(collectionName));
            }
        }

        public T Get(string id)
        {
            using var repository = GetRepository();
            
            // SingleOrDefault yields null for a class T when no document has this _id.
            return repository.SingleOrDefault<T>(Query.EQ("_id", id), collectionName);
        }

        public IEnumerable<T> GetAll()
        {
            using var repository = GetRepository();

            // ToList runs the query before the using disposes the database; returning the lazy
            // query would enumerate it after the connection is closed.
            return repository.Query<T>(collectionName).ToList();
        }

        public void Store(T entity)
        {
            using var repository = GetRepository();

            repository.Upsert(entity, collectionName);
        }
        
        public void Delete(string id)
        {
            using var repository = GetRepository();

            repository.Delete<T>(id, collectionName);
        }

        private static ConnectionString GetConnectionString(string fileName, string password)
        {
            var connectionString = new ConnectionString(fileName);

            // A null or empty password leaves the connection string without a password.
            if (!string.IsNullOrEmpty(password))
            {
                connectionString.Password = password;
            }

            return connectionString;
        }

        private LiteRepository GetRepository()
        {
            // UtcDate makes stored dates come back as UTC instead of local time (a pragma of the
            // data file in LiteDB 5, no longer a connection string option).
            var repository = new LiteRepository(connectionString, null);
            repository.Database.UtcDate = true;
            return repository;
        }
    }
}
