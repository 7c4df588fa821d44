/*
 * Declares an exception type whose two constructors pass a message, and optionally a cause, to
 * System.Exception.
 */
namespace QuadeTra.LiveStats.Basketball.Altavel.DataWareHouse
{
    public class DataWareHouseException : System.Exception
    {
        public DataWareHouseException(string message) : base(message)
        {
        }

        /// <summary>
        /// The cause becomes InnerException, so its own stack trace stays reachable.
        /// </summary>
        public DataWareHouseException(string message, System.Exception innerException) : base(message, innerException)
        {
        }
    }
}
