using UnityEngine;

/// <summary>The shop panel's script: peijianInit (sent by peijianclick) opens the accessory page
/// with its list laid out afresh.</summary>
public class shangchengInit : MonoBehaviour {
	void peijianInit () {
		FuckUtils.UpdateCarPartScroll(0);
	}
}
