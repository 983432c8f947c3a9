using UnityEngine;

/// <summary>The kind of a road piece and the direction it is driven in.</summary>
public class RoadProperty : MonoBehaviour {
	public RoadType type;
	public RoadDirection direction;
}
