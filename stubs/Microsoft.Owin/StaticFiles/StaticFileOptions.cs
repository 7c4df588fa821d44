// Replacement of Microsoft.Owin.StaticFiles (not served by any registry): UseStaticFiles serves the
// options' folder through the ASP.NET Core static file middleware.
using Microsoft.AspNetCore.Builder;
using Microsoft.Extensions.FileProviders;
using Microsoft.Owin.FileSystems;

namespace Microsoft.Owin.StaticFiles
{
    public class StaticFileOptions
    {
        public PhysicalFileSystem FileSystem { get; set; }

        public bool ServeUnknownFileTypes { get; set; }
    }
}

namespace Owin
{
    public static class StaticFileExtensions
    {
        public static IAppBuilder UseStaticFiles(this IAppBuilder app, Microsoft.Owin.StaticFiles.StaticFileOptions options)
        {
            return app.ConfigureApp(web => web.UseStaticFiles(new StaticFileOptions
            {
                FileProvider = new PhysicalFileProvider(options.FileSystem.Root),
                ServeUnknownFileTypes = options.ServeUnknownFileTypes
            }));
        }
    }
}
