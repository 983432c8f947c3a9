/*
 * Clicking shows the guiZhe object; it must be assigned or the click throws.
 */
using UnityEngine;

public class GuiZheClick : MonoBehaviour {
	
	public Transform guiZhe;
	
	void OnClick()
	{
		guiZhe.gameObject.SetActive(true);
	}
}
