using System;
using System.Collections.Generic;
using LitJson;
using UnityEngine;

/// <summary>
/// The rows of a data table, read once through Resources.Load&lt;TextAsset&gt;(name) and LitJson.
/// </summary>
public static class JsonDB {
	private static Dictionary<string, object> tables = new Dictionary<string, object>();

	public static List<T> Rows<T> (string name) {
		object rows;
		if (!tables.TryGetValue(name, out rows)) {
			rows = JsonMapper.ToObject<List<T>>(Resources.Load<TextAsset>(name).text);
			tables[name] = rows;
		}
		return (List<T>)rows;
	}

	public static T Find<T> (string name, Predicate<T> match) {
		return Rows<T>(name).Find(match);
	}
}
