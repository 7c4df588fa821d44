/*
 * Implements IFileSystem by forwarding each call directly to System.IO.File. The shared Default
 * instance is what the public constructors of the reader factory and the updater use.
 */
namespace QuadeTra.LiveStats.Configuration.Remote.IO;

internal sealed class FileSystemWrapper : IFileSystem
{
    public static IFileSystem Default { get; } = new FileSystemWrapper();

    public bool DoesFileExist(string filePath) => File.Exists(filePath);

    public void DeleteFile(string filePath) => File.Delete(filePath);

    public Stream OpenFile(string filePath, FileMode fileMode, FileAccess fileAccess) => File.Open(filePath, fileMode, fileAccess);

    public void WriteAllText(string filePath, string contents) => File.WriteAllText(filePath, contents);

    public string ReadAllText(string filePath) => File.ReadAllText(filePath);
}
