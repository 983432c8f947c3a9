using UnityEngine;

/// <summary>
/// Whether the car's road checks run: check is switched off when the car finishes, and each Check
/// (every physics step) sets abled from it and from the car being driven by physics.
/// </summary>
public class CheckState : MonoBehaviour {
	public bool check = true;
	public bool abled = true;

	public void Check () {
		abled = check && !GetComponent<Rigidbody>().isKinematic;
	}
}
