using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The track under "3DRoot": in Awake every road piece named "r&lt;road&gt;_&lt;track&gt;" is entered in
/// info, and singleTrackCount holds the number of tracks of each road.
/// RoadCount is the number of laps of the race (scene data).
/// </summary>
public class RoadInfo : MonoBehaviour {
	public int RoadCount = 1;
	public Dictionary<Transform, RoadEntry> info = new Dictionary<Transform, RoadEntry>();
	public static int[] singleTrackCount = new int[0];

	void Awake () {
		info.Clear();
		List<int> counts = new List<int>();
		foreach (Transform road in GetComponentsInChildren<Transform>()) {
			string[] parts = road.name.Split('_');
			int roadIndex, track;
			if (parts.Length != 2 || !road.name.StartsWith("r") || !int.TryParse(parts[0].Substring(1), out roadIndex)
				|| roadIndex < 1 || !int.TryParse(parts[1], out track)) {
				continue;
			}
			RoadProperty property = road.GetComponent<RoadProperty>();
			info[road] = new RoadEntry(roadIndex, track, property == null ? RoadDirection.Forward : property.direction);
			while (counts.Count < roadIndex) {
				counts.Add(0);
			}
			counts[roadIndex - 1] = Mathf.Max(counts[roadIndex - 1], track + 1);
		}
		singleTrackCount = counts.ToArray();
	}

	/// <summary>The piece's place along its road, from 0.</summary>
	public int GetTrackIndex (Transform road) {
		return info[road].trackIndex;
	}

	/// <summary>The road's number, from 1.</summary>
	public int GetRoadIndex (Transform road) {
		return info[road].roadIndex;
	}
}

public class RoadEntry {
	public int roadIndex;
	/// <summary>The piece's place along its road, from 0.</summary>
	public int trackIndex;
	public RoadDirection roadDirection;

	public RoadEntry (int roadIndex, int trackIndex, RoadDirection direction) {
		this.roadIndex = roadIndex;
		this.trackIndex = trackIndex;
		roadDirection = direction;
	}
}
