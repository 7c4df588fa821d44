/*
 * Pairs a check's name with the function that produces its status when the middleware invokes it.
 */
using Dradenix.AspNetCore.HealthCheck.Models;
using System;
using System.Threading.Tasks;

namespace Dradenix.AspNetCore.HealthCheck
{
    public class HealthCheckModel
    {
        public string Name { get; set; }
        public Func<ValueTask<DependancyStatus>> CheckFunction { get; set; }
    }
}
