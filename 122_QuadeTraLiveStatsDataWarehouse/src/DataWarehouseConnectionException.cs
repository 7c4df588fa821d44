using System;

namespace QuadeTra.LiveStats.DataWarehouse
{
    /// <summary>
    /// Thrown when there is an error connecting to the Data Warehouse.
    /// </summary>
    public sealed class DataWarehouseConnectionException : DataWarehouseException
    {
        /// <summary>
        /// Used for failures reaching the warehouse itself, as opposed to an error reported back by
        /// it.
        /// </summary>
        public DataWarehouseConnectionException(string message)
            : base(message)
        {
        }

        /// <summary>
        /// The original failure is kept as the inner exception so callers can tell timeouts, socket
        /// errors and parse errors apart.
        /// </summary>
        public DataWarehouseConnectionException(string message, Exception innerException)
            : base(message, innerException)
        {
        }
    }
}
