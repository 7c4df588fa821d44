using QuadeTra.LiveStats.Basketball.Aggregators.Common;
using QuadeTra.LiveStats.Basketball.DataTransfer;
using QuadeTra.LiveStats.Basketball.DataTransfer.GameFileHandling;
using QuadeTra.LiveStats.Basketball.DataContracts.Events;
using Newtonsoft.Json;
using System.Reflection;

namespace QuadeTra.LiveStats.Basketball.Altavel.WinDesktopApp.Infrastructure {
    public class GameFileSerializerFactory : IGameFileSerializerFactory {
        public JsonSerializer CreateDefaultSerializer() => JsonSerializer.Create(CommonSerializerSettings.DefaultSerializerSettings);

        /// <summary>
        /// Version-zero files are read with the pessimistic binder, so legacy Altavel type names
        /// are rewritten onto the two target assemblies first.
        /// </summary>
        public JsonSerializer CreateVersionZeroSerializer() {
            var settings = CommonSerializerSettings.DefaultSerializerSettings;
            settings.SerializationBinder = new AltavelNamespaceSerializationBinder(AltavelNamespaceSerializationBinder.ResolutionStrategy.Pessimistic, typeof(GameFile).Assembly, typeof(GameActionEventDto).Assembly);
            return JsonSerializer.Create(settings);
        }
    }
}
