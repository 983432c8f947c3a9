using UnityEngine;

/// <summary>Set when a car was put back on the road; DirectFixed then takes the road it lands on as its
/// previous road.</summary>
public class ResetCar : MonoBehaviour {
	public static bool reseted;
}
