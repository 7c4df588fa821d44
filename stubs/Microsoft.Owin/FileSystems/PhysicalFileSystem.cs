// Replacement of Microsoft.Owin.FileSystems' PhysicalFileSystem (not served by any registry): a folder on
// disk, served through the ASP.NET Core PhysicalFileProvider.
using System.IO;

namespace Microsoft.Owin.FileSystems
{
    public class PhysicalFileSystem
    {
        public PhysicalFileSystem(string root)
        {
            Root = Path.GetFullPath(root);
        }

        public string Root { get; }
    }
}
