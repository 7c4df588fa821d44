/*
 * Builds Json.NET serializers for game files: a default one whose binder accepts only program
 * types, and a version-zero one that also maps type names from the legacy Altavel namespace onto
 * the game file and event assemblies.
 */
using QuadeTra.LiveStats.Basketball.Aggregators.Common;
using QuadeTra.LiveStats.Basketball.DataTransfer;
using QuadeTra.LiveStats.Basketball.DataTransfer.GameFileHandling;
using QuadeTra.LiveStats.Basketball.DataContracts.Events;
using QuadeTra.LiveStats.RemoteStorage.Utils;
using Newtonsoft.Json;
using System.Reflection;

namespace QuadeTra.LiveStats.Basketball.Altavel.WinDesktopApp.Infrastructure {
    public class GameFileSerializerFactory : IGameFileSerializerFactory {
        /// <summary>
        /// The settings are copied first, so setting the binder leaves the shared defaults
        /// unchanged.
        /// </summary>
        public JsonSerializer CreateDefaultSerializer() => JsonSerializer.Create(
            new JsonSerializerSettings(CommonSerializerSettings.DefaultSerializerSettings) { SerializationBinder = new ProgramTypesSerializationBinder() });

        public JsonSerializer CreateVersionZeroSerializer() {
            var settings = CommonSerializerSettings.DefaultSerializerSettings;
            // Pessimistic tries the name with "Altavel." removed first and falls back to the name
            // as written, and BindToType still refuses non-program types.
            settings.SerializationBinder = new AltavelNamespaceSerializationBinder(AltavelNamespaceSerializationBinder.ResolutionStrategy.Pessimistic, typeof(GameFile).Assembly, typeof(GameActionEventDto).Assembly);
            return JsonSerializer.Create(settings);
        }
    }
}
