/*
 * Forwards Start and OnEnable to root as messages named after this object, passing its transform
 * along.
 */
using UnityEngine;

public class PanelInitialize : MonoBehaviour {

	public GameObject root;
	void Start () {
		// For example, an object named "Shop" sends "ShopStart".
		root.SendMessage(gameObject.name + "Start",transform);
	}
	
	void OnEnable () {
		root.SendMessage(gameObject.name + "OnEnable",transform);
	}
}
