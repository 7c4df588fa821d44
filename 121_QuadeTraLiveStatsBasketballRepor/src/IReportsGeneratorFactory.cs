/*
 * Exposes report generators as a Type-keyed dictionary or one by type.
 */
namespace QuadeTra.LiveStats.Basketball.ReportingService;

public interface IReportsGeneratorFactory
{
    Dictionary<Type, ReportGeneratorBase> GetGenerators();

    T GetGenerator<T>() where T : ReportGeneratorBase;
}
