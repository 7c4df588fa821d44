using System;

namespace QuadeTra.LiveStats.DataWarehouse
{
    /// <summary>
    /// Represents an error coming from the Warehouse
    /// </summary>
    public class DataWarehouseException : Exception
    {
        public DataWarehouseException(string message)
            : base(message)
        {
        }

        /// <summary>
        /// Protected, so only derived types can wrap an inner exception; other callers supply a
        /// message only.
        /// </summary>
        protected DataWarehouseException(string message, Exception innerException)
            : base(message, innerException) 
        {
        }
    }
}
