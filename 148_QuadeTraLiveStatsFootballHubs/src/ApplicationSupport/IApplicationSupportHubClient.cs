/*
 * Declares the two callbacks the application-support hub invokes on clients: updated pre-match
 * test results for a fixture, and power-supply status changes.
 */
using System;
using System.Threading.Tasks;
using QuadeTra.LiveStats.Hubs.ApplicationSupport;
using QuadeTra.LiveStats.PreMatchTests;

namespace QuadeTra.LiveStats.Football.Hubs.ApplicationSupport
{
    public interface IApplicationSupportHubClient
    {
        Task OnPreMatchTestsUpdated(Guid correlationId, string fixtureId, Test[] tests);
        Task OnPowerSupplyChanged(PowerSupplyStatus powerSupply);
    }
}
