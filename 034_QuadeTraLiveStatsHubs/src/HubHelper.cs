/*
 * Builds HubException instances for hub methods to throw. The message is the given text, or a
 * fixed default when that text is blank, followed on a new line by the inner exception's message
 * when that is not blank.
 */
using System;
using System.ComponentModel;
using Microsoft.AspNetCore.SignalR;

namespace QuadeTra.LiveStats.Hubs;

public static class HubHelper
{
	public static HubException Failure([Localizable(true)] string message)
	{
		return new HubException(GetFormattedMessage(message));
	}

	public static HubException Failure([Localizable(true)] string message, Exception inner)
	{
		return new HubException(GetFormattedMessage(message, inner), inner);
	}

	private static string GetFormattedMessage(string message, Exception? inner = null)
	{
		var result = GetMessageOrDefault(message);
		var innerMessage = inner?.Message;
		// Example: a blank message with inner message "timeout" yields the default text, a
		// newline, then "timeout".
		if (!string.IsNullOrWhiteSpace(innerMessage))
		{
			result += Environment.NewLine + innerMessage;
		}

		return result;
	}

	private static string GetMessageOrDefault(string message)
	{
		return !string.IsNullOrWhiteSpace(message) ? message : "An error has occured.";
	}
}
