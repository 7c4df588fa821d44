/*
 * Token state: missing, valid or expired, with Missing as the default value.
 */
namespace QuadeTra.LiveStats.RemoteData.Ably.Models;

public enum TokenStatus
{
    Missing = 0,
    Valid = 1,
    Expired = 2,
}
