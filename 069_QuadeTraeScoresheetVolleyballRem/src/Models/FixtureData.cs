/*
 * Volleyball fixture-data payload that adds no members to FixtureDataBase.
 */
using QuadeTra.LiveStats.RemoteStorage.Contracts;

namespace QuadeTra.eScoresheet.Volleyball.RemoteDataStore.Models;

public class FixtureData : FixtureDataBase
{
}
