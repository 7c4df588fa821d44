/*
 * Converts one source object into a target object.
 */
namespace QuadeTra.LiveStats.Core.Translators
{
    public interface ITranslator<in TSource, out TTarget>
    {
        TTarget Translate(TSource source);
    }
}
