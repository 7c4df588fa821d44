// Replacement of Microsoft.Owin.Cors (not served by any registry): UseCors(CorsOptions.AllowAll) runs
// the ASP.NET Core CORS middleware with a policy that accepts any origin, header and method, with
// credentials, as Katana's AllowAll did.
using Microsoft.AspNetCore.Builder;
using Microsoft.AspNetCore.Cors.Infrastructure;
using Microsoft.Extensions.DependencyInjection;

namespace Microsoft.Owin.Cors
{
    public class CorsOptions
    {
        public static CorsOptions AllowAll => new CorsOptions
        {
            Policy = new CorsPolicyBuilder().SetIsOriginAllowed(origin => true).AllowAnyHeader().AllowAnyMethod().AllowCredentials().Build()
        };

        public CorsPolicy Policy { get; set; }
    }
}

namespace Owin
{
    public static class CorsExtensions
    {
        public static IAppBuilder UseCors(this IAppBuilder app, Microsoft.Owin.Cors.CorsOptions options)
        {
            return app.ConfigureHost(builder => builder.Services.AddCors(cors => cors.AddPolicy("Owin", options.Policy)))
                      .ConfigureApp(web => web.UseCors("Owin"));
        }
    }
}
