// Replacement of Microsoft.Owin's IAppBuilder.Use<T> (not served by any registry): an OwinMiddleware type
// runs as ASP.NET Core middleware. One instance is built with the rest of the pipeline as its Next, as
// Katana did, and is invoked for every request.
using System.Linq;
using Microsoft.AspNetCore.Builder;
using Microsoft.AspNetCore.Http;
using Microsoft.Owin;

namespace Owin
{
    public static class AppBuilderUseExtensions
    {
        public static IAppBuilder Use<T>(this IAppBuilder app, params object[] args) where T : OwinMiddleware
        {
            return app.ConfigureApp(web => web.Use(next =>
            {
                var middleware = (OwinMiddleware)System.Activator.CreateInstance(
                    typeof(T), new object[] { new NextMiddleware(next) }.Concat(args).ToArray());
                return httpContext => middleware.Invoke(new OwinContext(httpContext));
            }));
        }

        private sealed class NextMiddleware : OwinMiddleware
        {
            private readonly RequestDelegate next;

            public NextMiddleware(RequestDelegate next) : base(null)
            {
                this.next = next;
            }

            public override System.Threading.Tasks.Task Invoke(IOwinContext context)
            {
                return next(((OwinContext)context).HttpContext);
            }
        }
    }
}
