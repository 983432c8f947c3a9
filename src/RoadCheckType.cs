using UnityEngine;

/// <summary>How the ground ray is cast over this road piece.</summary>
public class RoadCheckType : MonoBehaviour {
	public CheckType type;
}
