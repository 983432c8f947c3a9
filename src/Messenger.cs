/*
 * Keeps one combined delegate per event name in a static table shared by the whole program.
 * AddEventListener chains a handler onto the delegate for that name. RemoveEventListener unchains
 * it and drops the name once nothing is left. DispatchEvent calls the stored delegate only when
 * its type matches the one the dispatch asks for; a name with no listeners, or with listeners of
 * another type, is a silent no-op.
 */
using System;
using System.Collections.Generic;

public delegate void Callback();
public delegate void Callback<T>(T arg1);
public delegate void Callback<T, U>(T arg1, U arg2);

/// <summary>
/// Event bus with string-named events carrying 0, 1 or 2 typed arguments. A dispatch reaches every
/// listener added under that name with the same argument types.
/// </summary>
public static class Messenger
{
	private static Dictionary<string, Delegate> eventTable = new Dictionary<string, Delegate>();

	private static void Add(string eventType, Delegate handler)
	{
		Delegate d;
		eventTable.TryGetValue(eventType, out d);
		// Delegate.Combine of null and the handler yields the handler alone. Combining a different
		// delegate type throws ArgumentException, for example a Callback<int> added under a name
		// that already holds a Callback.
		eventTable[eventType] = Delegate.Combine(d, handler);
	}

	private static void Remove(string eventType, Delegate handler)
	{
		Delegate d;
		if (eventTable.TryGetValue(eventType, out d)) {
			d = Delegate.Remove(d, handler);
			if (d == null) {
				eventTable.Remove(eventType);
			} else {
				eventTable[eventType] = d;
			}
		}
	}

	private static T Get<T>(string eventType) where T : class
	{
		Delegate d;
		eventTable.TryGetValue(eventType, out d);
		// A type mismatch gives null here, so listeners added as Callback<int> are never reached
		// by DispatchEvent<long> on the same name.
		return d as T;
	}

	public static void AddEventListener(string eventType, Callback handler) { Add(eventType, handler); }
	public static void AddEventListener<T>(string eventType, Callback<T> handler) { Add(eventType, handler); }
	public static void AddEventListener<T, U>(string eventType, Callback<T, U> handler) { Add(eventType, handler); }
	public static void RemoveEventListener<T>(string eventType, Callback<T> handler) { Remove(eventType, handler); }
	public static void RemoveEventListener<T, U>(string eventType, Callback<T, U> handler) { Remove(eventType, handler); }

	public static void DispatchEvent(string eventType)
	{
		Callback c = Get<Callback>(eventType);
		if (c != null) c();
	}

	public static void DispatchEvent<T>(string eventType, T arg1)
	{
		Callback<T> c = Get<Callback<T>>(eventType);
		if (c != null) c(arg1);
	}

	public static void DispatchEvent<T, U>(string eventType, T arg1, U arg2)
	{
		Callback<T, U> c = Get<Callback<T, U>>(eventType);
		if (c != null) c(arg1, arg2);
	}
}
