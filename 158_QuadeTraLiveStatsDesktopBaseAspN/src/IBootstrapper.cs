/*
 * Declares a disposable bootstrapper that reports the environment type it runs against. The alias
 * pins EnvironmentType to the configuration environments namespace.
 */
using System;
using Autofac;
using Autofac.Integration.SignalR;
using Autofac.Integration.WebApi;
using QuadeTra.LiveStats.Configuration;
using QuadeTra.LiveStats.Configuration.Application;
using QuadeTra.LiveStats.Configuration.Environments;
using QuadeTra.LiveStats.Instrumentation;
using Microsoft.Owin.Hosting;
using Newtonsoft.Json;
using Owin;
using Serilog;
using EnvironmentType = QuadeTra.LiveStats.Configuration.Environments.EnvironmentType;

namespace QuadeTra.LiveStats.DesktopBase.AspNet
{
    public interface IBootstrapper : IDisposable
    {
        EnvironmentType EnvironmentType { get; }
    }
}
