/*
 * Clicking hides this object's parent, which closes the panel holding the button.
 */
using UnityEngine;

public class GZBack : MonoBehaviour {
	void OnClick()
	{
		transform.parent.gameObject.SetActive(false);
	}
}
