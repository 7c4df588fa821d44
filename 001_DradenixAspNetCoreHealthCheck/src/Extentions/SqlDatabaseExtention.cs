/*
 * Adds a check that opens a SQL Server connection with the given string, reports UP if it opens
 * and DOWN on any exception, and returns the context so calls can chain.
 */
using Dradenix.AspNetCore.HealthCheck.Models;
using System;
using System.Data.SqlClient;

namespace Dradenix.AspNetCore.HealthCheck.Extentions
{
    public static class SqlDatabaseExtention
    {
        public static HealthCheckContext AddSqlDatabase(this HealthCheckContext checkContext, string name, string connectionString)
        {
            checkContext.Add(name, async () =>
            {
                // Declared before the try so that finally can close it; if the constructor throws,
                // it stays null and the null-conditional call skips Close.
                SqlConnection connection = null;
                try
                {
                    //test connection to the database
                    connection = new SqlConnection(connectionString);
                    await connection.OpenAsync();
                    return new DependancyStatus { Name = name, Status = StatusType.UP };
                }
                catch
                {
                    return new DependancyStatus { Name = name, Status = StatusType.DOWN };
                }
                finally
                {
                    connection?.Close();
                }
            });
            return checkContext;
        }
    }
}
