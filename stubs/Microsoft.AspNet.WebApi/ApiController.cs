// Replacement of Web API 2's ApiController and its routing and binding attributes (not served by any
// registry): an ApiController is an ASP.NET Core controller, and each attribute is the ASP.NET Core one.
namespace System.Web.Http
{
    public abstract class ApiController : Microsoft.AspNetCore.Mvc.ControllerBase
    {
    }

    public class HttpGetAttribute : Microsoft.AspNetCore.Mvc.HttpGetAttribute
    {
    }

    public class HttpPostAttribute : Microsoft.AspNetCore.Mvc.HttpPostAttribute
    {
    }

    public class RouteAttribute : Microsoft.AspNetCore.Mvc.RouteAttribute
    {
        public RouteAttribute(string template) : base(template)
        {
        }
    }

    public class FromBodyAttribute : Microsoft.AspNetCore.Mvc.FromBodyAttribute
    {
    }
}
