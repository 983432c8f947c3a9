/*
 * On enable, shows only eng and hides ios, android and iosHK. The code does not check which
 * platform it is running on.
 */
using UnityEngine;

public class ShowPlay : MonoBehaviour {

	public GameObject ios;
	public GameObject android;
	public GameObject iosHK;
	public GameObject eng;

	void OnEnable () {
		NGUITools.SetActive(ios,false);
		NGUITools.SetActive(eng,true);
		NGUITools.SetActive(android,false);
		NGUITools.SetActive(iosHK,false);
	}

}
