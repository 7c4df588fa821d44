/*
 * Marks internet-connectivity tests as local, so the transport leaves them out of uploaded
 * pre-match results.
 */
using QuadeTra.LiveStats.Basketball.Altavel.DataContracts.PreMatchTests;

namespace QuadeTra.LiveStats.Basketball.Altavel.DataWareHouse.RestClient
{
    public static class DataContractExtensions
    {
        public static bool IsLocalTest(this Test test)
        {
            return test.Type == TestType.InternetConnectivity;
        }
    }
}
