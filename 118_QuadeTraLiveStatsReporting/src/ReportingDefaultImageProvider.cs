using System.Reflection;

namespace QuadeTra.LiveStats.Reporting
{
    /// <summary>
    /// Base64 encoded data to be used in the html document
    /// 1. data -> data stream and need to tell what it is
    /// 2. so simply give an instruction to say what type of the data it is LIKE data:image/png;base64
    /// 3. This instruction should be embeded as a prefix in the image content (base64 encoded data) itself.
    /// </summary>
    public sealed class ReportingDefaultImageProvider : IReportingDefaultImageProvider
    {
        /// <summary>
        /// Default logos are always treated as PNG, matching the ".png" file extension.
        /// </summary>
        private const string DefaultLogoImageFormat = "png";
        private const string DefaultLogoImageBase64Format = "data:image/png;base64,";

        private readonly string _headerImagePath;
        private readonly string _footerImagePath;
        private readonly Func<string, byte[]> _fileBytesLoader;
        
        public ReportingDefaultImageProvider(Assembly resourceAssembly)
            : this(resourceAssembly, GetFileBytes)
        { }

        public ReportingDefaultImageProvider(string resourcesPath)
            : this(resourcesPath, GetFileBytes)
        { }

        /// <summary>
        /// Looks for images in a "Resources" folder beside the given assembly.
        /// </summary>
        internal ReportingDefaultImageProvider(Assembly resourceAssembly, 
            Func<string, byte[]> fileBytesLoader)
        {
            _fileBytesLoader = fileBytesLoader;
            // Path.GetDirectoryName returns null for an assembly with an empty Location.
            var imageFolderPath = Path.Combine(Path.GetDirectoryName(resourceAssembly.Location), "Resources");
            _headerImagePath = GetImageFullPath(imageFolderPath, "DefaultReportHeaderImage");
            _footerImagePath = GetImageFullPath(imageFolderPath, "DefaultReportFooterImage");
        }

        internal ReportingDefaultImageProvider(string resourcesPath,
            Func<string, byte[]> fileBytesLoader)
        {
            _fileBytesLoader = fileBytesLoader;
            _headerImagePath = GetImageFullPath(resourcesPath, "DefaultReportHeaderImage");
            _footerImagePath = GetImageFullPath(resourcesPath, "DefaultReportFooterImage");
        }

        public ImageInfo GetHeaderLogo()
        {
            return GetLogoImageFromPath(_headerImagePath);
        }

        public ImageInfo GetFooterLogo()
        {
            return GetLogoImageFromPath(_footerImagePath);
        }

        private static string GetImageFullPath(string imageFolderPath, string imageName)
        {
            return Path.Combine(imageFolderPath, imageName + ".png");
        }

        /// <summary>
        /// A missing file gives null rather than an exception, so callers must allow for no logo.
        /// </summary>
        private ImageInfo GetLogoImageFromPath(string imagePath)
        {
            var bytes = _fileBytesLoader(imagePath);

            if (bytes == null) return null;

            return new ImageInfo
            (
                DefaultLogoImageFormat,
                DefaultLogoImageBase64Format + Convert.ToBase64String(bytes)
            );
        }

        private static byte[] GetFileBytes(string filePath)
        {
            if (!File.Exists(filePath)) return null;
            return File.ReadAllBytes(filePath);
        }
    }
}
