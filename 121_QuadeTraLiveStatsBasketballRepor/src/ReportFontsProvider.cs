/*
 * Supplies one report font as a Base64 string read from a resources directory. The font path is
 * resolved once in the constructor, picking the first .otf or .ttf file by case-insensitive
 * extension, while the bytes are read again on each GetFontBase64 call. The internal constructor
 * lets the loader and path resolver be replaced.
 */
using System;
using System.IO;
using System.Linq;

namespace QuadeTra.LiveStats.Basketball.ReportingService
{
    public sealed class ReportFontsProvider : IReportFontsProvider
    {
        private readonly string _fontPath;
        private readonly Func<string, byte[]> _fileBytesLoader;

        private static readonly string[] _supportedExtensions = new[] { ".otf", ".ttf" };

        public ReportFontsProvider(string resourcesPath)
            : this(resourcesPath, GetFileBytes, GetFontFilePath)
        {
        }

        internal ReportFontsProvider(string resourcesPath, Func<string, byte[]> fileBytesLoader, Func<string, string> fontPathResolver)
        {
            _fileBytesLoader = fileBytesLoader;

            _fontPath = fontPathResolver(resourcesPath);
        }

        /// <summary>
        /// Null when no directory or font was found at construction, or when the file has gone
        /// since.
        /// </summary>
        public string GetFontBase64()
        {
            if (_fontPath == null)
            {
                return null;
            }

            var fontBytes = _fileBytesLoader(_fontPath);
            if (fontBytes == null)
            {
                return null;
            }

            var fontBase64 = Convert.ToBase64String(fontBytes);

            return fontBase64;
        }

        /// <summary>
        /// With several fonts, the pick follows Directory.GetFiles order, which is not guaranteed.
        /// </summary>
        private static string GetFontFilePath(string resourcesPath)
        {
            if (!Directory.Exists(resourcesPath))
            {
                return null;
            }

            // only a single font is supported
            return Directory.GetFiles(resourcesPath).FirstOrDefault(f => _supportedExtensions.Contains(Path.GetExtension(f).ToLowerInvariant()));
        }

        private static byte[] GetFileBytes(string filePath)
        {
            return File.Exists(filePath) ? File.ReadAllBytes(filePath) : null;
        }
    }
}
