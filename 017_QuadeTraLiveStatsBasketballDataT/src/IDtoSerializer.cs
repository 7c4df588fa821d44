/*
 * Converts reference-type DTOs to and from JSON strings through generic methods.
 */
namespace QuadeTra.LiveStats.Basketball.DataTransfer
{
    public interface IDtoSerializer
    {
        TDto Deserialize<TDto>(string json)
            where TDto : class;

        string Serialize<TDto>(TDto dto)
            where TDto : class;
    }
}
