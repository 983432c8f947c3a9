using UnityEngine;

/// <summary>The distance the car has driven, added up at every physics step.</summary>
public class CountDistance : MonoBehaviour {
	public float distance;
	private Vector3 last;
	private bool started;

	public void UpdateCalculate () {
		if (started) {
			distance += Vector3.Distance(last, transform.position);
		}
		last = transform.position;
		started = true;
	}
}
