/*
 * Specialises the base data-transfer registrations with three factory overrides. The container
 * calls them to build the app-data publisher, the DTO serializer and the game-file serializer
 * factory.
 */
using Autofac;

using QuadeTra.LiveStats.Basketball.Configuration;
using QuadeTra.LiveStats.Basketball.Hubs.ApplicationSupport;
using QuadeTra.LiveStats.Basketball.Infrastructure.DependencyRegistrations;
using QuadeTra.LiveStats.DataContracts;
using QuadeTra.LiveStats.Basketball.DataTransfer.GameFileHandling;
using QuadeTra.LiveStats.Basketball.DataTransfer;
using QuadeTra.LiveStats.Basketball.DataTransfer.ErrorReporting;
using QuadeTra.LiveStats.Basketball.Configuration.Decryptors;

namespace QuadeTra.LiveStats.Basketball.Infrastructure.ALTAVEL.DependencyRegistrations
{
    /// <summary>
    /// Dependency registration module for DataTransferRegistrationModule.
    /// </summary>
    public class DataTransferRegistrationModule : DataTransferRegistrationModuleBase
    {
        /// <summary>
        /// The application data root folder is only passed on to the base module.
        /// </summary>
        public DataTransferRegistrationModule(string appDataRootFolderPath) : base(appDataRootFolderPath)
        {}
        
        /// <summary>
        /// Creates AppDataPublisher.
        /// </summary>
        protected override IAppDataPublisher CreateAppDataPublisher(IComponentContext context)
        {
            // The metadata comes from the container. The other five constructor arguments are
            // DecryptCipher results for indexes 4 to 8, passed in that order.
            return new AwsAppDataPublisher(
                                context.Resolve<IBasketballApplicationMetadata>(),
                                DecryptCipher.Decrypt(4),
                                DecryptCipher.Decrypt(5),
                                DecryptCipher.Decrypt(6),
                                DecryptCipher.Decrypt(7),
                                DecryptCipher.Decrypt(8));
        }

        /// <summary>
        /// Each call returns a new DtoSerializer, which carries its own JSON settings and
        /// legacy-namespace binder.
        /// </summary>
        protected override IDtoSerializer CreateDtoSerializer(IComponentContext context)
        {
            return new DtoSerializer();
        }

        protected override IGameFileSerializerFactory CreateGameFileSerializerFactory(IComponentContext context)
        {
            return new GameFileSerializerFactory();
        }
    }
}
