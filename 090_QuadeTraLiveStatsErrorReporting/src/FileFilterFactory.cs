/*
 * Builds FileInfo predicates of the shape IFilePackager.PackageFiles takes, keeping or dropping
 * files by extension.
 */
using System;
using System.IO;
using System.Linq;

using QuadeTra.LiveStats.Core;

namespace QuadeTra.LiveStats.ErrorReporting;

public static class FileFilterFactory
{
    public static Func<FileInfo, bool> IncludingFileExtensions(params string[] fileExtensionsToInclude)
    {
        // Lower-casing both sides makes matching case-insensitive; Path.GetExtension keeps the
        // leading dot, so pass ".log", not "log".
        string[] extensions = fileExtensionsToInclude.Select(x => x.ToLower()).ToArray();
        return f => Path.GetExtension(f.FullName).ToLower().In(extensions);
    }

    public static Func<FileInfo, bool> ExcludingFileExtensions(params string[] fileExtensionsToExclude)
    {
        string[] extensions = fileExtensionsToExclude.Select(x => x.ToLower()).ToArray();
        return f => !Path.GetExtension(f.FullName).ToLower().In(extensions);
    }
}
