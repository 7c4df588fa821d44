/*
 * Converts released version lists and package lists to and from indented JSON on readers and
 * writers the caller opens and owns. The constructor registers the converters on one serializer
 * per instance, and each method reuses it. Every method logs a failure through the shared static
 * logger and rethrows the original exception.
 */
using System;
using System.Collections.Generic;
using System.IO;
using QuadeTra.LiveStats.AutoUpdater.DataContracts;
using QuadeTra.Logging;
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;

namespace QuadeTra.LiveStats.AutoUpdater.Service
{
    public class VersionDetailsAccessor : IVersionDetailsAccessor
    {
        public VersionDetailsAccessor()
        {
            // Enum values are written and read as their names. Version values go through the
            // registered VersionConverter.
            this.serializer.Converters.Add(new StringEnumConverter());
            this.serializer.Converters.Add(new VersionConverter());
        }

        public ICollection<VersionDetails> LoadReleasedVersions(TextReader textReader)
        {
            try
            {
                // The whole reader must hold one JSON array, which is copied into a mutable list.
                // A literal JSON null makes the List constructor throw, and that exception is
                // logged below.
                return new List<VersionDetails>((VersionDetails[])this.serializer.Deserialize(textReader, typeof(VersionDetails[])));
            }
            catch (Exception e)
            {
                Logger.Error(e, $"Couldn't load released versions from release database file.");
                // The bare throw keeps the original stack trace for the caller.
                throw;
            }
        }

        public void StoreReleasedVersions(TextWriter textWriter, IEnumerable<VersionDetails> versions)
        {
            try
            {
                // Writes an indented JSON array; the writer is neither flushed nor closed here.
                this.serializer.Serialize(textWriter, versions);
            }
            catch (Exception e)
            {
                Logger.Error(e, $"Couldn't save released versions to release database file.");
                throw;
            }
        }

        public ICollection<PackageDetails> LoadVersionContents(TextReader textReader)
        {
            try
            {
                return new List<PackageDetails>((PackageDetails[])this.serializer.Deserialize(textReader, typeof(PackageDetails[])));
            }
            catch (Exception e)
            {
                Logger.Error(e, $"Couldn't load released versions from release database file.");
                throw;
            }
        }

        public void StoreVersionContents(TextWriter textWriter, IEnumerable<PackageDetails> versions)
        {
            try
            {
                this.serializer.Serialize(textWriter, versions);
            }
            catch (Exception e)
            {
                Logger.Error(e, $"Couldn't save released versions to release database file.");
                throw;
            }
        }

        private static readonly ILogger Logger = LoggerManager.GetLogger<VersionDetailsAccessor>();
        private readonly JsonSerializer serializer = new JsonSerializer { Formatting = Formatting.Indented };
    }
}
