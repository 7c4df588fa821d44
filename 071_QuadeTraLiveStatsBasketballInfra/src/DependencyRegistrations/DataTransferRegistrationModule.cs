/*
 * Supplies the data-transfer base module with this application's app-data publisher, DTO
 * serializer and game-file serializer factory. The app-data root folder path goes straight to the
 * base class. Each of the three overrides builds one service, and only the publisher resolves
 * anything from the container.
 */
using Autofac;
using QuadeTra.LiveStats.Basketball.Configuration;
using QuadeTra.LiveStats.Basketball.DataTransfer.GameFileHandling;
using QuadeTra.LiveStats.Basketball.DataTransfer;
using QuadeTra.LiveStats.Basketball.DataTransfer.ErrorReporting;
using QuadeTra.LiveStats.Basketball.Hubs.ApplicationSupport;
using QuadeTra.LiveStats.Basketball.Infrastructure.DependencyRegistrations;
using QuadeTra.LiveStats.DataContracts;
using QuadeTra.LiveStats.Basketball.Configuration.Decryptors;

namespace QuadeTra.LiveStats.Basketball.Infrastructure.ALTAVAN.DependencyRegistrations
{
    public class DataTransferRegistrationModule : DataTransferRegistrationModuleBase
    {
        public DataTransferRegistrationModule(string appDataRootFolderPath)
            : base(appDataRootFolderPath)
        {
        }

        /// <summary>
        /// The publisher takes the application metadata from the container, plus the five values
        /// returned by DecryptCipher.Decrypt for indices 9 to 13, passed in that order.
        /// </summary>
        protected override IAppDataPublisher CreateAppDataPublisher(IComponentContext context)
        {
            return new AwsAppDataPublisher(
                context.Resolve<IBasketballApplicationMetadata>(),
                DecryptCipher.Decrypt(9),
                DecryptCipher.Decrypt(10),
                DecryptCipher.Decrypt(11),
                DecryptCipher.Decrypt(12),
                DecryptCipher.Decrypt(13));
        }

        /// <summary>
        /// Each call returns a new DtoSerializer, which works with the common default serializer
        /// settings.
        /// </summary>
        protected override IDtoSerializer CreateDtoSerializer(IComponentContext context)
        {
            return new DtoSerializer();
        }

        /// <summary>
        /// Each call returns a new factory, whose default serializer binds types through
        /// ProgramTypesSerializationBinder.
        /// </summary>
        protected override IGameFileSerializerFactory CreateGameFileSerializerFactory(IComponentContext context)
        {
            return new GameFileSerializerFactory();
        }
    }
}
