// Replacement of the AutoMapper.Contrib.Autofac.DependencyInjection package, which no registry serves.
// RegisterAutoMapper registers one MapperConfiguration built from the AutoMapper profiles of the given
// assemblies, and an IMapper on it that builds resolvers and converters through the container.
using System.Linq;
using System.Reflection;
using Autofac;

namespace AutoMapper.Contrib.Autofac.DependencyInjection
{
    public static class ContainerBuilderExtensions
    {
        private static readonly System.Type[] MapperExtensionTypes =
        {
            typeof(IValueResolver<,,>), typeof(IMemberValueResolver<,,,>), typeof(ITypeConverter<,>),
            typeof(IValueConverter<,>), typeof(IMappingAction<,>)
        };

        public static ContainerBuilder RegisterAutoMapper(this ContainerBuilder builder, bool propertiesAutowired = false,
            params Assembly[] assemblies)
        {
            builder.Register(_ => new MapperConfiguration(cfg => cfg.AddMaps(assemblies)))
                .AsSelf()
                .As<IConfigurationProvider>()
                .SingleInstance();

            // Resolvers, converters and mapping actions are built by the container, so they can take
            // services in their constructors (and in their properties when asked).
            var extensions = builder.RegisterAssemblyTypes(assemblies)
                .Where(type => type.IsClass && !type.IsAbstract && type.GetInterfaces().Any(i =>
                    i.IsGenericType && MapperExtensionTypes.Contains(i.GetGenericTypeDefinition())))
                .AsSelf()
                .InstancePerDependency();
            if (propertiesAutowired)
            {
                extensions.PropertiesAutowired();
            }

            builder.Register(context =>
                {
                    var scope = context.Resolve<IComponentContext>();
                    return context.Resolve<MapperConfiguration>().CreateMapper(scope.Resolve);
                })
                .As<IMapper>()
                .InstancePerLifetimeScope();

            return builder;
        }
    }
}
