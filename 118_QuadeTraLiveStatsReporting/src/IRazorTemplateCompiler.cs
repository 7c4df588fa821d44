/*
 * Renders a named Razor view with a model and returns the resulting text, such as report HTML.
 */
namespace QuadeTra.LiveStats.Reporting
{
    public interface IRazorTemplateCompiler
    {
        string Compile(string name, object model);
    }
}
