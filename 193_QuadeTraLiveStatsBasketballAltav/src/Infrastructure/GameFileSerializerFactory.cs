using System;
using Newtonsoft.Json;
using QuadeTra.LiveStats.Basketball.Aggregators.Common;
using QuadeTra.LiveStats.Basketball.DataTransfer.GameFileHandling;

namespace QuadeTra.LiveStats.Basketball.Altavan.WinDesktopApp.Infrastructure
{
    /// <summary>
    /// Game files are read and written with the common serializer settings; this product has no
    /// version-zero game files.
    /// </summary>
    public class GameFileSerializerFactory : IGameFileSerializerFactory
    {
        public JsonSerializer CreateDefaultSerializer()
        {
            return JsonSerializer.Create(CommonSerializerSettings.DefaultSerializerSettings);
        }

        public JsonSerializer CreateVersionZeroSerializer()
        {
            throw new NotSupportedException("Not applicable to " + ApplicationMetadata.Instance.ApplicationDisplayName + ".");
        }
    }
}
