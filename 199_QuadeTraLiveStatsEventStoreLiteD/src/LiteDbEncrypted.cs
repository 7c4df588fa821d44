using QuadeTra.LiveStats.Core;
using LiteDB;

namespace QuadeTra.LiveStats.EventStore.LiteDB
{
    /// <summary>
    /// An encrypted lightweight .NET embedded NoSQL document store that is compatible with MongoDB API.
    /// See
    /// https://github.com/mbdavid/LiteDB.
    /// </summary>
    public class LiteDbEncrypted : LiteDatabase
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="LiteDbEncrypted"/> class.
        /// </summary>
        /// <param name="connectionString">
        /// The database connection string.
        /// </param>
        /// <param name="mapper">
        /// The Bson mapper.
        /// </param>
        /// <param name="password">
        /// The password to use when opening the database.
        /// If null an unencrypted database is created.
        /// </param>
        public LiteDbEncrypted(
            string connectionString,
            BsonMapper mapper = null,
            string password = null)
            : base(GetConnectionString(connectionString, password), mapper)
        {
            // UtcDate is a pragma of the data file in LiteDB 5, so stored DateTime values come
            // back as UTC.
            UtcDate = true;
        }

        private static ConnectionString GetConnectionString(string connectionString, string password)
        {
            var connection = new ConnectionString(connectionString);

            // An empty password is treated like null, and the database is opened without a
            // password.
            if (!string.IsNullOrEmpty(password))
            {
                connection.Password = password;
            }

            return connection;
        }
    }
}
