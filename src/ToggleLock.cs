/*
 * In ToggleValueChange, turning the UIToggle on plays the open tween and turning it off plays the
 * move tween. Each tween is first enabled or disabled by haveOpen or haveMove.
 */
using UnityEngine;

public class ToggleLock : MonoBehaviour {
	
	public UIPlayTween open;
	public UIPlayTween move;
	public bool haveOpen = true;
	public bool haveMove = true;
	
	void OnSelect(bool flag)
	{
	}
	
	public void ToggleValueChange()
	{
		bool flag = GetComponent<UIToggle>().value;
		Debug.Log (open.gameObject.transform +" flag = "+flag);
		if(flag)
		{
			open.enabled = haveOpen;
			open.Play(true);
		}
		else
		{
			move.enabled = haveMove;
			move.Play(true);
		}
	}
}
