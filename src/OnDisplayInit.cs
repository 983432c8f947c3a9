using UnityEngine;

/// <summary>The peer view: the nickname of the player whose car it shows.</summary>
public class OnDisplayInit : MonoBehaviour {
	public string nickName;
}
