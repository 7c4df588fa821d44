using Autofac;
using QuadeTra.LiveStats.Basketball.Configuration;
using QuadeTra.LiveStats.Basketball.Configuration.Decryptors;
using QuadeTra.LiveStats.Basketball.DataTransfer;
using QuadeTra.LiveStats.Basketball.DataTransfer.ErrorReporting;
using QuadeTra.LiveStats.Basketball.DataTransfer.GameFileHandling;
using QuadeTra.LiveStats.Basketball.Infrastructure;
using QuadeTra.LiveStats.Basketball.Infrastructure.DependencyRegistrations;

namespace QuadeTra.LiveStats.Basketball.Altavan.WinDesktopApp.Infrastructure.DependencyRegistrations
{
    /// <summary>
    /// The shared game-file and app-data set-up with this program's app-data publisher and serializers.
    /// </summary>
    public class DataTransferRegistrationModule : DataTransferRegistrationModuleBase
    {
        public DataTransferRegistrationModule(string appDataRootFolderPath)
            : base(appDataRootFolderPath)
        {
        }

        protected override IAppDataPublisher CreateAppDataPublisher(IComponentContext context)
        {
            // The publisher settings are the product's cipher slots 9 to 13, in the publisher's
            // constructor order.
            return new AwsAppDataPublisher(
                context.Resolve<IBasketballApplicationMetadata>(),
                DecryptCipher.Decrypt(9),
                DecryptCipher.Decrypt(10),
                DecryptCipher.Decrypt(11),
                DecryptCipher.Decrypt(12),
                DecryptCipher.Decrypt(13));
        }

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
