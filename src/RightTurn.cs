using UnityEngine;

/// <summary>The drive button of Control mode: down while it is pressed.</summary>
public class RightTurn : MonoBehaviour {
	public static bool down;

	void OnPress (bool isDown) {
		down = isDown;
	}
}
