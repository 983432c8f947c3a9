/*
 * Each time the object is enabled, it asks an attached UIGrid to reposition its children.
 */
using UnityEngine;

public class ResetGrid : MonoBehaviour {

	public ResetGrid () {
		
	}
	
	void OnEnable () {
		UIGrid grid = GetComponent<UIGrid>();
		if(grid != null){
			grid.repositionNow = true;
		}
	}
}
