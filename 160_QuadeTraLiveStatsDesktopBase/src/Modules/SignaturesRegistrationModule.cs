/*
 * Registers SignatureService as a singleton exposed only through its interfaces, so one shared
 * instance serves every resolve.
 */
using System.Diagnostics.CodeAnalysis;
using Autofac;
using QuadeTra.LiveStats.Signatures;

namespace QuadeTra.LiveStats.DesktopBase.Modules;

[ExcludeFromCodeCoverage]
public sealed class SignaturesRegistrationModule: Module
{ 
    protected override void Load(ContainerBuilder builder)
    {
        builder.RegisterType<SignatureService>()
            .AsImplementedInterfaces()
            .SingleInstance();
    }
}
