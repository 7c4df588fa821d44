/*
 * Declares the JSON-free contract for reading and writing two lists from caller-supplied text
 * streams: released version entries and package entries, each with a matching load and store
 * operation.
 */
using System.Collections.Generic;
using System.IO;
using QuadeTra.LiveStats.AutoUpdater.DataContracts;

namespace QuadeTra.LiveStats.AutoUpdater.Service
{
    public interface IVersionDetailsAccessor
    {
        ICollection<VersionDetails> LoadReleasedVersions(TextReader textReader);

        void StoreReleasedVersions(TextWriter textWriter, IEnumerable<VersionDetails> versions);

        ICollection<PackageDetails> LoadVersionContents(TextReader textReader);

        void StoreVersionContents(TextWriter textWriter, IEnumerable<PackageDetails> versions);
    }
}
