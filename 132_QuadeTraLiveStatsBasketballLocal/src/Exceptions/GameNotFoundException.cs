/*
 * Member-less exception type, distinguishable from others only by its type.
 */
using System;

namespace QuadeTra.LiveStats.Basketball.LocalStorage.Exceptions;

public class GameNotFoundException : Exception
{
}
