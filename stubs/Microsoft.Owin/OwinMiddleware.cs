// Replacement of Microsoft.Owin's OwinMiddleware and IOwinContext (not served by any registry): a
// middleware gets the next one in its constructor and is invoked with the request's context, which wraps
// the ASP.NET Core HttpContext.
using System.Threading.Tasks;
using Microsoft.AspNetCore.Http;

namespace Microsoft.Owin
{
    public abstract class OwinMiddleware
    {
        protected OwinMiddleware(OwinMiddleware next)
        {
            Next = next;
        }

        protected OwinMiddleware Next { get; set; }

        public abstract Task Invoke(IOwinContext context);
    }

    public interface IOwinContext
    {
    }

    internal sealed class OwinContext : IOwinContext
    {
        public OwinContext(HttpContext httpContext)
        {
            HttpContext = httpContext;
        }

        public HttpContext HttpContext { get; }
    }
}
