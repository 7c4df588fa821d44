/*
 * Packs the files of a directory that pass a filter into an output stream.
 */
using System;
using System.IO;

namespace QuadeTra.LiveStats.ErrorReporting;

public interface IFilePackager
{
    void PackageFiles(string directoryPath, Func<FileInfo, bool> fileFilter, Stream output);
}
