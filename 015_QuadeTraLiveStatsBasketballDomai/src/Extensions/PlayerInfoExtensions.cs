/*
 * Treats a player DTO as empty only when its id is zero and its name, surname and shirt number are
 * all null or empty.
 */
using QuadeTra.LiveStats.Basketball.DataContracts.Events;

namespace QuadeTra.LiveStats.Basketball.Domain.Extensions;

public static class PlayerInfoExtensions
{
    public static bool IsEmpty(this PlayerInfoDto playerInfo) =>
        playerInfo.PlayerId == 0 && 
        string.IsNullOrEmpty(playerInfo.Name) &&
        string.IsNullOrEmpty(playerInfo.Surname) && 
        string.IsNullOrEmpty(playerInfo.ShirtNumber);
}
