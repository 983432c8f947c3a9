using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// On the car: asks the road devices every physics step whether the car triggers them, and keeps
/// which switches it has triggered and whether each succeeded.
/// </summary>
public class DeviceHelper : MonoBehaviour {
	public Dictionary<DeviceSwitch, bool> triggered = new Dictionary<DeviceSwitch, bool>();

	void FixedUpdate () {
		Messenger.DispatchEvent<GameObject>(DeviceSwitch.DEVICE_CHECK, gameObject);
	}

	public bool CheckTrigger (DeviceSwitch ds) {
		return !triggered.ContainsKey(ds);
	}

	public void SuccessHandler (DeviceSwitch ds) {
		triggered[ds] = true;
	}

	public void FailedHandler (DeviceSwitch ds) {
		triggered[ds] = false;
	}
}
