/*
 * Holds the ordered list of named checks that the middleware runs; each call to Add appends one
 * entry and returns this for chaining.
 */
using Dradenix.AspNetCore.HealthCheck.Models;
using System;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace Dradenix.AspNetCore.HealthCheck
{
    public class HealthCheckContext
    {
        public List<HealthCheckModel> Checks { get; }

        public HealthCheckContext()
        {
            Checks = new List<HealthCheckModel>();
        }

        public HealthCheckContext Add(string name, System.Func<Task<DependancyStatus>> checkFunction)
        { 
            // Duplicate names are not rejected. The lambda calls checkFunction again on every
            // invocation, so each request gets a fresh run.
            Checks.Add(new HealthCheckModel { Name = name, CheckFunction = (() => new ValueTask<DependancyStatus>(checkFunction())) });
            return this;
        }
    }
}
