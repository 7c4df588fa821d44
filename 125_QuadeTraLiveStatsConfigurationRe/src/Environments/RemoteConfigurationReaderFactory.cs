/*
 * Builds a configuration reader over the remote configuration file in an environment's config
 * directory. Create wraps the private builder, so any exception from resolving the path, reading
 * the file, unmasking it or constructing the reader is logged and turned into null. A missing file
 * or empty unmasked content also yields null. Callers must therefore treat null as "no remote
 * configuration available". File access goes through an injectable IFileSystem, which defaults to
 * the real disk.
 */
using System.Diagnostics.CodeAnalysis;
using QuadeTra.LiveStats.Configuration.Application;
using QuadeTra.LiveStats.Configuration.Environments;
using QuadeTra.LiveStats.Configuration.Persistence;
using QuadeTra.LiveStats.Configuration.Remote.Extensions;
using QuadeTra.LiveStats.Configuration.Remote.IO;
using QuadeTra.LiveStats.Configuration.Remote.Persistence;
using QuadeTra.Logging;

namespace QuadeTra.LiveStats.Configuration.Remote.Environments;

public sealed class RemoteConfigurationReaderFactory<T> : IEnvironmentConfigurationReaderFactory<T>
{
    private readonly IFileSystem _fileSystem;

    private static readonly ILogger _logger = LoggerManager.GetLogger<RemoteConfigurationReaderFactory<T>>();

    public RemoteConfigurationReaderFactory() :
        this(FileSystemWrapper.Default)
    {
    }

    /// <summary>
    /// Lets code inside the assembly supply another IFileSystem; the public constructor passes
    /// FileSystemWrapper.Default.
    /// </summary>
    internal RemoteConfigurationReaderFactory(IFileSystem fileSystem)
    {
        _fileSystem = fileSystem;
    }

    public IConfigurationReader? Create(T league, LiveStatsEnvironmentBase environment, IApplicationMetadata applicationMetadata)
    {
        try
        {
            return CreateRemoteConfigurationReader(environment);
        }
        catch (Exception e)
        {
            _logger.Error(e, "Error while initializing remote configuration reader.");
            return null;
        }
    }
    
    private RemoteConfigurationReader? CreateRemoteConfigurationReader(LiveStatsEnvironmentBase environment)
    {
        var remoteConfigFilePath = environment.GetRemoteConfigFilePath();

        if (!_fileSystem.DoesFileExist(remoteConfigFilePath))
        {
            return null;
        }

        // The file is stored XOR-masked by DataFuscator, so it is unmasked before the emptiness
        // check and before parsing.
        var remoteConfigurationJsonContent = DataFuscator.Deobfuscate(_fileSystem.ReadAllText(remoteConfigFilePath));

        if (string.IsNullOrEmpty(remoteConfigurationJsonContent))
        {
            return null;
        }

        return new RemoteConfigurationReader(remoteConfigurationJsonContent);
    }
}
