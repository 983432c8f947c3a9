using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// An audio source in a sound group ("music" or "fx"); SetAll mutes or unmutes every source of a
/// group, and with remember the choice also holds for sources of that group added later. Without a
/// source set, it takes the AudioSource on its own object.
/// </summary>
public class music : MonoBehaviour {
	public string group = "music";
	public AudioSource source;

	private static List<music> all = new List<music>();
	private static Dictionary<string, bool> remembered = new Dictionary<string, bool>();

	void Awake () {
		if (source == null) {
			source = GetComponent<AudioSource>();
		}
		all.Add(this);
		bool mute;
		if (remembered.TryGetValue(group, out mute)) {
			source.mute = mute;
		}
	}

	void OnDestroy () {
		all.Remove(this);
	}

	public static void SetAll (bool mute, string tag, bool remember) {
		if (remember) {
			remembered[tag] = mute;
		}
		foreach (music m in all) {
			if (m.group == tag) {
				m.source.mute = mute;
			}
		}
	}
}
