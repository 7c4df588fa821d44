/*
 * Checks that HealthCheckMiddleware answers requests to /health from its registered checks and
 * passes any other path to the next delegate. Run invokes the middleware on a bare HttpContext and
 * returns the status code, the body written and whether next ran.
 */
using System;
using System.IO;
using System.Threading.Tasks;
using Dradenix.AspNetCore.HealthCheck;
using Dradenix.AspNetCore.HealthCheck.Models;
using Microsoft.AspNetCore.Http;
using Xunit;

namespace Foundation.Tests
{
    public class HealthCheckTests
    {
        private static async Task<(int Code, string Body, bool NextCalled)> Run(string path, HealthCheckContext checks)
        {
            var nextCalled = false;
            // The next delegate only records that it was called, so a test can tell an answered
            // request from a passed-on one.
            var middleware = new HealthCheckMiddleware(_ => { nextCalled = true; return Task.CompletedTask; }, checks, new PathString("/health"));
            var context = new DefaultHttpContext();
            context.Request.Path = path;
            // The response body is swapped for a MemoryStream and rewound after the call so the
            // written JSON can be read back.
            context.Response.Body = new MemoryStream();
            await middleware.Invoke(context);
            context.Response.Body.Position = 0;
            return (context.Response.StatusCode, new StreamReader(context.Response.Body).ReadToEnd(), nextCalled);
        }

        [Fact]
        public async Task A_throwing_check_reports_down_and_503()
        {
            var checks = new HealthCheckContext()
                .Add("db", () => Task.FromResult(new DependancyStatus { Name = "db", Status = StatusType.UP }))
                .Add("feed", () => throw new InvalidOperationException());

            var (code, body, nextCalled) = await Run("/health", checks);

            Assert.Equal(503, code);
            Assert.False(nextCalled);
            Assert.Equal("{\"Status\":\"DOWN\",\"Dependencies\":[{\"Name\":\"db\",\"Status\":\"UP\"},{\"Name\":\"feed\",\"Status\":\"DOWN\"}]}", body);
        }

        [Fact]
        public async Task All_up_is_200_and_other_paths_pass_on()
        {
            var checks = new HealthCheckContext().Add("db", () => Task.FromResult(new DependancyStatus { Name = "db", Status = StatusType.UP }));

            Assert.Equal(200, (await Run("/health", checks)).Code);
            Assert.True((await Run("/other", checks)).NextCalled);
        }
    }
}
