/*
 * Names three environments; Production is 0 and so the default value.
 */
namespace QuadeTra.LiveStats.Basketball.Altavel.DataContracts
{
    public enum EnvironmentType
    {
        Production,
        Uat,
        Test,
    }
}
