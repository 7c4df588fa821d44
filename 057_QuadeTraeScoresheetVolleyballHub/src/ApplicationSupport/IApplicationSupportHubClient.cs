/*
 * Declares the callbacks the server invokes on application-support clients: a power-supply status
 * change, and a pre-match test update tagged with fixture and correlation ids.
 */
using System;
using System.Threading.Tasks;
using QuadeTra.LiveStats.Hubs.ApplicationSupport;
using QuadeTra.LiveStats.PreMatchTests;

namespace QuadeTra.eScoresheet.Volleyball.Hubs.ApplicationSupport
{
    public interface IApplicationSupportHubClient
    {
        Task OnPowerSupplyStatusChanged(PowerSupplyStatus powerSupply);

        Task OnPreMatchTestsStateChanged(string fixtureId, Guid correlationId, Test[] tests);
    }
}
