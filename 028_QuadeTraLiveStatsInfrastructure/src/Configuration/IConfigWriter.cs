/*
 * Stores typed setting values by key, optionally grouped under a section.
 */
namespace QuadeTra.LiveStats.Infrastructure.Configuration
{
    public interface IConfigWriter
    {
        void WriteValue<T>(string section, string key, T value);
        void WriteValue<T>(string key, T value);
    }
}
