using UnityEngine;

/// <summary>A grid that lays its active children out in a column at once when Start is called.</summary>
public class UIBetterGrid : MonoBehaviour {
	public float cellHeight = 100f;

	public void Start () {
		int i = 0;
		foreach (Transform child in transform) {
			if (child.gameObject.activeSelf) {
				child.localPosition = new Vector3(0, -cellHeight * i++, 0);
			}
		}
	}
}
