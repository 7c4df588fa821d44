/*
 * Copies the three identifiers of a prematch id into the local storage Id type.
 */
using QuadeTra.LiveStats.Basketball.LocalStorage.Models.V2;
using Id = QuadeTra.LiveStats.Prematch.Contracts.V1.Common.IdDto;
using LocalStorageId = QuadeTra.LiveStats.Basketball.LocalStorage.Models.V2.Id;

namespace QuadeTra.LiveStats.Basketball.Prematch.Translators;

public static class IdTranslator
{
    public static LocalStorageId Translate(this Id dto)
    {
        if(dto == null)
        {
            // A null DTO gives an empty Id instead of null, so the standing, competition and
            // league translators always set a non-null Id.
            return new LocalStorageId();
        }

        return new LocalStorageId
               {
                   QuadeTraId = dto.QuadeTraId,
                   StatsEngineId = dto.StatsEngineId,
                   StatsEngineExternalId = dto.StatsEngineExternalId
               };
    }
}
