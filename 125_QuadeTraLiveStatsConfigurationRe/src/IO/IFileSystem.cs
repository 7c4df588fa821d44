/*
 * Abstracts the file operations the remote configuration code needs, so that its disk access can
 * be replaced.
 */
namespace QuadeTra.LiveStats.Configuration.Remote.IO;

public interface IFileSystem
{
    bool DoesFileExist(string filePath);
    void DeleteFile(string filePath);
    Stream OpenFile(string filePath, FileMode fileMode, FileAccess fileAccess);
    void WriteAllText(string filePath, string contents);
    string ReadAllText(string filePath);
}
