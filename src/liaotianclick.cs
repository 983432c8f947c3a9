/*
 * A click inside a chat row collapses the tweens of every other row in the same list. The clicked
 * row itself is collapsed only when its info child is at unit scale.
 */
using UnityEngine;

public class liaotianclick : MonoBehaviour {
	
	void Start () {
		
	}
	
	
	void Update () {
		
	}
	public void OnClick(){
		Transform itemParent = transform.parent.parent;
		foreach(Transform item in itemParent)
		{
			if(item != transform.parent)
			{
				UIPlayTween tweener=item.gameObject.GetComponentInChildren<UIPlayTween>();
				if(tweener!=null)
				{
					tweener.Play(false);
				}
			}
			else
			{
				Vector3 scale = transform.parent.Find("info").localScale;
				if(scale == Vector3.one)
				{
					UIPlayTween tweener=item.gameObject.GetComponentInChildren<UIPlayTween>();
					if(tweener!=null)
					{
						tweener.Play(false);
					}
				}
			}
			
		}
	}
}
