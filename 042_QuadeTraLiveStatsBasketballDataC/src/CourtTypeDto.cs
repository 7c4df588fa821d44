/*
 * Court layouts numbered explicitly from 1, without EnumMember strings, so no member has the value
 * 0.
 */
namespace QuadeTra.LiveStats.Basketball.DataContracts;

public enum CourtTypeDto
{
    FibaDefault = 1,
    AltavanDefault = 2,
    Altavan3PtLineExtended = 3,
}
