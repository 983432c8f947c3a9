using UnityEngine;

/// <summary>An item of the blueprint list: the blueprint it shows.</summary>
public class BlueprintItemOnClick : MonoBehaviour {
	public Blueprint mBlueprint;
}
