using QuadeTra.LiveStats.PreMatchTests;

namespace QuadeTra.LiveStats.DataWarehouse.RestClients;

/// <summary>
/// Contains DataWarehouse-specific extensions for Common client DataContracts.
/// </summary>
internal static class DataContractExtensions
{
    /// <summary>
    /// Tests for which this is true must be removed before ModelTranslator.CreateTestSuite, which
    /// throws on this type.
    /// </summary>
    public static bool IsLocalTest(this Test test)
        => test.Type == TestType.LocalEnvironment;
}
