/*
 * Event data for UserLoginStatusChanged: true after login, false after logout.
 */
using System;

namespace QuadeTra.LiveStats.Authentication;

public sealed class UserLoginStatusEventArgs : EventArgs
{
    public required bool IsLoggedIn { get; set; }
}
