/*
 * Handlers are kept as one multicast delegate per message type, added by AddMsgListener and
 * invoked together by SendMessage.
 */
using System;
using System.Collections.Generic;

/// <summary>
/// Sends typed messages to every receiver registered for the type.
/// </summary>
public static class MessageCenter
{
	private static readonly Dictionary<string, Action<KeyValuesUpdate>> receivers = new Dictionary<string, Action<KeyValuesUpdate>>();

	public static void AddMsgListener(string type, Action<KeyValuesUpdate> handler)
	{
		Action<KeyValuesUpdate> old;
		receivers.TryGetValue(type, out old);
		// With no earlier entry old is null and the sum is just handler; a handler added twice
		// runs twice.
		receivers[type] = old + handler;
	}

	public static void SendMessage(string type, KeyValuesUpdate kv)
	{
		Action<KeyValuesUpdate> handlers;
		if (receivers.TryGetValue(type, out handlers) && handlers != null)
		{
			handlers(kv);
		}
	}
}
