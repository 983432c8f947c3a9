/*
 * On click, it sets activeGO and each object in activeGOs to the active flag and plays any
 * UIPlayTween on them forward.
 */
using UnityEngine;

public class OnClickActive : MonoBehaviour {

    public GameObject activeGO;
	public GameObject[] activeGOs;
    public bool active;
    void OnClick() {       

		NGUITools.SetActive(activeGO,active);
		// activeGO may be unassigned, so its tween is only looked up when it is set.
		UIPlayTween t = null;
		if(activeGO!=null) {
			t = activeGO.GetComponent<UIPlayTween>();
		}
		if(t!=null) {
			t.playDirection = AnimationOrTween.Direction.Forward;
			t.Play(true);
		}
		
		foreach (GameObject go in activeGOs) {
			NGUITools.SetActive(go,active);
			t = go.GetComponent<UIPlayTween>();
			if(t!=null) {
				t.playDirection = AnimationOrTween.Direction.Forward;
				t.Play(true);
			}
		}
    }
}
