/*
 * Links a target object back to the DeviceSwitch it belongs to.
 */
using UnityEngine;

public class DeviceTarget : MonoBehaviour {
    public DeviceSwitch deviceSwitch;
}
