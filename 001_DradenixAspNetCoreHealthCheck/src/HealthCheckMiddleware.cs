/*
 * Middleware that answers requests to one configured path with a JSON health report and passes
 * every other request on to the next component. On a match it runs the registered checks one after
 * another and counts a thrown exception as DOWN. It then responds 200 when every check is UP or
 * 503 otherwise, with headers that forbid caching.
 */
using Dradenix.AspNetCore.HealthCheck.Models;
using Microsoft.AspNetCore.Http;
using Newtonsoft.Json;
using System;
using System.Linq;
using System.Collections.Generic;
using System.Net;
using System.Threading.Tasks;

namespace Dradenix.AspNetCore.HealthCheck
{
    public class HealthCheckMiddleware
    {
        private readonly RequestDelegate next;
        private readonly PathString endPoint;
        private readonly HealthCheckContext healthCheckContext;

        public HealthCheckMiddleware(RequestDelegate next, HealthCheckContext healthCheckContext, PathString endPoint)
        {
            this.next = next;
            this.healthCheckContext = healthCheckContext;
            this.endPoint = endPoint;
        }

        public async Task Invoke(HttpContext httpContext)
        {
            // PathString equality ignores case, and a request to any other path never runs a
            // check.
            if (httpContext.Request.Path != endPoint)
            {
                await next(httpContext);
                return;
            }

            var dependancies = new List<DependancyStatus>();

            foreach (var check in healthCheckContext.Checks)
            {
                try
                {
                    // Checks are awaited in sequence, so the response time is the sum of all check
                    // durations.
                    var result = await check.CheckFunction();
                    dependancies.Add(result);
                }
                catch (Exception)
                {
                    // Catching here means one failing check still yields a full report instead of
                    // an error response.
                    dependancies.Add(new DependancyStatus { Name = check.Name, Status = StatusType.DOWN });
                }
            }

            // All returns true for an empty list, so with no checks registered the report is UP
            // with status 200.
            var allPassed = dependancies.All(x => x.Status == StatusType.UP);

            var status = new StatusInfo
            {
                Dependencies = dependancies.ToArray(),
                Status = allPassed ? StatusType.UP : StatusType.DOWN
            };

            var json = JsonConvert.SerializeObject(status);

            await WriteResponseAsync(httpContext, json, "application/json", allPassed ? HttpStatusCode.OK : HttpStatusCode.ServiceUnavailable);

        }

        protected Task WriteResponseAsync(HttpContext context, string content, string contentType, HttpStatusCode code = HttpStatusCode.OK)
        {
            context.Response.Headers["Content-Type"] = contentType;
            context.Response.Headers["Cache-Control"] = "no-cache, no-store, must-revalidate";
            context.Response.Headers["Pragma"] = "no-cache";
            context.Response.Headers["Expires"] = "0";
            context.Response.StatusCode = (int)code;
            return context.Response.WriteAsync(content);
        }
    }
}
