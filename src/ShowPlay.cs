using UnityEngine;

public class ShowPlay : MonoBehaviour {

	public GameObject ios;
	public GameObject android;
	public GameObject iosHK;
	public GameObject eng;

	/// <summary>
	/// Only eng is ever shown; the other three objects are always hidden.
	/// </summary>
	void OnEnable () {
		bool _ios = false;
		bool _iosHK = false;
		bool _eng = false;
		bool _android = false;
		_eng = true;
		NGUITools.SetActive(ios,_ios);
		NGUITools.SetActive(eng,_eng);
		NGUITools.SetActive(android,_android);
		NGUITools.SetActive(iosHK,_iosHK);
	}

}
